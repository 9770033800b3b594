/*
 * Shows the action buttons for one position in a dialog over the host activity, binding each
 * button to a frame of the view model, which decides what a press does. The view model calls back
 * through the view interface to open position info or chat as activities, to show a confirmation
 * or checkpoint-selection dialog on top, to start the phone dialer, or to hand an alert to
 * CustomerAlertDialogService and close. The dialog closes on back or when a touch is released
 * outside its window's bounds.
 */
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Net;
using Android.Views;
using Beacons.Core.ViewModels.Confirmation;
using Beacons.Core.ViewModels.PositionActions;
using Beacons.Core.ViewModels.PositionInfo;
using Beacons.Droid.DroidServices;
using Beacons.Droid.Views.ChatPage;
using Beacons.Droid.Views.Confirmation;
using Beacons.Droid.Views.PositionInfo;
using Beacons.Droid.Views.SelectCheckpoint;
using EnCore.Presentation;
using EnCore.Presentation.Bindings;
using EnCore.Presentation.Extentions;
using Beacons.Core.ViewModels.ChatPage;
using Beacons.Core.ViewModels.SelectCheckpoint;
using Beacons.Core.Extentions;
using System;

namespace Beacons.Droid.Views.PositionActions
{
    public class PositionActionsDialog : BindableDialog<PositionActionsPageVM>, IPositionActionsPageView
    {
        /// <summary>
        /// Kept so that a new confirmation replaces the previous one instead of stacking on it.
        /// </summary>
        private ConfirmationDialog _confirmationDialog;
        private SelectCheckpointDialog _selectCheckpointDialog;

        public override int LayoutResource => Resource.Layout.dialog_position_actions;

        public PositionActionsDialog(BaseActivity activity, PositionActionsPageVM viewModel)
            : base(activity, viewModel)
        {
        }

        public override void BindControls()
        {
            View.BindFrameToChildView(Resource.Id.request_to_approach_button, ViewModel.RequestToApproachButton);
            View.BindFrameToChildView(Resource.Id.has_approached_button, ViewModel.HasApproachedButton);
            View.BindFrameToChildView(Resource.Id.put_on_hold_button, ViewModel.PutOnHoldButton);
            View.BindFrameToChildView(Resource.Id.enter_button, ViewModel.EnterButton);
            View.BindFrameToChildView(Resource.Id.remove_button, ViewModel.RemoveButton);
            View.BindFrameToChildView(Resource.Id.history_button, ViewModel.HistoryButton);
            View.BindFrameToChildView(Resource.Id.return_button, ViewModel.ReturnButton);
            View.BindFrameToChildView(Resource.Id.display_contact_button, ViewModel.CallPhoneButton);
            View.BindFrameToChildView(Resource.Id.show_vendor_availability_button, ViewModel.ShowVendorAvailabilityButton);
            View.BindFrameToChildView(Resource.Id.chat_button, ViewModel.ChatButton);


            this.SetupTypefaces();
        }
        private void SetupTypefaces()
        {
            View.ApplyTypeface(Resource.Id.request_to_approach_button, Font.RobotoRegular);
            View.ApplyTypeface(Resource.Id.has_approached_button, Font.RobotoRegular);
            View.ApplyTypeface(Resource.Id.put_on_hold_button, Font.RobotoRegular);
            View.ApplyTypeface(Resource.Id.enter_button, Font.RobotoRegular);
            View.ApplyTypeface(Resource.Id.remove_button, Font.RobotoRegular);
            View.ApplyTypeface(Resource.Id.history_button, Font.RobotoRegular);
            View.ApplyTypeface(Resource.Id.return_button, Font.RobotoRegular);
            View.ApplyTypeface(Resource.Id.display_contact_button, Font.RobotoRegular);
            View.ApplyTypeface(Resource.Id.show_vendor_availability_button, Font.RobotoRegular);
            View.ApplyTypeface(Resource.Id.chat_button, Font.RobotoRegular);
        }

        /// <summary>
        /// Dismisses only while showing, so a second call, such as back after an outside touch,
        /// does nothing.
        /// </summary>
        public void Close()
        {
            if (IsShowing)
                Dismiss();
        }

        /// <summary>
        /// Back goes to Close and does not call the base handler.
        /// </summary>
        public override void OnBackPressed()
        {
            Close();
        }

        public void OpenPositionInfoPage(PositionInfoPageVM viewModel)
        {
            ShowActivity<PositionInfoActivity>(viewModel);
        }

        public override bool OnTouchEvent(MotionEvent e)
        {
            if (e.Action == MotionEventActions.Up)
            {
                // GetHitRect fills the rect with the decor view's bounds. Example: with bounds 0,0
                // to 600,400, a release at x 650, y 200 falls outside, so the dialog closes and
                // the touch is consumed. Presses, moves and releases inside go to the base
                // handler.
                Rect dialogBounds = new Rect(0, 0, 0, 0);
                this.Window.DecorView.GetHitRect(dialogBounds);
                if (!dialogBounds.Contains((int)e.GetX(), (int)e.GetY()))
                {
                    Close();
                    return true;
                }
            }
            return base.OnTouchEvent(e);
        }

        public void ShowConfirmationMessage(ConfirmationPageVM viewModel)
        {
            try
            {
                // Any exception while dismissing the old confirmation is ignored, so the new one
                // is still shown.
                if (_confirmationDialog != null)
                    _confirmationDialog.Dismiss();
            }
            catch (Exception)
            {
            }
            // The host activity must be a BaseActivity; the nested dialog is built on that
            // activity, not on this dialog.
            _confirmationDialog = new ConfirmationDialog(this.Activity as BaseActivity, viewModel);
            _confirmationDialog.SetCancelable(true);
            ShowDialog(_confirmationDialog);
        }

        public void CallPhone(string phoneNumber)
        {
            // ActionDial opens the dialer with the number filled in and leaves placing the call to
            // the user, so no call permission is involved here.
            Android.Net.Uri uri = Android.Net.Uri.Parse("tel:" + phoneNumber);
            Intent dial = new Intent(Intent.ActionDial, uri);
            this.StartActivity(dial);
        }

        public void ShowSelectAvailabilityPage(Beacons.Core.ViewModels.AlertDialog.AlertDialogVM viewModel)
        {
            // The alert is handed to the service first, and only then is this dialog closed.
            CustomerAlertDialogService.ShowDialog(this.Activity as BaseActivity, viewModel);
            this.Close();
        }

        public void ShowChat(ChatPageVM viewModel)
        {
            ShowActivity<ChatActivity>(viewModel);
        }

        public void ShowSelectCheckpoints(SelectCheckpointPageVM viewModel)
        {
            try
            {
                if (_selectCheckpointDialog != null)
                    _selectCheckpointDialog.Dismiss();
            }
            catch (Exception)
            {
            }
            // Built on the host activity like the confirmation dialog, and cancelable so the back
            // key closes it.
            _selectCheckpointDialog = new SelectCheckpointDialog(this.Activity as BaseActivity, viewModel);
            _selectCheckpointDialog.SetCancelable(true);
            ShowDialog(_selectCheckpointDialog);
        }
    }
}
