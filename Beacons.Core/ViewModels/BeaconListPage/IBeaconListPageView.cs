/*
 * Lets the beacon list view model open beacon info or beacon error pages; opening the Bluetooth
 * error page returns an Action to the caller.
 */
using System;

namespace Beacons.Core.ViewModels.BeaconListPage
{
    public interface IBeaconListPageView
    {
        void ShowBeaconInfoPage(Beacons.Core.ViewModels.BeaconInfoPage.BeaconInfoPageVM viewModel);

        Action ShowBluetoothErrorPage(BluetoothBlockPage.BluetoothBlockPageVM viewModel);

        void ShowBeaconErrorPage(BeaconErrorPage.BeaconErrorPageVM viewModel);
    }
}
