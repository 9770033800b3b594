/*
 * Shows a yes/no confirmation bound to ConfirmationPageVM, with a message and two buttons bound to
 * their frames. Each button also dismisses the dialog when clicked. The Dismiss override detaches
 * both click handlers before the base dismiss runs. The two constructors differ only in the type
 * of activity they accept and pass on to the same base constructor.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Widget;
using Beacons.Core.ViewModels.Confirmation;
using Beacons.Droid.Views._base;
using Beacons.Droid.Views.SimpleMultiVisitorsCheckpointPage;
using System;

namespace Beacons.Droid.Views.Confirmation
{
    public class ConfirmationDialog : BindableDialog<ConfirmationPageVM>
    {
        #region Fields

        /// <summary>
        /// Kept as fields so Dismiss can detach the handlers that BindControls attached.
        /// </summary>
        Button yesButton;
        Button noButton;

        #endregion Fields

        public override int LayoutResource =>
            Resource.Layout.confirmation_page_layout;

        public ConfirmationDialog(BaseActivity activity, ConfirmationPageVM viewModel)
            : base(activity, viewModel)
        {
        }

        public ConfirmationDialog (SimpleMultiVisitorsCheckpointActivity activity, ConfirmationPageVM viewModel)
            : base(activity, viewModel)
        {
        }

        public override void BindControls()
        {
            View.BindFrameToChildView(Resource.Id.messageTextView, ViewModel.Message);
            yesButton = View.FindViewById<Button>(Resource.Id.okButton);
            yesButton.BindFrame(ViewModel.YesButton);
            // Added on top of the frame binding, so a click always closes the dialog, whatever the
            // bound frame does.
            yesButton.Click += OnButton_Click;

            noButton = View.FindViewById<Button>(Resource.Id.noButton);
            noButton.BindFrame(ViewModel.NoButton);
            noButton.Click += OnButton_Click;

            SetupTypefaces();
        }

        void SetupTypefaces()
        {
            View.ApplyTypeface(Resource.Id.messageTextView, Font.RobotoRegular, TypefaceStyle.Normal);
            View.ApplyTypeface(Resource.Id.okButton, Font.RobotoMedium, TypefaceStyle.Normal);
            View.ApplyTypeface(Resource.Id.noButton, Font.RobotoMedium, TypefaceStyle.Normal);
        }

        void OnButton_Click(object sender, EventArgs e)
        {
            Dismiss();
        }

        public override void Dismiss()
        {
            // Requires BindControls to have run, because both button fields are assigned only
            // there.
            yesButton.Click -= OnButton_Click;
            noButton.Click -= OnButton_Click;

            // The handlers are removed first so the buttons keep no reference to this dialog after
            // it closes.
            base.Dismiss();
        }
    }
}
