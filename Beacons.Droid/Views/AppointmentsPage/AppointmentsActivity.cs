/*
 * Shows the appointments page. InitializeControls looks up the load bar, then BindControls
 * attaches the header, line rows, date field, add link and appointment list to frames of an
 * AppointmentsPageVM, and AppointmentCell draws each list row. Tapping the date opens a date
 * picker, and the chosen date is written back into ViewModel.Date. The remaining public methods
 * carry out page requests from the view model: they open the date-time selection or services
 * choice activity with a given view model, or show a confirmation dialog.
 */
using System;

using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.Fragment.App;
using AndroidX.ViewPager.Widget;
using Beacons.Core.ViewModels;
using Beacons.Core.ViewModels.AppointmentsPage;
using Beacons.Core.ViewModels.SelectAppointmentDateTimePage;
using Beacons.Core.ViewModels.ServicesChoice;
using Beacons.Droid.Views.Confirmation;
using Beacons.Droid.Views.SelectAppointmentDateTimePage;
using Beacons.Droid.Views.ServicesChoice;
using Beacons.Droid.Views._base;
using EnCore;
using EnCore.Presentation;
using EnCore.Presentation.Bindings;

namespace Beacons.Droid.Views.AppointmentsPage
{
    /// <summary>
    /// Locks the activity to portrait. Listing these configuration changes makes Android deliver
    /// them to the running activity instead of recreating it.
    /// </summary>
    [Activity(Theme = "@style/Theme.BeaconMonitor.Main", ScreenOrientation = ScreenOrientation.Portrait, ConfigurationChanges = ConfigChanges.ScreenLayout | ConfigChanges.Keyboard | ConfigChanges.KeyboardHidden | ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class AppointmentsActivity : BindableActivity<AppointmentsPageVM>, IAppointmentsPage
    {
        private ProgressBar _loadBar;
        /// <summary>
        /// Kept from the previous ShowConfirmationMessage call so it can be dismissed before a new
        /// one is shown.
        /// </summary>
        private ConfirmationDialog _confirmationDialog;
        public override int LayoutResource => Resource.Layout.AppointmentList;

        public override ConnectionLostNotificationView ConnectionLostNotification => FindViewById<ConnectionLostNotificationView>(Resource.Id.connectionLostNotification);

        public override void InitializeControls()
        {
            // Base setup runs first, then the load bar is looked up.
            base.InitializeControls();
            _loadBar = FindViewById<ProgressBar>(Resource.Id.loadBar);
        }

        public override void BindControls()
        {
            // The title is copied once here rather than bound.
            Title = ViewModel.Title.Text;

            _loadBar.BindFrame(ViewModel.AppointmentsLoadingIndicator);
            this.BindFrameToChildView(Resource.Id.loadingIndicator, ViewModel.LoadingIndicator);

            FindViewById<TextView>(Resource.Id.line).BindFrame(ViewModel.Line);
            // Both rows are bound to the same Lines frame.
            this.BindFrameToChildView(Resource.Id.row1, ViewModel.Lines);
            this.BindFrameToChildView(Resource.Id.row2, ViewModel.Lines);

            FindViewById<TextView>(Resource.Id.dateText).BindFrame(ViewModel.DateText);
            var dateField = FindViewById<TextView>(Resource.Id.dateField);
            dateField.BindFrame(ViewModel.Date);
            dateField.Click += Date_Click;

            FindViewById<TextView>(Resource.Id.addAppointmentLink).Text = ViewModel.AddAppointment.Text;
            this.BindFrameToChildView(Resource.Id.addAppointmentLink, ViewModel.AddAppointment);

            // The adapter creates an AppointmentCell for every cell type it is asked for.
            this.BindFrameToChildView(Resource.Id.recyclerLayout, ViewModel.Items.WithAdapter(adapter => adapter.CreateCellViewFunc = type => new AppointmentCell(this)));
            this.BindFrameToChildView(Resource.Id.emptyLabel, ViewModel.Items);

            SetupTypefaces();
        }

        private void SetupTypefaces()
        {
            this.ApplyTypeface(Resource.Id.line, Font.RobotoMedium);
            this.ApplyTypeface(Resource.Id.dateText, Font.RobotoMedium);
            this.ApplyTypeface(Resource.Id.addAppointmentLink, Font.RobotoBold);
        }

        private void Date_Click(object sender, EventArgs e)
        {
            // If Date still holds its default value, the picker opens on today; otherwise it opens
            // on the stored date. The month is passed minus one because DatePickerDialog counts
            // months from zero, so 15 March gives 2 as the month argument.
            var date = ViewModel.Date.Value == default
                ? new DatePickerDialog(this, HandleEventHandler, DateTime.Now.Year,
                    DateTime.Now.Month - 1, DateTime.Now.Day)
                : new DatePickerDialog(this, HandleEventHandler, ViewModel.Date.Value.Year,
                    ViewModel.Date.Value.Month - 1, ViewModel.Date.Value.Day);
            date.Show();
        }

        private void HandleEventHandler(object sender, DatePickerDialog.DateSetEventArgs e)
        {
            // The picked date replaces the view model value; e.Date is built from the dialog's
            // chosen year, month and day.
            ViewModel.Date.Value = (e.Date);
        }

        public void ShowSelectAppoinmentDateTimePage(SelectAppointmentDateTimePageVM viewModel)
        {
            ShowActivity(typeof(SelectAppointmentDateTimeActivity), viewModel);
        }

        public void ShowConfirmationMessage(Core.ViewModels.Confirmation.ConfirmationPageVM viewModel)
        {
            try
            {
                // Any exception from dismissing the old dialog is ignored, so the new dialog below
                // is still created and shown.
                _confirmationDialog?.Dismiss();
            }
            catch (Exception)
            {
                // ignored
            }

            _confirmationDialog = new ConfirmationDialog(this, viewModel);
            // Marks the new dialog as cancelable by the user.
            _confirmationDialog.SetCancelable(true);
            ShowDialog(_confirmationDialog);
        }

        public void OpenServicesChoicePage(ServicesChoicePageVM viewModel)
        {
            ShowActivity(typeof(ServicesChoiceActivity), viewModel);
        }
    }
}
