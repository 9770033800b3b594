/*
 * Page model for the beacon error screen: a title, a message and two buttons, all using
 * translation keys. It also stores the retry callback supplied by whoever opens the page. The
 * binding controller runs that callback when Try again is pressed.
 */
using System;
using Beacons.Core.Languages;
using Beacons.Core.ViewModels._common;
using EnCore.Presentation;

namespace Beacons.Core.ViewModels.BeaconErrorPage
{
    public class BeaconErrorPageVM : PageVM
    {
        #region Properties
        public MultiLanguageLabel Title { get; }
        public MultiLanguageLabel Message { get; }
        public MultiLanguageButton TryAgainButton { get; }
        public MultiLanguageButton CanselButton { get; }

        /// <summary>
        /// Internal so the binding controller can invoke it. It is called without a null check, so
        /// creators pass a non-null action.
        /// </summary>
        internal Action tryAgainAction; 
        #endregion

        #region  Public methods    
        public BeaconErrorPageVM (Action tryAgainAction)
        {
            this.tryAgainAction = tryAgainAction;

            this.Title = new MultiLanguageLabel() { Key = TranslationKey.Monitoring_BeaconErrorPage_Title };
            this.Message = new MultiLanguageLabel() { Key = TranslationKey.Monitoring_BeaconErrorPage_Message };
            this.TryAgainButton = new MultiLanguageButton() { Key = TranslationKey.Monitoring_BeaconErrorPage_TryAgain };
            this.CanselButton = new MultiLanguageButton() { Key = TranslationKey.Monitoring_BeaconErrorPage_Cancel };
        }

        #endregion  Public methods
    }
}
