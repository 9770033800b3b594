/*
 * Keeps one suggested-action button on a customer item in step with its position and carries out
 * that action when the button is pressed. On bind, and on each PositionData change,
 * UpdateSuggestedAction sets the button's translation key from the position state and enables the
 * button only if some current checkpoint is started. Chat lines in ControlLastVisitor or
 * GroupManagement mode get the open-chat key instead. OnSuggestedAction dispatches on the key
 * currently shown and checks the state again only to decide which checkpoint id to pass.
 */
using Beacons.Core.Languages;
using Beacons.Core.Servicies;
using EnCore.Presentation;
using System;
using System.Linq;

namespace Beacons.Core.ViewModels.LineMonitoringPage.Controllers
{
    public class CustomerItemSuggestedActionController : FrameController<CustomerItemVM>
    {
        /// <summary>
        /// The last state acted on. Repeated PositionData changes with the same state leave the
        /// button alone. It starts as AutoFinished, so a position first seen in that state sets no
        /// key.
        /// </summary>
        private CheckpointMonitoringPage.PositionState _currentPositionState = CheckpointMonitoringPage.PositionState.AutoFinished;

        protected override void Bind()
        {
            UpdateSuggestedAction();
            // The first call sets the button for the current state, and the subscription keeps it
            // current as PositionData changes.
            SubscribeOnPropertyChanged(Frame.Position, nameof(IPosition.PositionData), UpdateSuggestedAction);
            Frame.SuggestedActionButton.Execute = OnSuggestedAction;
        }

        private void OnSuggestedAction()
        {
            // Switches on the key the button currently shows, not on the state, so each label runs
            // its own action.
            switch (Frame.SuggestedActionButton.Key)
            {
                case TranslationKey.NightClubCheckpoint_RequestToApproach:
                    // Paper-ticket positions are not called from here; the click does nothing.
                    if (Frame.Position.PositionData.PositionIdentity == PositionIdentity.PaperTicket) return;
                    // A position still in line needs a checkpoint. When
                    // NeedToShowSelectCheckpointPage is true, the user picks one and the method
                    // group receives its id; otherwise the first current checkpoint's id is used.
                    // Positions past the line use their own CheckoutId.
                    if(Frame.Position.PositionData.PositionState == CheckpointMonitoringPage.PositionState.InLine ||
                       Frame.Position.PositionData.PositionState == CheckpointMonitoringPage.PositionState.InLineExtraTime)
                    {
                        if (Application.CurrentCheckpoints.NeedToShowSelectCheckpointPage())
                        {
                            Frame.OpenSelectCheckpoint(Frame.Position.Call);
                            break;
                        }

                        Frame.Position.Call(Application.CurrentCheckpoints.FirstOrDefault().CheckpointData.Id);
                        break;
                    }
                    Frame.Position.Call(Frame.Position.PositionData.CheckoutId);
                    break;
                // Same checkpoint choice as above, but it marks the position as near the
                // checkpoint.
                case TranslationKey.Monitoring_CheckpointMonitoring_HasApproached:
                    if (Frame.Position.PositionData.PositionState == CheckpointMonitoringPage.PositionState.InLine ||
                       Frame.Position.PositionData.PositionState == CheckpointMonitoringPage.PositionState.InLineExtraTime)
                    {
                        if (Application.CurrentCheckpoints.NeedToShowSelectCheckpointPage())
                        {
                            Frame.OpenSelectCheckpoint(Frame.Position.ForceNearToCheckpoint);
                            break;
                        }

                        Frame.Position.ForceNearToCheckpoint(Application.CurrentCheckpoints.FirstOrDefault().CheckpointData.Id);
                        break;
                    }
                    Frame.Position.ForceNearToCheckpoint(Frame.Position.PositionData.CheckoutId);
                    break;
                // Same checkpoint choice, but it registers the position to start service.
                case TranslationKey.Monitoring_CheckpointMonitoring_StartService:
                    if (Frame.Position.PositionData.PositionState == CheckpointMonitoringPage.PositionState.InLine ||
                       Frame.Position.PositionData.PositionState == CheckpointMonitoringPage.PositionState.InLineExtraTime)
                    {
                        if (Application.CurrentCheckpoints.NeedToShowSelectCheckpointPage())
                        {
                            Frame.OpenSelectCheckpoint(Frame.Position.RegisterPosition);
                            break;
                        }

                        Frame.Position.RegisterPosition(Application.CurrentCheckpoints.FirstOrDefault().CheckpointData.Id);
                        break;
                    }
                    Frame.Position.RegisterPosition(Frame.Position.PositionData.CheckoutId);
                    break;
                // Same checkpoint choice, but it finishes the service.
                case TranslationKey.Monitoring_CheckpointMonitoring_FinishService:
                    if (Frame.Position.PositionData.PositionState == CheckpointMonitoringPage.PositionState.InLine ||
                       Frame.Position.PositionData.PositionState == CheckpointMonitoringPage.PositionState.InLineExtraTime)
                    {
                        if (Application.CurrentCheckpoints.NeedToShowSelectCheckpointPage())
                        {
                            Frame.OpenSelectCheckpoint(Frame.Position.FinishService);
                            break;
                        }

                        Frame.Position.FinishService(Application.CurrentCheckpoints.FirstOrDefault().CheckpointData.Id);
                        break;
                    }
                    Frame.Position.FinishService(Frame.Position.PositionData.CheckoutId);
                    break;
                // OpenChat may be unset, in which case the click does nothing.
                case TranslationKey.PositionAction_OpenChat:
                    Frame.OpenChat?.Invoke(Frame.Position);
                    break;
            }
        }

