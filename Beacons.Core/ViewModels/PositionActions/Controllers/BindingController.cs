/*
 * Wires the buttons of the position-actions page to operations on the selected position and closes
 * the page after each one. Approach, arrival, hold and enter share one pattern. For a visitor
 * still in line, the target checkpoint is either picked on the select-checkpoint page, which
 * receives the position's method as its callback, or taken as the first current checkpoint. For a
 * visitor already assigned, the position's own checkout id is reused. Failures in these handlers
 * are reported through AppCenterManager and not rethrown, and because Close comes after the
 * operation, a failure leaves the page open.
 */
using System;
using System.Linq;
using Beacons.Core.Extentions;
using Beacons.Core.ViewModels.AlertDialog;
using Beacons.Core.ViewModels.ChatPage;
using Beacons.Core.ViewModels.CheckpointMonitoringPage;
using Beacons.Core.ViewModels.Confirmation;
using Beacons.Core.ViewModels.PositionInfo;
using Beacons.Core.ViewModels.SelectCheckpoint;
using EnCore;
using EnCore.Presentation;

namespace Beacons.Core.ViewModels.PositionActions.Controllers
{
    public class BindingController : global::EnCore.Presentation.BindingController<IPositionActionsPageView, PositionActionsPageVM>
    {
        private IPositionActionsPageView _view;
        /// <summary>
        /// Each Execute delegate is assigned once, and the page frame invokes it when its button is
        /// pressed.
        /// </summary>
        protected override void Bind()
        {
            _view = View;
            Frame.RequestToApproachButton.Execute = OnRequestToApproach;
            Frame.HasApproachedButton.Execute = OnHasApproached;
            Frame.PutOnHoldButton.Execute = OnPutOnHold;
            Frame.EnterButton.Execute = OnEnter;
            Frame.RemoveButton.Execute = OnRemove;
            Frame.HistoryButton.Execute = OnHistory;
            Frame.ReturnButton.Execute = OnReturn;
            Frame.CallPhoneButton.Execute = OnCallPhone;
            Frame.ShowVendorAvailabilityButton.Execute = ShowAvailabilityDuration;
            Frame.ChatButton.Execute = OnChat;
        }

        /// <summary>
        /// Opens the chat for this position, then closes the actions page.
        /// </summary>
        void OnChat()
        {
            _view.ShowChat(new ChatPageVM(Frame.Position));
            _view?.Close();
        }

        /// <summary>
        /// Passes the position data and its current checkout id to the availability dialog.
        /// </summary>
        private void ShowAvailabilityDuration() => _view.ShowSelectAvailabilityPage(new AlertDialogVM(Frame.Position.PositionData, Frame.Position.PositionData.CheckoutId));

        private void OnCallPhone()
        {
            try
            {
                _view?.CallPhone(Frame.Position.PositionData.PhoneNumber);
            }
            catch (Exception ex)
            {
                AppCenterManager.ReportIfNeededAndContinue(ex);
            }
        }

        /// <summary>
        /// Unlike the handlers below, this one ignores the state and always asks for or picks a
        /// checkpoint before calling.
        /// </summary>
        private void OnRequestToApproach()
        {
            try
            {
                // When the selection page is shown, Call runs later with the id chosen there, not
                // here.
                if (Application.CurrentCheckpoints.NeedToShowSelectCheckpointPage())
                    _view.ShowSelectCheckpoints(new SelectCheckpointPageVM(Frame.Position.Call));
                else
                    Frame.Position.Call(Application.CurrentCheckpoints.FirstOrDefault().CheckpointData.Id);
                // The page closes at once, also when the select-checkpoint page has just been
                // opened.
                _view?.Close();
            }
            catch (Exception ex)
            {
                AppCenterManager.ReportIfNeededAndContinue(ex);
            }
        }

        private void OnHasApproached()
        {
            try
            {
                // Only in-line states need a checkpoint chosen; later states keep the checkpoint
                // the position already has.
                if (Frame.Position.PositionData.PositionState == PositionState.InLine || Frame.Position.PositionData.PositionState == PositionState.InLineExtraTime)
                {
                    if (Application.CurrentCheckpoints.NeedToShowSelectCheckpointPage())
                        _view.ShowSelectCheckpoints(new SelectCheckpointPageVM(Frame.Position.ForceNearToCheckpoint));
                    else
                        Frame.Position.ForceNearToCheckpoint(Application.CurrentCheckpoints.FirstOrDefault().CheckpointData.Id);
                }
                else
                    Frame.Position.ForceNearToCheckpoint(Frame.Position.PositionData.CheckoutId);
                _view?.Close();
            }
            catch (Exception ex)
            {
                AppCenterManager.ReportIfNeededAndContinue(ex);
            }
        }

        private void OnPutOnHold()
        {
            try
            {
                if (Frame.Position.PositionData.PositionState == PositionState.InLine || Frame.Position.PositionData.PositionState == PositionState.InLineExtraTime)
                {
                    if (Application.CurrentCheckpoints.NeedToShowSelectCheckpointPage())
                        _view.ShowSelectCheckpoints(new SelectCheckpointPageVM(Frame.Position.RegisterPosition));
                    else
                        Frame.Position.RegisterPosition(Application.CurrentCheckpoints.FirstOrDefault().CheckpointData.Id);
                }
                else
                    Frame.Position.RegisterPosition(Frame.Position.PositionData.CheckoutId);
                _view?.Close();
            }
            catch (Exception ex)
            {
                AppCenterManager.ReportIfNeededAndContinue(ex);
            }
        }

        private void OnEnter()
        {
            try
            {
                if (Frame.Position.PositionData.PositionState == PositionState.InLine || Frame.Position.PositionData.PositionState == PositionState.InLineExtraTime)
                {
                    if (Application.CurrentCheckpoints.NeedToShowSelectCheckpointPage())
                        _view.ShowSelectCheckpoints(new SelectCheckpointPageVM(Frame.Position.FinishService));
                    else
                        Frame.Position.FinishService(Application.CurrentCheckpoints.FirstOrDefault().CheckpointData.Id);
                }
                else
                    Frame.Position.FinishService(Frame.Position.PositionData.CheckoutId);
                _view?.Close();
            }
            catch (Exception ex)
            {
                AppCenterManager.ReportIfNeededAndContinue(ex);
            }
        }

        private void OnRemove()
        {
            try
            {
                // Removal happens only in the confirm action; the cancel action does nothing and
                // leaves this page open.
                var message = Languages.TranslationKey.NightClubCheckpoint_DeleteVisitor;
                Action action = () =>
                {
                    Frame.Position?.RemoveFromLine();
                    _view?.Close();
                };
                _view?.ShowConfirmationMessage(new ConfirmationPageVM(message, new string[0], action, () => { }));
            }
            catch (Exception ex)
            {
                AppCenterManager.ReportIfNeededAndContinue(ex);
            }
        }

        /// <summary>
        /// Opens the history page with the position, line and monitoring mode this page was built
        /// with, then closes this page.
        /// </summary>
        private void OnHistory()
        {
            _view?.OpenPositionInfoPage(new PositionInfoPageVM(Frame.Position, Frame.Line, Frame.LineMonitoringMode));
            _view?.Close();
        }

        private void OnReturn()
        {
            _view?.Close();
        }
    }
}
