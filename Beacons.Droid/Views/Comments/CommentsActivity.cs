/*
 * Shows the comments page: its title, OK and ignore buttons and a comment text field, all taken
 * from CommentsPageVM. It implements ICommentsPageView, so the view model can open the phone
 * number or email entry pages, show and hide a blocking progress message, and close the flow.
 * ShowInProgressMessage and HideInProgressMessage share the _joinInProgressDialog field. Close
 * unwinds the application-wide activity stack from the top.
 */
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Views;
using AndroidX.AppCompat.Widget;
using Beacons.Core.Extentions;
using Beacons.Core.ViewModels.Comments;
using Beacons.Core.ViewModels.EnterEmailPage;
using Beacons.Core.ViewModels.EnterPhoneNumber;
using Beacons.Droid.Views._base;
using Beacons.Droid.Views.CheckpointMonitoringPage;
using Beacons.Droid.Views.Confirmation;
using Beacons.Droid.Views.DetailCheckpointPage;
using Beacons.Droid.Views.EnterEmail;
using Beacons.Droid.Views.EnterPhoneNumber;
using Beacons.Droid.Views.LineMonitoringPage;
using Beacons.Droid.Views.NightClubCheckpoint;
using Beacons.Droid.Views.SimpleMultiVisitorsCheckpointPage;
using System;

namespace Beacons.Droid.Views.Comments
{
    [Activity(Theme = "@style/Theme.BeaconMonitor.Main", ScreenOrientation = ScreenOrientation.Portrait, ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.KeyboardHidden)]
    public class CommentsActivity : BindableActivity<CommentsPageVM>, ICommentsPageView
    {
        /// <summary>
        /// Holds only the most recently shown progress dialog. A second ShowInProgressMessage call
        /// overwrites it, so HideInProgressMessage can dismiss only that latest one.
        /// </summary>
        AlertDialog _joinInProgressDialog;

        public override int LayoutResource { get { return Resource.Layout.comments_page_layout; } }
        public override ConnectionLostNotificationView ConnectionLostNotification => FindViewById<ConnectionLostNotificationView>(Resource.Id.connectionLostView);

        public override void BindControls()
        {
            // The title text is copied once at bind time; later changes to the view model's title
            // are not reflected here.
            Title = ViewModel.Title.Text;
            this.BindFrameToChildView(Resource.Id.okButton, ViewModel.OkButton);
            this.BindFrameToChildView(Resource.Id.ignoreButton, ViewModel.IgnoreButton);
            this.BindFrameToChildView(Resource.Id.commentTextView, ViewModel.Comment);
            SetupTypefaces();
        }

        void SetupTypefaces()
        {
            this.ApplyTypeface(Resource.Id.commentTextView, Font.RobotoRegular, TypefaceStyle.Normal);
        }

        public void OpenEnterPhoneNumberPage(EnterPhoneNumberPageVM viewModel)
        {
            ShowActivity(typeof(EnterPhoneNumberActivity), viewModel);
        }

        public void Close()
        {
            // Walks from the top of the stack down, finishing every activity, this one included,
            // until it meets a night club, checkpoint monitoring or line monitoring activity. That
            // activity and everything below it stay open. For example, with a stack of [Main,
            // NightClub, ServicesChoice, Comments], Comments and ServicesChoice are finished and
            // the loop stops at index 1. If no such activity is found, every activity in the stack
            // is finished.
            for (int i = BeaconMonitoringApplication.ActivityStack.Count - 1; i >= 0; i--)
            {
                if (BeaconMonitoringApplication.ActivityStack[i] is NightClubCheckpointActivity ||
                    BeaconMonitoringApplication.ActivityStack[i] is CheckpointMonitoringActivity ||
                    BeaconMonitoringApplication.ActivityStack[i] is LineMonitoringPageActivity)
                {
                    break;
                }

                BeaconMonitoringApplication.ActivityStack[i].Finish();
            }
        }

        public void ShowInProgressMessage(string message)
        {
            var builder = new AlertDialog.Builder(this);

            builder.SetMessage(message);
            // Not cancelable, so the back button cannot close it; only HideInProgressMessage
            // removes it.
            builder.SetCancelable(false);

            _joinInProgressDialog = builder.Show();
        }

        public void HideInProgressMessage()
        {
            try
            {
                // Handles both cases where there is nothing to do: no dialog was ever shown, or it
                // is already hidden.
                if (_joinInProgressDialog != null && _joinInProgressDialog.IsShowing)
                {
                    _joinInProgressDialog.Dismiss();
                }
            }
            catch (Exception ex) 
            {
                // Any failure while dismissing goes to ReportIfNeededAndContinue and is not passed
                // on to the caller.
                ex.ReportIfNeededAndContinue();
            }
        }

        public void OpenEnterEmailPage(EnterEmailPageVM viewModel)
        {
            ShowActivity(typeof(EnterEmailActivity), viewModel);
        }
    }
}
