/*
 * Holds the texts for the page asking the user to turn on Bluetooth. It has a title, a message and
 * turn-on and cancel buttons, all keyed to translations. The buttons have no actions here; the
 * Bluetooth block page's BindingController attaches them. BeaconListController opens this page
 * while Bluetooth is off.
 */
using Beacons.Core.Languages;
using Beacons.Core.ViewModels._common;
using EnCore.Presentation;

namespace Beacons.Core.ViewModels.BluetoothBlockPage
{
    public class BluetoothBlockPageVM : PageVM
    {
        public MultiLanguageLabel Title { get; }
        public MultiLanguageLabel Message { get; }
        public MultiLanguageButton TurnOnButton { get; }
        public MultiLanguageButton CanselButton { get; }

        public BluetoothBlockPageVM()
        {
            Title = new MultiLanguageLabel
            {
                Key = TranslationKey.Monitoring_BlockPage_EnableBluetooth_Title
            };

            Message = new MultiLanguageLabel
            {
                Key = TranslationKey.Monitoring_BlockPage_EnableBluetooth_Message
            };

            TurnOnButton = new MultiLanguageButton
            {
                Key = TranslationKey.Monitoring_BlockPage_EnableBluetooth_TurnOn
            };

            CanselButton = new MultiLanguageButton
            {
                Key = TranslationKey.Monitoring_BlockPage_EnableBluetooth_Cancel
            };
        }
    }
}
