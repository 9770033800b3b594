/*
 * Page model for an alert about one monitoring position at a checkpoint: a translated message and
 * three translated buttons. The position and checkpoint id are kept internal for the dialog's
 * controller to pass on to the next page.
 */
using Beacons.Core.Languages;
using Beacons.Core.ViewModels._common;
using EnCore.Presentation;
using EnCore.Presentation.Frames;
using Models;

namespace Beacons.Core.ViewModels.AlertDialog
{
    public class AlertDialogVM : PageVM
    {
        public MultiLanguageLabel Message { get; private set; }
        public MultiLanguageButton ImComingButton { get; private set; }
        public MultiLanguageButton ImUnavailableButton { get; private set; }
        public MultiLanguageButton OkButton { get; private set; }
        internal MonitoringPositionDTO Position { get; private set; }
        internal long CheckpointId { get; private set; }

        public AlertDialogVM(MonitoringPositionDTO position, long checkpointId)
        {
            CheckpointId = checkpointId;
            Position = position;
            Message = new MultiLanguageLabel { Key = TranslationKey.Monitoring_Dialog_HurryUp };
            ImComingButton = new MultiLanguageButton { Key = TranslationKey.Monitoring_Dialog_ImComing };
            ImUnavailableButton = new MultiLanguageButton { Key = TranslationKey.Monitoring_Dialog_ImUnavailable };
            OkButton = new MultiLanguageButton { Key = TranslationKey.Monitoring_Error_Ok };
            // Ok starts hidden, leaving the coming and unavailable buttons as the visible choices.
            OkButton.Hide();
        }
    }
}
