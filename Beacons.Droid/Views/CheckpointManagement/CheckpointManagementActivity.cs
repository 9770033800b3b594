/*
 * Drives a portrait screen for one checkpoint: it binds a load bar, a host-name field, an on/off
 * switch, start and end time labels and an apply button to CheckpointManagementPageVM, and passes
 * user actions back to it. InitializeControls caches the views that BindControls then binds and
 * subscribes to, so it must run first, and Dispose removes the same three click handlers. Tapping
 * a time label opens a 24-hour TimePickerDialog that starts at the view model's current value, and
 * the picked time is written back as a DateTime on today's date. The view model closes the screen
 * and shows the confirmation dialog through the ICheckpointManagementPageView members.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using Android.Graphics;
using Beacons.Core.Helper;
using Beacons.Core.ViewModels.CheckpointManagement;
using Beacons.Droid.Helpers;
using Beacons.Droid.Views.Confirmation;
using EnCore.Presentation;
using EnCore.Presentation.Frames;
using AndroidX.AppCompat.Widget;

namespace Beacons.Droid.Views.CheckpointManagement
{

    [Activity(
        Theme = "@style/Theme.BeaconMonitor.Main",
        ScreenOrientation = ScreenOrientation.Portrait,
        ConfigurationChanges = DroidHelper.AllConfigChanges
    )]
    public class CheckpointManagementActivity
        : BindableActivity<CheckpointManagementPageVM>, ICheckpointManagementPageView
    {
        ProgressBar _loadBar;
        TextView _startTimeValue;
        TextView _endTimeValue;
        SwitchCompat _checkpointSwitch;

        public override int LayoutResource => Resource.Layout.check_point_management_page;

        /// <summary>
        /// Looked up from the layout on every read rather than cached in a field.
        /// </summary>
        public override Views._base.ConnectionLostNotificationView ConnectionLostNotification { 
            get { return FindViewById<Views._base.ConnectionLostNotificationView>(Resource.Id.connection_lost_notification);} 
        }

        /// <summary>
        /// Public with a private setter; assigned once in InitializeControls and read from outside
        /// the activity.
        /// </summary>
        public AppCompatEditText HostNameTextField { get; private set; }

        public TextView HostNameTextFieldHint { get; private set; }

        public override void InitializeControls()
        {
            base.InitializeControls();
            _loadBar = FindViewById<ProgressBar>(Resource.Id.loadBar);
            HostNameTextField = FindViewById<AppCompatEditText>(Resource.Id.host_name__text_field);
            HostNameTextFieldHint = FindViewById<TextView>(Resource.Id.host_name_hint_text_field);
            _checkpointSwitch = FindViewById<SwitchCompat>(Resource.Id.checkpointSwitch);
            _startTimeValue = FindViewById<TextView>(Resource.Id.startTimeValue);
            _endTimeValue = FindViewById<TextView>(Resource.Id.endTimeValue);
        }

        /// <summary>
        /// Holds the latest confirmation dialog so that a new request can dismiss it before showing
        /// another.
        /// </summary>
        ConfirmationDialog _confirmationDialog;

        /// <summary>
        /// Uses the fields set in InitializeControls, so that method must have run before this one.
        /// </summary>
        public override void BindControls()
        {
            Title = ViewModel.Title.Text;
            _loadBar.BindFrame(ViewModel.ChangeStateProcessIndicator);
            _startTimeValue.BindFrame(ViewModel.StartTimeValue);
            _startTimeValue.Click += StartTimeValue_Click;

            _endTimeValue.BindFrame(ViewModel.EndTimeValue);
            _endTimeValue.Click += EndTimeValue_Click;

            this.BindFrameToChildView(Resource.Id.start_time_text, ViewModel.StartTimeText);
            this.BindFrameToChildView(Resource.Id.endTimeText, ViewModel.EndTimeText);
            this.BindFrameToChildView(Resource.Id.applyChangesButton, ViewModel.ApplyChangesButton);
            HostNameTextField.BindFrame(ViewModel.HostName);
            _checkpointSwitch.BindFrame(ViewModel.SwitchState);
            _checkpointSwitch.Click += _checkpointSwitch_Click;

            SetupTypefaces();
        }

        /// <summary>
        /// Forwards the switch tap to the view model's command; the null-conditional call makes the
        /// tap do nothing when no command is set.
        /// </summary>
        void _checkpointSwitch_Click(object sender, EventArgs e)
        {
            ViewModel.ChangeCheckopintState?.Invoke();
        }

        void SetupTypefaces()
        {
            this.ApplyTypeface(Resource.Id.host_name__text_field, Font.RobotoRegular);
            this.ApplyTypeface(Resource.Id.host_name_hint_text_field, Font.RobotoRegular);
        }

        void StartTimeValue_Click(object sender, EventArgs e)
        {
            DateTime startTime = ViewModel.StartTimeValue.Value;
            // The last argument asks for a 24-hour picker, which opens at the hour and minute the
            // view model currently holds.
            new TimePickerDialog(this, StartTimeHandler, startTime.Hour, startTime.Minute, true).Show();
        }

        void EndTimeValue_Click(object sender, EventArgs e)
        {
            DateTime endTime = ViewModel.EndTimeValue.Value;
            new TimePickerDialog(this, EndTimeHandler, endTime.Hour, endTime.Minute, true).Show();
        }

        void StartTimeHandler(object sender, TimePickerDialog.TimeSetEventArgs e)
        {
            // Only the picked hour and minute are kept, and the date is always today's with zero
            // seconds, so picking 07:30 gives today at 07:30:00 whatever date the old value had.
            var now = DateTime.Now;
            ViewModel.StartTimeValue.Value = new DateTime(now.Year, now.Month, now.Day, e.HourOfDay, e.Minute, 0);
        }

        void EndTimeHandler(object sender, TimePickerDialog.TimeSetEventArgs e)
        {
            var now = DateTime.Now;
            ViewModel.EndTimeValue.Value = new DateTime(now.Year, now.Month, now.Day, e.HourOfDay, e.Minute, 0);
        }

        /// <summary>
        /// Detaches the three handlers added in BindControls before the base disposal runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            _startTimeValue.Click -= StartTimeValue_Click;
            _endTimeValue.Click -= EndTimeValue_Click;
            _checkpointSwitch.Click -= _checkpointSwitch_Click;
            base.Dispose(disposing);
        }

        #region ICheckpointMangementPageView implementation

        public void Close()
        {
            Finish();
        }

        public void ShowCloseCheckpointConfirmationMessage(Core.ViewModels.Confirmation.ConfirmationPageVM viewModel)
        {
            try
            {
                // Dismissing the previous dialog first keeps at most one confirmation on screen;
                // any exception from Dismiss is caught and ignored so the new dialog is still
                // shown.
                if (_confirmationDialog != null)
                {
                    _confirmationDialog.Dismiss();
                }
            }
            catch (Exception)
            {}
            _confirmationDialog = new ConfirmationDialog(this, viewModel);
            // Cancelable, so the user can close it with the back button.
            _confirmationDialog.SetCancelable(true);
            ShowDialog(_confirmationDialog);
        }
        #endregion

    }
}
