/*
 * Shows the result of a check-in as a read-only screen. InitializeControls looks up the status
 * images, the message and the accept-anyway button, and hides the action bar. BindControls then
 * ties each of those views, plus the detail views found by id, to its frame on CheckInPageVM and
 * sets fonts. BindControls dereferences the fields that InitializeControls fills, so that order
 * must hold. Tapping the container is handled in BindingController, which calls GoBack to close
 * the activity.
 */
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Widget;
using Beacons.Core.ViewModels.CheckInPage;
using EnCore.Presentation.Bindings;
using Beacons.Core.Managers;
using EnCore.Presentation;
using Beacons.Core.Helpers;
using AndroidX.AppCompat.App;
using AndroidX.Core;
using System.Extentions;
using Beacons.Droid.DroidServices.Receivers;
using Beacons.Droid.Extension;
using Beacons.Droid.Others;
using Beacons.Droid.Views.EnterVisitorCodePage;
using Beacons.Core.ViewModels.EnterVisitorCodePage;
using Beacons.Droid.Views.Controllers;
using Beacons.Droid.Views._base;

namespace Beacons.Droid.Views.CheckInPage
{
    /// <summary>
    /// SingleTask keeps one instance of this activity in its task. The listed configuration changes
    /// are handled by the activity rather than by recreating it, so rotating or toggling the
    /// keyboard keeps the bound views.
    /// </summary>
    [Activity(ScreenOrientation = ScreenOrientation.Portrait,
        Theme = "@style/Theme.BeaconMonitor.Main",
        ConfigurationChanges = ConfigChanges.KeyboardHidden | ConfigChanges.Orientation | ConfigChanges.ScreenSize,
        LaunchMode = LaunchMode.SingleTask)]
    public class CheckInActivity : BindableActivity<CheckInPageVM>, ICheckInPageView
    {
        /// <summary>
        /// One image per timing outcome; each has its own view-model frame, so which one shows is
        /// decided by the view model, not here.
        /// </summary>
        ImageView _onTimeImage;
        ImageView _tooLateImage;
        ImageView _tooEarlyImage;

        TextView _message;

        Button _acceptAnywayButton;

        public override int LayoutResource => Resource.Layout.activity_check_in;

        /// <summary>
        /// This page supplies no connection-lost banner view.
        /// </summary>
        public override ConnectionLostNotificationView ConnectionLostNotification => null;

        #region Lifecycle

        public override void InitializeControls()
        {
            base.InitializeControls();

            _onTimeImage = FindViewById<ImageView>(Resource.Id.on_time_image);
            _tooLateImage = FindViewById<ImageView>(Resource.Id.too_late_image);
            _tooEarlyImage = FindViewById<ImageView>(Resource.Id.too_early_image);

            _message = FindViewById<TextView>(Resource.Id.message);

            _acceptAnywayButton = FindViewById<Button>(Resource.Id.accept_anyway_button);

            // Hides the AppCompat action bar; the page relies on the close button from its own
            // layout instead.
            SupportActionBar.Hide();
        }

        public override void BindControls()
        {
            _onTimeImage.BindFrame(ViewModel.OnTimeIndicator);
            _tooLateImage.BindFrame(ViewModel.TooLateIconIndicator);
            _tooEarlyImage.BindFrame(ViewModel.TooEarlyIndicator);

            _message.BindFrame(ViewModel.Message);

            _acceptAnywayButton.BindFrame(ViewModel.AcceptAnywayButton);

            // The close button and its icon share one frame, so both views follow the same state.
            // The pairs below bind a label and its value to separate frames.
            this.BindFrameToChildView(Resource.Id.close_button, ViewModel.CloseButton);
            this.BindFrameToChildView(Resource.Id.close_button_icon, ViewModel.CloseButton);

            this.BindFrameToChildView(Resource.Id.persons_count, ViewModel.PersonsCount);
            this.BindFrameToChildView(Resource.Id.group, ViewModel.Group);

            this.BindFrameToChildView(Resource.Id.time_range, ViewModel.TimeRange);
            this.BindFrameToChildView(Resource.Id.reserved_time_slot, ViewModel.ReservedTimeSlot);

            this.BindFrameToChildView(Resource.Id.reservation_code_text, ViewModel.ReservationCodeText);
            this.BindFrameToChildView(Resource.Id.reservation_code, ViewModel.Code);

            this.BindFrameToChildView(Resource.Id.addititional_info_name, ViewModel.AdditionalInfoName);
            this.BindFrameToChildView(Resource.Id.addititional_info_value, ViewModel.AdditionalInfoValue);

            this.BindFrameToChildView(Resource.Id.comment_label, ViewModel.CommentText);
            this.BindFrameToChildView(Resource.Id.comment, ViewModel.Comment);

            this.BindFrameToChildView(Resource.Id.staff_comment_label, ViewModel.StaffCommentText);
            this.BindFrameToChildView(Resource.Id.staff_comment, ViewModel.StaffComment);

            SetupTypefaces();
        }

        /// <summary>
        /// Each label gets the medium weight and its value the regular weight, matching the
        /// label/value pairs bound in BindControls.
        /// </summary>
        private void SetupTypefaces()
        {
            this.ApplyTypeface(Resource.Id.group, Font.RobotoMedium);
            this.ApplyTypeface(Resource.Id.persons_count, Font.RobotoRegular);

            this.ApplyTypeface(Resource.Id.time_range, Font.RobotoMedium);
            this.ApplyTypeface(Resource.Id.reserved_time_slot, Font.RobotoRegular);

            this.ApplyTypeface(Resource.Id.reservation_code_text, Font.RobotoMedium);
            this.ApplyTypeface(Resource.Id.reservation_code, Font.RobotoRegular);

            this.ApplyTypeface(Resource.Id.addititional_info_name, Font.RobotoMedium);
            this.ApplyTypeface(Resource.Id.addititional_info_value, Font.RobotoRegular);

            this.ApplyTypeface(Resource.Id.comment_label, Font.RobotoMedium);
            this.ApplyTypeface(Resource.Id.comment, Font.RobotoRegular);

            this.ApplyTypeface(Resource.Id.staff_comment_label, Font.RobotoMedium);
            this.ApplyTypeface(Resource.Id.staff_comment, Font.RobotoRegular);
        }

        #endregion

        #region Activity Interaction

        /// <summary>
        /// Reached from BindingController when the container is tapped; finishing the activity
        /// returns to whatever started it.
        /// </summary>
        public void GoBack()
        {
            Finish();
        }

        #endregion
    }
}
