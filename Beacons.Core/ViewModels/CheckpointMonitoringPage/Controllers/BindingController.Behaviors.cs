/*
 * Gives feedback for two outcomes on the checkpoint monitoring page. A visitor already in service
 * plays the in-advance sound, hides the loading indicator and shows a translated message. An error
 * plays the error sound, notifies with the translated code and shows the message. Calls on a null
 * view are skipped.
 */
using System;
using Beacons.Core.Languages;

namespace Beacons.Core.ViewModels.CheckpointMonitoringPage.Controllers
{
    public partial class BindingController
    {
        private void RisePositionAlreadyInServiceBehavior()
        {
            SignalizationService.PlayInAdvanceSound();
            Frame.LoadingIndicator.Exists = false;
            _view?.ShowMessage(Language.Translate(TranslationKey.Monitoring_NewVisitor_AlreadyInService));
        }

        private void RiseErrorBehaviors(string code, string message)
        {
            SignalizationService.PlayErrorSound();
            _view?.Notify(Language.Translate(TranslationKey.Monitoring_NewVisitor_ErrorCode, code) ?? "");
            _view?.ShowMessage(message ?? "");
        }
    }
}
