/*
 * Activity for choosing the customer of a new appointment: a phone search field above a customer
 * list whose footer holds create-customer and next buttons. InitializeControls looks up the phone
 * field and its hint; BindControls then binds the view-model frames to the title, loading
 * indicator, list and field. Its view-interface methods open the create-customer page and finish
 * every activity stacked after the appointments screen.
 */
using Android.App;
using Android.Widget;
using System.Linq;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using Beacons.Core.ViewModels.SelectAppointmentCustomerPage;
using Beacons.Droid.Views._base;
using Beacons.Core.ViewModels.CreateNewCustomerPage;
using EnCore.Presentation.Bindings;
using EnCore.Presentation;
using Android.Views;
using Android.Content.PM;
using EnCore.SystemExtentions;

namespace Beacons.Droid.Views.SelectAppointmentCustomerPage
{
    /// <summary>
    /// Fixed to portrait; the listed configuration changes are handled by the activity itself, so
    /// rotation or keyboard changes do not recreate it.
    /// </summary>
    [Activity(
      Theme = "@style/Theme.BeaconMonitor.Main",
      ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait,
      ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize | ConfigChanges.KeyboardHidden)]
    public class SelectAppoitmentCustomerActivity : 
        BindableActivity<SelectAppointmentCustomerPageVM>,
        ISelectAppointmentCustomerPageView
    {
        #region Properties

        /// <summary>
        /// Public so other classes can reach the field and hint; both are set in InitializeControls
        /// and null before it runs.
        /// </summary>
        public AppCompatEditText PhoneField { get; private set; }
        public TextView PhoneFieldHint { get; private set; }
        public override int LayoutResource => Resource.Layout.SelectAppointmentCustomerPage;
        public override ConnectionLostNotificationView ConnectionLostNotification => FindViewById<ConnectionLostNotificationView>(Resource.Id.connectionLostNotification);

        #endregion

        #region Overrideds
        public override void InitializeControls()
        {
            // Base setup runs first, before this activity's own lookups.
            base.InitializeControls();

            PhoneField = FindViewById<AppCompatEditText>(Resource.Id.PhoneField);
            PhoneFieldHint = FindViewById<TextView>(Resource.Id.PhoneFieldHint);
        }
        public override void BindControls()
        {
            Title = ViewModel.Title.Text;

            this.BindFrameToChildView(Resource.Id.loadingIndicator, ViewModel.CustomersLoadingIndicator);

            // The list adapter builds each row as a CustomerCell and its footer from
            // CreateFooterView.
            this.BindFrameToChildView(
                Resource.Id.customerListView,
                 ViewModel.Customers.WithAdapter(x => 
                 {
                     x.CreateCellViewFunc = type => new CustomerCell(this);
                     x.CreateTableFooterViewFunc = () => CreateFooterView();
                 }));

            // A transparent selector removes the pressed-row highlight.
            FindViewById<ListView>(Resource.Id.customerListView).SetSelector(Resource.Color.Transperent);

            // The phone field is bound directly to the PhoneNumber frame.
            PhoneField.BindFrame(ViewModel.PhoneNumber);

            SetupTypefaces();
        }

        void SetupTypefaces()
        {
            PhoneField.ApplyTypeface(Font.RobotoRegular);
            PhoneFieldHint.ApplyTypeface(Font.RobotoRegular);
        }

        Android.Views.View CreateFooterView()
        {
            // Inflated without a parent, so it is attached by the adapter as the list footer.
            var view = Android.Views.View.Inflate(this, Resource.Layout.AddCustomerControlsView, null);

            view.BindFrameToChildView(Resource.Id.createNewCustomerButton, ViewModel.NewCustomerButton);
            view.BindFrameToChildView(Resource.Id.nextButton, ViewModel.CreateAppointmentButton);

            return view;
        }

        public void ShowCreateNewCustomerPage(CreateNewCustomerPageVM viewModel)
        {
            ShowActivity(typeof(CreateNewCustomerPage.CreateNewCustomerActivity), viewModel);
        }

        /// <summary>
        /// Walks ActivityStack in enumeration order, skips entries up to and including the first
        /// AppointmentsActivity, and finishes every entry after it. Example: for the order A,
        /// Appointments, B, C, activities B and C are finished. If the stack holds no
        /// AppointmentsActivity, nothing is finished.
        /// </summary>
        public void CloseAllAfterAppoitments()
        {
            BeaconMonitoringApplication
                .ActivityStack
                .SkipWhile(activity => !(activity is AppointmentsPage.AppointmentsActivity)).Skip(1)
                .Foreach(activity => activity.Finish());
        }
        #endregion

    }
}
