/*
 * List cell that shows one customer in the appointment-customer list. CreateContentView inflates
 * the cell layout and caches its child views; Bind then attaches those cached views to the frames
 * of a CustomerItemVM and sets their fonts. CreateContentView must run before Bind, which reads
 * the cached fields.
 */
using Android.Content;
using Android.Graphics;
using Android.Widget;
using Beacons.Core.ViewModels.SelectAppointmentCustomerPage;
using EnCore.Presentation;
using EnCore.Presentation.Bindings;

namespace Beacons.Droid.Views.SelectAppointmentCustomerPage
{
    public class CustomerCell : BindableCell<CustomerItemVM>
    {
        /// <summary>
        /// Assigned in CreateContentView and null until it has run.
        /// </summary>
        TextView _name;
        TextView _phone;
        TextView _genderText;
        TextView _gender;
        TextView _emailText;
        TextView _email;
        LinearLayout _fullInfo;

        #region ctors

        public CustomerCell(Context context) : base(context) { }

        #endregion

        public override Android.Views.View CreateContentView()
        {
            // Inflated without a parent, so the returned view is attached by the caller.
            var view = Android.Views.View.Inflate(this.Context, Resource.Layout.SelectAppointmentCustomerPageCell, null);

            _name = view.FindViewById<TextView>(Resource.Id.nameTextView);
            _phone = view.FindViewById<TextView>(Resource.Id.phoneTextView);
            _gender = view.FindViewById<TextView>(Resource.Id.genderTextView);
            _genderText = view.FindViewById<TextView>(Resource.Id.genderTextDescriptionView);
            _emailText = view.FindViewById<TextView>(Resource.Id.emailTextDescriptionView);
            _email = view.FindViewById<TextView>(Resource.Id.emailTextView);
            _fullInfo = view.FindViewById<LinearLayout>(Resource.Id.fullInformationView);

            return view;
        }

        /// <summary>
        /// Binds the cached views to the given item's frames and sets their fonts again on every
        /// call.
        /// </summary>
        public override void Bind(CustomerItemVM viewModel, ItemPositionEnum itemPosition)
        {
            _name.BindFrame(viewModel.FullName);
            _phone.BindFrame(viewModel.PhoneNumber);
            // The expandable info panel is bound to CustomerInfoPanel, and its four text views are
            // bound to that panel's child frames.
            _fullInfo.BindFrame(viewModel.CustomerInfoPanel);
            _email.BindFrame(viewModel.CustomerInfoPanel.Email);
            _emailText.BindFrame(viewModel.CustomerInfoPanel.EmailText);
            _genderText.BindFrame(viewModel.CustomerInfoPanel.GenderText);
            _gender.BindFrame(viewModel.CustomerInfoPanel.Gender);

            SetupTypefaces();
        }

        void SetupTypefaces()
        {
            _name.ApplyTypeface(Font.RobotoRegular);
            _phone.ApplyTypeface(Font.RobotoRegular);
            _gender.ApplyTypeface(Font.RobotoRegular);
            _genderText.ApplyTypeface(Font.RobotoRegular);
            _emailText.ApplyTypeface(Font.RobotoRegular);
            _email.ApplyTypeface(Font.RobotoRegular);
        }
    }
}
