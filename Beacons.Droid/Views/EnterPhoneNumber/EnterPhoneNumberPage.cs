/*
 * Phone-number entry screen that binds the phone field and an on-screen numeric keyboard frame to
 * its view model. InitializeControls finds the field and its hint, which HintAnimationController
 * also reads, and BindControls binds them afterwards, so the controls must exist first. The screen
 * also shows and hides a blocking progress dialog and, on close, unwinds the shared activity stack
 * back to a monitoring screen.
 */
using System;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Beacons.Core.ViewModels.EnterPhoneNumber;
using Beacons.Droid.Presenters.EnterPhoneNumber;
using Beacons.Droid.Views._base;
using EnCore.Presentation;
using EnCore.Presentation.SlideMenu;
using AndroidX.AppCompat.Widget;
using Beacons.Core.Extentions;

namespace Beacons.Droid.Views.EnterPhoneNumber
{
    /// <summary>
    /// Portrait only. Orientation, screen-size and keyboard-hidden changes do not recreate the
    /// activity.
    /// </summary>
    [Activity(ScreenOrientation = ScreenOrientation.Portrait, Theme = "@style/Theme.BeaconMonitor.Main", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize | ConfigChanges.KeyboardHidden)]
    public class EnterPhoneNumberActivity : BindableActivity<EnterPhoneNumberPageVM>, IEnterPhoneNumberPageView
    {
        public override int LayoutResource => Resource.Layout.EnterPhoneNumberLayout;
        public override ConnectionLostNotificationView ConnectionLostNotification => FindViewById<ConnectionLostNotificationView>(Resource.Id.ConnectionLostNotificationView);

        /// <summary>
        /// Public so the hint controller can reach the field and its hint. Both are assigned once,
        /// in InitializeControls.
        /// </summary>
        public AppCompatEditText PhoneTextField { get; private set; }
        public TextView PhoneTextFieldHint { get; private set; }

        AlertDialog _joinInProgressDialog;

        #region Lifetime
        // ##############################
        // Lifetime
        // ##############################

        public override void InitializeControls()
        {
            base.InitializeControls();

            PhoneTextField = FindViewById<AppCompatEditText>(Resource.Id.PhoneTextField);
            PhoneTextFieldHint = FindViewById<TextView>(Resource.Id.PhoneTextFieldHint);
        }
        #endregion

        #region Binding
        // ##############################
        // Binding
        // ##############################

        public override void BindControls()
        {
            Title = ViewModel.Title.Text;
            PhoneTextField.BindFrame(ViewModel.Phone);
            
            this.BindFrameToChildView(Resource.Id.ft_NumericKeyboardViewFrame, ViewModel.NumericFrame);
            
            SetupTypefaces();

            // Set after binding, so the field cannot take input focus. The numeric keyboard frame
            // bound above is the on-screen input this page shows.
            PhoneTextField.Focusable = false;
        }

        void SetupTypefaces()
        {
            this.ApplyTypeface(Resource.Id.PhoneTextField, Font.RobotoRegular, TypefaceStyle.Normal);
        }
        #endregion

        #region Closing
        // ##############################
        // Closing
        // ##############################

        public void Close()
        {
            // Finishes activities from the top of the shared stack until it reaches a
            // NightClubCheckpoint, CheckpointMonitoring or LineMonitoringPage activity, which
            // stays open. These are three of the five types CreateNewVisitorActivity.Close stops
            // at. If none of them is present, the whole stack is finished.
            for (int i = BeaconMonitoringApplication.ActivityStack.Count - 1; i >= 0; i--)
            {
                if (BeaconMonitoringApplication.ActivityStack[i] is Beacons.Droid.Views.NightClubCheckpoint.NightClubCheckpointActivity 
                    || BeaconMonitoringApplication.ActivityStack[i] is Beacons.Droid.Views.CheckpointMonitoringPage.CheckpointMonitoringActivity
                    || BeaconMonitoringApplication.ActivityStack[i] is Beacons.Droid.Views.LineMonitoringPage.LineMonitoringPageActivity)
                {
                    break;
                }
                BeaconMonitoringApplication.ActivityStack[i].Finish();
            }
        }
        #endregion

        #region Progress message
        // ##############################
        // Progress message
        // ##############################

        public void ShowInProgressMessage(string message)
        {
            var builder = new AlertDialog.Builder(this);
            builder.SetMessage(message);
            // Not cancelable, so the dialog stays until HideInProgressMessage dismisses the stored
            // reference.
            builder.SetCancelable(false);
            _joinInProgressDialog = builder.Show();
        }

        public void HideInProgressMessage()
        {
            // Dismisses only a dialog that exists and is still showing. Any failure is reported
            // through ReportIfNeededAndContinue and not rethrown.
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
        #endregion

    }
}
