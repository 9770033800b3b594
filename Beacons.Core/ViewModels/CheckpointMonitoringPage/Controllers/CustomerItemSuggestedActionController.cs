/*
 * Chooses and runs the suggested action button for one customer row, based on its position state.
 * Called or moving positions get HasApproached, near ones StartService, and those in service
 * FinishService. In-line ones get RequestToApproach unless they are identified by paper ticket,
 * and any other state hides the button. The button's translation key links the two halves, since
 * OnSuggestedAction dispatches on that key, and the choice is recomputed whenever PositionData
 * changes.
 */
using Beacons.Core.Languages;
using Beacons.Core.Models;
using Beacons.Core.Servicies;
using EnCore.Presentation;
using System.Linq;

namespace Beacons.Core.ViewModels.CheckpointMonitoringPage.Controllers
{
    public class CustomerItemSuggestedActionController : FrameController<CustomerItemVM>
    {
        protected override void Bind()
        {
            UpdateSuggestedAction();
            SubscribeOnPropertyChanged(Frame.Position, nameof(Frame.Position.PositionData), UpdateSuggestedAction);
            Frame.SuggestedActionButton.Execute = OnSuggestedAction;
        }

        private void OnSuggestedAction()
        {
            // Each action runs only if the row's checkpoint is started; otherwise a click does
            // nothing, and keys not listed here are ignored.
            switch (Frame.SuggestedActionButton.Key)
            {
                case TranslationKey.Monitoring_CheckpointMonitoring_StartService:
                    if (Frame.Checkpoint.Status == CheckpointStatus.Started)
                        Frame.Position.RegisterPosition(Frame.Checkpoint.Id);
                    break;
                case TranslationKey.Monitoring_CheckpointMonitoring_FinishService:
                    if (Frame.Checkpoint.Status == CheckpointStatus.Started)
                        Frame.Position.FinishService(Frame.Checkpoint.Id);
                    break;
                case TranslationKey.Monitoring_CheckpointMonitoring_HasApproached:
                    if (Frame.Checkpoint.Status == CheckpointStatus.Started)
                        Frame.Position.ForceNearToCheckpoint(Frame.Checkpoint.Id);
                    break;
                case TranslationKey.NightClubCheckpoint_RequestToApproach:
                    if (Frame.Checkpoint.Status == CheckpointStatus.Started)
                        Frame.Position.Call(Frame.Checkpoint.Id);
                    break;
            }
        }

        private void UpdateSuggestedAction()
        {
            // Without position data the button is left as it was.
            if (Frame.Position?.PositionData == null)
                return;

            switch (Frame.Position.PositionData.PositionState)
            {
                case PositionState.CalledToCheckPoint:
                case PositionState.CalledToCheckPointAfterExtraTime:
                case PositionState.MovingToCheckPoint:
                    Frame.SuggestedActionButton.Key = TranslationKey.Monitoring_CheckpointMonitoring_HasApproached;
                    ShowSuggestedActionButtonIfHasActiveCheckpoints();
                    break;
                case PositionState.NearCheckPoint:
                    Frame.SuggestedActionButton.Key = TranslationKey.Monitoring_CheckpointMonitoring_StartService;
                    ShowSuggestedActionButtonIfHasActiveCheckpoints();
                    break;
                case PositionState.ServiceStarted:
                    Frame.SuggestedActionButton.Key = TranslationKey.Monitoring_CheckpointMonitoring_FinishService;
                    ShowSuggestedActionButtonIfHasActiveCheckpoints();
                    break;
                case PositionState.InLine:
                case PositionState.InLineExtraTime:
                    // Paper-ticket positions waiting in line get no approach request, so their
                    // button is hidden.
                    if (Frame.Position.PositionData.PositionIdentity == PositionIdentity.PaperTicket)
                        Frame.SuggestedActionButton.Hide();
                    else
                    {
                        Frame.SuggestedActionButton.Key = TranslationKey.NightClubCheckpoint_RequestToApproach;
                        ShowSuggestedActionButtonIfHasActiveCheckpoints();
                    }
                    break;
                default:
                    Frame.SuggestedActionButton.Hide();
                    break;
            }
        }

        private void ShowSuggestedActionButtonIfHasActiveCheckpoints()
        {
            // The button is shown but disabled when no checkpoint in the application is started,
            // not only this row's checkpoint.
            if (!Application.CurrentCheckpoints.Any(x => x.CheckpointData.Status == CheckpointStatus.Started))
                Frame.SuggestedActionButton.ShowButDisable();
            else
                Frame.SuggestedActionButton.ShowAndEnable();
        }
    }
}