        private void UpdateSuggestedAction()
        {
            // For chat-enabled lines in ControlLastVisitor or GroupManagement mode, the button
            // always opens the chat. The return skips both the state tracking and the checkpoint
            // enable check.
            if(Frame.Line.SupportsChat)
            {
                if (Frame.Line.MonitoringMode.ToLineMonitoringMode() == LineMonitoringMode.ControlLastVisitor
                   || Frame.Line.MonitoringMode.ToLineMonitoringMode() == LineMonitoringMode.GroupManagement)
                {
                    Frame.SuggestedActionButton.Key = TranslationKey.PositionAction_OpenChat;
                    return;
                }
            }

            // Ignores updates whose state equals the last one handled, so visibility, enabled
            // state and key are recomputed only on an actual change.
            if (Frame.Position.PositionData.PositionState == _currentPositionState) return;
            else _currentPositionState = Frame.Position.PositionData.PositionState;

            // The button is first shown, enabled or disabled. The cases below may then hide it or
            // change only its key.
            ShowSuggestedActionButtonIfHasActiveCheckpoints();

            // State to key: in line asks the visitor to approach, called or moving confirms the
            // approach, near starts service, and service started finishes it. Any other state
            // hides the button.
            switch (Frame.Position.PositionData.PositionState)
            {
                case CheckpointMonitoringPage.PositionState.InLine:
                case CheckpointMonitoringPage.PositionState.InLineExtraTime:
                    // Paper-ticket positions in line get no button, which matches the early return
                    // in OnSuggestedAction.
                    if (Frame.Position.PositionData.PositionIdentity == PositionIdentity.PaperTicket)
                    {
                        Frame.SuggestedActionButton.Hide();
                        return;
                    }
                    Frame.SuggestedActionButton.Key = TranslationKey.NightClubCheckpoint_RequestToApproach;
                    break;
                case CheckpointMonitoringPage.PositionState.CalledToCheckPoint:
                case CheckpointMonitoringPage.PositionState.CalledToCheckPointAfterExtraTime:
                case CheckpointMonitoringPage.PositionState.MovingToCheckPoint:
                    Frame.SuggestedActionButton.Key = TranslationKey.Monitoring_CheckpointMonitoring_HasApproached;
                    break;
                case CheckpointMonitoringPage.PositionState.NearCheckPoint:
                    Frame.SuggestedActionButton.Key = TranslationKey.Monitoring_CheckpointMonitoring_StartService;
                    break;
                case CheckpointMonitoringPage.PositionState.ServiceStarted:
                    Frame.SuggestedActionButton.Key = TranslationKey.Monitoring_CheckpointMonitoring_FinishService;
                    break;
                default:
                    Frame.SuggestedActionButton.Hide();
                    break;
            }
        }

        /// <summary>
        /// The button stays visible but disabled unless at least one current checkpoint has Started
        /// status. For example, three checkpoints with none Started leave it disabled, while a
        /// single Started one enables it.
        /// </summary>
        private void ShowSuggestedActionButtonIfHasActiveCheckpoints()
        {
            if (!Application.CurrentCheckpoints.Any(x => x.CheckpointData.Status == Models.CheckpointStatus.Started))
            {
                Frame.SuggestedActionButton.ShowButDisable();
                return;
            }

            Frame.SuggestedActionButton.ShowAndEnable();
        }
    }
}
