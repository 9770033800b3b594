/*
 * Shows a portrait form for a new customer's name, last name, gender, email and phone, and binds
 * each field to CreateNewCustomerPageVM. InitializeControls looks up the five text fields and
 * their five hint labels and sets the keyboard types. BindControls depends on those lookups: it
 * binds the fields, a load bar and the create button, then applies the fonts. The view-interface
 * member CloseAllAfterAppoitments finishes the activities that come after the first
 * AppointmentsActivity in the application's activity stack.
 */
using System.Linq;
using Android.App;
using Android.Content.PM;
using Android.Runtime;
using Android.Widget;
using Beacons.Core.ViewModels.CreateNewCustomerPage;
using EnCore.Locator;
using EnCore.Presentation.Frames;
using AndroidX.AppCompat.Widget;
using Beacons.Droid.Helpers;
using Android.Text;
using Android.Views.InputMethods;
using EnCore.Presentation;

namespace Beacons.Droid.Views.CreateNewCustomerPage
{
    [Activity(
        Theme = "@style/Theme.BeaconMonitor.Main",
        ScreenOrientation = ScreenOrientation.Portrait,
        ConfigurationChanges = DroidHelper.AllConfigChanges
    )]
    public class CreateNewCustomerActivity
        : BindableActivity<CreateNewCustomerPageVM>, ICreateNewCustomerPageView
    {
        /// <summary>
        /// The fields and hint labels are public with private setters; they are set once in
        /// InitializeControls and can be read from outside the activity.
        /// </summary>
        public AppCompatEditText NameTextField { get; private set; }
        public AppCompatEditText LastNameTextField { get; private set; }
        public AppCompatEditText GenderTextField { get; private set; }
        public AppCompatEditText EmailTextField { get; private set; }
        public AppCompatEditText PhoneNumberTextField { get; private set; }

        public TextView NameTextFieldHint { get; private set; }
        public TextView LastNameTextFieldHint { get; private set; }
        public TextView GenderTextFieldHint { get; private set; }
        public TextView EmailTextFieldHint { get; private set; }
        public TextView PhoneNumberTextFieldHint { get; private set; }

        public override int LayoutResource => Resource.Layout.create_new_customer_page;

        /// <summary>
        /// Looked up on each read, not cached.
        /// </summary>
        public override Views._base.ConnectionLostNotificationView ConnectionLostNotification { get { return FindViewById<Views._base.ConnectionLostNotificationView>(Resource.Id.connection_lost_notification); } }

        public override void InitializeControls()
        {
            base.InitializeControls();
            NameTextField = FindViewById<AppCompatEditText>(Resource.Id.name_text_field);
            LastNameTextField = FindViewById<AppCompatEditText>(Resource.Id.last_name_text_field);
            GenderTextField = FindViewById<AppCompatEditText>(Resource.Id.gender_text_field);
            EmailTextField = FindViewById<AppCompatEditText>(Resource.Id.email_text_field);
            PhoneNumberTextField = FindViewById<AppCompatEditText>(Resource.Id.phone_number_text_field);

            NameTextFieldHint = FindViewById<TextView>(Resource.Id.name_hint_text_field);
            LastNameTextFieldHint = FindViewById<TextView>(Resource.Id.last_name_text_field_hint);
            GenderTextFieldHint = FindViewById<TextView>(Resource.Id.gender_text_field_hint);
            EmailTextFieldHint = FindViewById<TextView>(Resource.Id.email_text_field_hint);
            PhoneNumberTextFieldHint = FindViewById<TextView>(Resource.Id.phone_number_text_field_hint);

            // The email field gets the email-address variation and the phone field the phone
            // class, so the soft keyboard offers matching keys.
            EmailTextField.InputType = InputTypes.TextVariationEmailAddress;
			PhoneNumberTextField.InputType = InputTypes.ClassPhone;
        }

        public override void BindControls()
        {
            Title = ViewModel.Title.Text;
            // The load bar and the create button are bound by resource id and are not kept in
            // fields.
            this.BindFrameToChildView(Resource.Id.loadBar, ViewModel.LoadingIndicator);
            NameTextField.BindFrame(ViewModel.Name);
            LastNameTextField.BindFrame(ViewModel.LastName);
            GenderTextField.BindFrame(ViewModel.Gender);
            EmailTextField.BindFrame(ViewModel.Email);
            PhoneNumberTextField.BindFrame(ViewModel.Phone);
            
            this.BindFrameToChildView(Resource.Id.createNewCustomerButton, ViewModel.CreateNewCustomerButton);

            // Fonts are applied after binding, and every text field and hint label gets
            // RobotoRegular.
            SetupTypefaces();
        }

        void SetupTypefaces()
        {
            this.ApplyTypeface(Resource.Id.name_text_field, Font.RobotoRegular);
            this.ApplyTypeface(Resource.Id.last_name_text_field, Font.RobotoRegular);
            this.ApplyTypeface(Resource.Id.gender_text_field, Font.RobotoRegular);
            this.ApplyTypeface(Resource.Id.email_text_field, Font.RobotoRegular);
            this.ApplyTypeface(Resource.Id.phone_number_text_field, Font.RobotoRegular);

            this.ApplyTypeface(Resource.Id.name_hint_text_field, Font.RobotoRegular);
            this.ApplyTypeface(Resource.Id.last_name_text_field_hint, Font.RobotoRegular);
            this.ApplyTypeface(Resource.Id.gender_text_field_hint, Font.RobotoRegular);
            this.ApplyTypeface(Resource.Id.email_text_field_hint, Font.RobotoRegular);
            this.ApplyTypeface(Resource.Id.phone_number_text_field_hint, Font.RobotoRegular);
        }

        #region ICreateNewCustomerPageView implementation

        public void CloseAllAfterAppoitments()
        {
            // SkipWhile drops entries up to the first AppointmentsActivity, Skip(1) drops that
            // activity itself, and every later entry is finished. For the sequence Main,
            // Appointments, Details, CreateNewCustomer, both Details and CreateNewCustomer are
            // finished. With no AppointmentsActivity present, SkipWhile consumes everything and
            // nothing is finished.
            BeaconMonitoringApplication.ActivityStack
                .SkipWhile(activity => !(activity is Beacons.Droid.Views.AppointmentsPage.AppointmentsActivity)).Skip(1)
                .Foreach(activity =>
                {
                    activity.Finish();
                });
        }

        #endregion
    }
}
