/*
 * Drives the single suggested-action button on a night-club customer row. The button's label key
 * comes from the position's state, and pressing the button dispatches on that key to call the
 * visitor, mark them as approached, put them on hold or finish their service. Bind runs one update
 * at once and again whenever PositionData changes, so the key reflects the latest state before
 * OnSuggestedAction reads it. For positions still in the line, the target checkpoint is either
 * picked by the user through OpenSelectCheckpoint, which receives the position method to run with
 * the chosen id, or taken from the first current checkpoint.
 */
using EnCore.Presentation;
using System;
using System.Linq;
using Beacons.Core.Servicies;
using Beacons.Core.ViewModels.CheckpointMonitoringPage;
using Beacons.Core.Languages;

namespace Beacons.Core.ViewModels.NightClubCheckpoint.Controllers
{
    public class CustomerItemSuggestedActionController : FrameController<PositionItemVM>
    {
        /// <summary>
        /// Holds the last state the button was set up for. Because it starts at AutoFinished, a
        /// position that is AutoFinished at bind time leaves the button untouched on the first
        /// update.
        /// </summary>
        PositionState _currentPositionState = PositionState.AutoFinished;

        protected override void Bind()
        {
            UpdateSuggestedAction();
            // Subscribing after the first update makes every later state change re-key the button.
            SubscribeOnPropertyChanged(Frame.Position, nameof(Frame.Position.PositionData), UpdateSuggestedAction);

            var button = Frame.SuggestedActionButton;
            button.Execute = OnSuggestedAction;
        }

        void OnSuggestedAction()
        {
            var btn = Frame.SuggestedActionButton;
            // The button key is the action selector, so these cases must stay in step with the
            // keys set in UpdateSuggestedAction.
            switch (btn.Key)
            {
                case TranslationKey.NightClubCheckpoint_RequestToApproach:
                    // Paper-ticket visitors cannot be called, so pressing does nothing; while they
                    // are in line the button is hidden for them anyway.
                    if (Frame.Position.PositionData.PositionIdentity == PositionIdentity.PaperTicket)
                        break;
                    switch (Frame.Position.PositionData.PositionState)
                    {
                        case PositionState.InLine:
                        case PositionState.InLineExtraTime:
                            // When several checkpoints could serve the visitor, the user picks one
                            // and Call runs with its id; otherwise the first current checkpoint is
                            // used.
                            if (Application.CurrentCheckpoints.NeedToShowSelectCheckpointPage())
                                Frame.OpenSelectCheckpoint.Invoke(Frame.Position.Call);
                            else
                                Frame.Position.Call(Application.CurrentCheckpoints.FirstOrDefault().CheckpointData.Id);
                            break;
                        default:
                            // Outside the line, the call goes to the checkpoint this row belongs
                            // to, whereas the other actions below use the position's own
                            // CheckoutId.
                            Frame.Position.Call(Frame.Checkpoint.Id);
                            break;
                    }
                    break;
                case TranslationKey.Monitoring_CheckpointMonitoring_HasApproached:
                    switch (Frame.Position.PositionData.PositionState)
                    {
                        case PositionState.InLine:
                        case PositionState.InLineExtraTime:
                            if (Application.CurrentCheckpoints.NeedToShowSelectCheckpointPage())
                                Frame.OpenSelectCheckpoint.Invoke(Frame.Position.ForceNearToCheckpoint);
                            else
                                Frame.Position.ForceNearToCheckpoint(Application.CurrentCheckpoints.FirstOrDefault().CheckpointData.Id);
                            break;
                        default:
                            Frame.Position.ForceNearToCheckpoint(Frame.Position.PositionData.CheckoutId);
                            break;
                    }
                    break;
                case TranslationKey.NightClubCheckpoint_PutOnHold:
                    switch (Frame.Position.PositionData.PositionState)
                    {
                        case PositionState.InLine:
                        case PositionState.InLineExtraTime:
                            if (Application.CurrentCheckpoints.NeedToShowSelectCheckpointPage())
                                Frame.OpenSelectCheckpoint.Invoke(Frame.Position.RegisterPosition);
                            else
                                Frame.Position.RegisterPosition(Application.CurrentCheckpoints.FirstOrDefault().CheckpointData.Id);
                            break;
                        default:
                            Frame.Position.RegisterPosition(Frame.Position.PositionData.CheckoutId);
                            break;
                    }
                    break;
                case TranslationKey.NightClubCheckpoint_Enter:
                    switch (Frame.Position.PositionData.PositionState)
                    {
                        case PositionState.InLine:
                        case PositionState.InLineExtraTime:
                            if (Application.CurrentCheckpoints.NeedToShowSelectCheckpointPage())
                                Frame.OpenSelectCheckpoint.Invoke(Frame.Position.FinishService);
                            else
                                Frame.Position.FinishService(Application.CurrentCheckpoints.FirstOrDefault().CheckpointData.Id);
                            break;
                        default:
                            Frame.Position.FinishService(Frame.Position.PositionData.CheckoutId);
                            break;
                    }
                    break;
            }
        }

        void UpdateSuggestedAction()
        {
            // Returns early when the state has not changed, so repeated PositionData notifications
            // do not reset a button that is already correct.
            if (Frame.Position.PositionData.PositionState == _currentPositionState)
                return;

            _currentPositionState = Frame.Position.PositionData.PositionState;
            // Shows and enables the button first, so a button hidden for an earlier state
            // reappears; the cases below then set its key or hide it again.
            Frame.SuggestedActionButton.ShowAndEnable();
            switch (Frame.Position.PositionData.PositionState)
            {
                case PositionState.InLine:
                case PositionState.InLineExtraTime:
                    if (Frame.Position.PositionData.PositionIdentity == PositionIdentity.PaperTicket)
                    {
                        Frame.SuggestedActionButton.Hide();
                    }
                    else
                    {
                        Frame.SuggestedActionButton.Key = TranslationKey.NightClubCheckpoint_RequestToApproach;
                    }
                    break;
                // All three call-related states share one next step: confirming that the visitor
                // has approached.
                case PositionState.CalledToCheckPoint:
                case PositionState.CalledToCheckPointAfterExtraTime:
                case PositionState.MovingToCheckPoint:
                    Frame.SuggestedActionButton.Key = TranslationKey.Monitoring_CheckpointMonitoring_HasApproached;
                    break;
                case PositionState.NearCheckPoint:
                    Frame.SuggestedActionButton.Key = TranslationKey.NightClubCheckpoint_PutOnHold;
                    break;
                case PositionState.ServiceStarted:
                    Frame.SuggestedActionButton.Key = TranslationKey.NightClubCheckpoint_Enter;
                    break;
                // Any other state, including AutoFinished, has no suggested action.
                default:
                    Frame.SuggestedActionButton.Hide();
                    break;
            }
        }
    }
}
