/*
 * Email entry screen bound to an EnterEmailPageVM. It binds the email field and the continue
 * button, sets fonts, and exposes the field and its hint label, which HintAnimationController
 * reads. Close unwinds the app's activity stack back to the nearest monitoring screen. A dialog
 * that the user cannot cancel can be shown, and later hidden, while a join is in progress.
 */
using AndroidX.AppCompat.Widget;
using Android.App;
using Android.Content.PM;
using Android.Widget;
using Beacons.Core.Entities.Location;
using Beacons.Core.Extentions;
using Beacons.Core.Utilities;
using Beacons.Core.ViewModels.EnterEmailPage;
using Beacons.Core.ViewModels.NightClubCheckpoint;
using Beacons.Droid.Views.NightClubCheckpoint;
using Beacons.Droid.Views._base;
using EnCore.Presentation;
using EnCore.Presentation.Bindings;
using System;
using Beacons.Core.Services;
using Beacons.Core.ViewModels.Comments;
using Beacons.Droid.Views.Comments;
using Beacons.Core.ViewModels.CheckpointMonitoring;
using Beacons.Core.ViewModels.LineMonitoring;
using Beacons.Droid.Views.CheckpointMonitoringPage;
using Beacons.Droid.Views.LineMonitoringPage;
using static Beacons.Core.Extentions.AppCenterManager;
 
namespace Beacons.Droid.Views.EnterEmail
{
    [Activity(Theme = "@style/Theme.BeaconMonitor.Main", ScreenOrientation = ScreenOrientation.Portrait, ConfigurationChanges = Android.Content.PM.ConfigChanges.ScreenSize | Android.Content.PM.ConfigChanges.Orientation)]
    public class EnterEmailActivity : BindableActivity<EnterEmailPageVM>, IEnterEmailPageView
    {
        public override int LayoutResource => Resource.Layout.enter_email;

        public override ConnectionLostNotificationView ConnectionLostNotification => FindViewById<ConnectionLostNotificationView>(Resource.Id.connectionLostNotification);
        
        public AppCompatEditText EmailTextField { get; private set; }
        public TextView EmailTextFieldHint { get; private set; }

        public override void InitializeControls()
        {
            base.InitializeControls();

            // These properties stay null until this runs. Both BindControls and the hint
            // controller read EmailTextField.
            EmailTextField = FindViewById<AppCompatEditText>(Resource.Id.email_field);
            EmailTextFieldHint = FindViewById<TextView>(Resource.Id.email_field_hint);


        }

       
        public override void BindControls()
        {
            Title = ViewModel.Title.Text;

            EmailTextField.BindFrame(ViewModel.Email);
            this.BindFrameToChildView(Resource.Id.reg_with_email_button, ViewModel.ContinueButton);

            SetupTypefaces();
        }

        private void SetupTypefaces()
        {
            this.ApplyTypeface(Resource.Id.centralText2, Font.RobotoRegular);
            this.ApplyTypeface(Resource.Id.centralText4, Font.RobotoRegular);
        }

        public void Close()
        {
            // Walks ActivityStack from the top down, finishing each activity until it meets a
            // NightClubCheckpoint, CheckpointMonitoring or LineMonitoringPage activity; that
            // activity and all below it stay. Example: with [X, LineMonitoringPageActivity,
            // JoinModeChoiceActivity, EnterEmailActivity], indexes 3 and 2 are finished and the
            // loop stops at index 1. If none of the three types is present, every activity in the
            // stack is finished.
            for (int i = BeaconMonitoringApplication.ActivityStack.Count - 1; i >= 0; i--)
            {
                if (
                    BeaconMonitoringApplication.ActivityStack[i] is NightClubCheckpointActivity
                    || BeaconMonitoringApplication.ActivityStack[i] is CheckpointMonitoringActivity
                    || BeaconMonitoringApplication.ActivityStack[i] is LineMonitoringPageActivity
                    )
                {
                    break;
                }
                BeaconMonitoringApplication.ActivityStack[i].Finish();
            }
        }



        AlertDialog _joinInProgressDialog;


        public void ShowInProgressMessage(string message)
        {
            var dialogBuilder = new AlertDialog.Builder(this);
            dialogBuilder.SetMessage(message);
            // The dialog is not cancelable, so neither back nor an outside tap dismisses it; only
            // HideInProgressMessage closes it.
            dialogBuilder.SetCancelable(false);
            _joinInProgressDialog = dialogBuilder.Show();
        }

        public void HideInProgressMessage()
        {
            try
            {
                // Does nothing if no dialog was ever shown or if it is already closed. Any error
                // while dismissing is reported and swallowed, so the caller carries on.
                if (_joinInProgressDialog != null && _joinInProgressDialog.IsShowing)
                    _joinInProgressDialog.Dismiss();
            }
            catch (Exception e)
            {
                e.ReportIfNeededAndContinue();
            }
        }
    }
}
