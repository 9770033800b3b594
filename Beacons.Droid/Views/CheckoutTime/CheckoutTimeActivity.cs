/*
 * Presents the checkout-time page, with an "as soon as possible" button and a "certain time"
 * button bound from the view model and set in Roboto Regular. It carries out the page view's
 * navigation by passing view models to ShowActivity for the comments, email, phone number and
 * available-time pages. A progress dialog the user cannot cancel stays up until
 * HideInProgressMessage dismisses it. Close finishes activities from the top of the stack down to
 * the nearest monitoring page.
 */
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using AndroidX.AppCompat.App;
using Beacons.Core.ViewModels.CheckoutTime;
using Beacons.Droid.Views._base;
using Beacons.Core.ViewModels.SelectTime;
using EnCore.Presentation;
using System;
using Beacons.Core.ViewModels.Comments;
using Beacons.Core.ViewModels.EnterEmailPage;
using Beacons.Core.ViewModels.EnterPhoneNumber;
using Beacons.Droid.Views.Comments;
using Beacons.Droid.Views.EnterEmail;
using Beacons.Droid.Views.EnterPhoneNumber;
using Android.Content;
using Beacons.Core.ViewModels.AvailableTime;
using Beacons.Droid.Views.AvailableTime;
using Java.Util;
using Beacons.Core.Extentions;
using AlertDialog = Android.App.AlertDialog;

namespace Beacons.Droid.Views.CheckoutTime
{
    [Activity(Theme = "@style/Theme.BeaconMonitor.Main",
        ScreenOrientation = ScreenOrientation.Portrait,
        ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.KeyboardHidden | ConfigChanges.ScreenSize)]
    public class CheckoutTimeActivity : BindableActivity<CheckpoutTimePageVM>, ICheckoutTimePageView
    {
        /// <summary>
        /// Only the dialog from the most recent ShowInProgressMessage call is kept, and it is the
        /// only one that can be dismissed later.
        /// </summary>
        private AlertDialog _joinInProgressDialog;

        public override int LayoutResource => Resource.Layout.activity_checkout_time;

        public override ConnectionLostNotificationView ConnectionLostNotification => FindViewById<ConnectionLostNotificationView>(Resource.Id.ConnectionLostNotification);

        public override void BindControls()
        {
            Title = ViewModel.Title.Text;

            this.BindFrameToChildView(Resource.Id.Asap, ViewModel.AsapButton);
            this.BindFrameToChildView(Resource.Id.CertainTime, ViewModel.CertainTimeButton);

            SetupTypefaces();
        }

        private void SetupTypefaces()
        {
            this.ApplyTypeface(Resource.Id.Asap, Font.RobotoRegular, TypefaceStyle.Normal);
            this.ApplyTypeface(Resource.Id.CertainTime, Font.RobotoRegular, TypefaceStyle.Normal);
        }

        public void Close()
        {
            // From the top of the stack down, each activity is finished until a night-club
            // checkpoint, checkpoint monitoring or line monitoring activity is reached, and that
            // one stays. For example, with the stack [ShopList, LineMonitoring, CheckoutTime,
            // AvailableTime] it finishes AvailableTime and CheckoutTime and stops at index 1. With
            // no such page on the stack, all activities in it are finished.
            for (int i = BeaconMonitoringApplication.ActivityStack.Count - 1; i >= 0; i--)
            {
                if (BeaconMonitoringApplication.ActivityStack[i] is Beacons.Droid.Views.NightClubCheckpoint.NightClubCheckpointActivity ||
                    BeaconMonitoringApplication.ActivityStack[i] is Beacons.Droid.Views.CheckpointMonitoringPage.CheckpointMonitoringActivity ||
                    BeaconMonitoringApplication.ActivityStack[i] is Beacons.Droid.Views.LineMonitoringPage.LineMonitoringPageActivity)
                {
                    break;
                }

                BeaconMonitoringApplication.ActivityStack[i].Finish();
            }
        }

        public void HideInProgressMessage()
        {
            // A failure while dismissing is reported through ReportIfNeededAndContinue and never
            // reaches the caller.
            try
            {
                if (_joinInProgressDialog != null && _joinInProgressDialog.IsShowing)
                {
                    _joinInProgressDialog.Dismiss();
                }
            }
            catch (Exception exc)
            {
                exc.ReportIfNeededAndContinue();
            }
        }

        public void OpenCommentsPage(CommentsPageVM viewModel)
        {
            ShowActivity(typeof(CommentsActivity), viewModel);
        }

        public void OpenEnterEmailPage(EnterEmailPageVM viewModel)
        {
            ShowActivity(typeof(EnterEmailActivity), viewModel);
        }

        public void OpenEnterPhoneNumberPage(EnterPhoneNumberPageVM viewModel)
        {
            ShowActivity(typeof(EnterPhoneNumberActivity), viewModel);
        }

        public void ShowInProgressMessage(string message)
        {
            var builder = new AlertDialog.Builder(this);
            builder.SetMessage(message);
            // The dialog cannot be cancelled, so only HideInProgressMessage removes it.
            builder.SetCancelable(false);
            _joinInProgressDialog = builder.Show();
        }

        public void OpenAvailableTimePage(AvailableTimePageVM viewModel)
        {
            // Opens the available-time page, whose Close finishes activities down to the same
            // monitoring pages.
            ShowActivity(typeof(AvailableTimeActivity), viewModel);
        }
    }
}
