/*
 * Builds a yes/no confirmation page whose message is a translation key filled in with the given
 * parameters. The caller's onYes and onNo actions become the Execute of the two buttons, whose
 * captions reuse the logout-confirmation keys.
 */
using System;
using Beacons.Core.Languages;
using Beacons.Core.ViewModels._common;
using EnCore;
using EnCore.Presentation;

namespace Beacons.Core.ViewModels.Confirmation
{
    public class ConfirmationPageVM : PageVM
    {
        #region Properties
        public MultiLanguageLabel Message { get; private set; }

        public MultiLanguageButton YesButton { get; private set; }

        public MultiLanguageButton NoButton { get; private set; }

        #endregion

        public ConfirmationPageVM(TranslationKey message, string[] parametres, Action onYes, Action onNo)
        {
            Message = new MultiLanguageLabel
            {
                Key = message,
                Parameters = parametres
            };

            YesButton = new MultiLanguageButton
            {
                Key = TranslationKey.Monitoring_LogoutConfirmation_Yes
            };

            NoButton = new MultiLanguageButton
            {
                Key = TranslationKey.Monitoring_LogoutConfirmation_No
            };

            // The page has no logic of its own: each answer only invokes the action the caller
            // supplied.
            YesButton.Execute = onYes;
            NoButton.Execute = onNo;
        }
    }
}
