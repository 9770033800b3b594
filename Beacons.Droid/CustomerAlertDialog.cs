/*
 * Shows the called-client dialog: an untitled dialog that can't be cancelled, with a message and
 * three buttons bound to an AlertDialogVM. It implements IAlertDialog so the view model can close
 * it or replace it with the availability-duration dialog; both paths run the optional OK action
 * before dismissing.
 */
using Android.App;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Beacons.Core.ViewModels.AlertDialog;
using Beacons.Core.Servicies;
using EnCore.Presentation;
using System;
using Beacons.Droid.Views;
using Beacons.Droid.Views.SelectAvailabilityDuration;
using Beacons.Core.ViewModels.SelectAvailabilityDuration;

namespace Beacons.Droid
{
    public class CustomerAlertDialog : BindableDialog<AlertDialogVM>, IAlertDialog
    {
        private Button _imComingButton;
        private Button _imUnavailableButton;
        private Button _okButton;
        private TextView _message;

        /// <summary>
        /// Caller-supplied action run on every Close; CustomerAlertDialogService passes in the
        /// monitoring service's stop-alert callback.
        /// </summary>
        protected Action OnOKAction { get; private set; }

        public override int LayoutResource => Resource.Layout.Dialog_CLIENT;

        public CustomerAlertDialog(BaseActivity activity, AlertDialogVM viewModel, Action actionOnOK = null) : base(activity, viewModel)
        {
            // Android accepts RequestFeature only before the content view is set.
            Window.RequestFeature(WindowFeatures.NoTitle);
            // Back presses and outside taps cannot dismiss it, so it closes only through Close or
            // the dialog service.
            SetCancelable(false);
            OnOKAction = actionOnOK;
        }

        /// <summary>
        /// Looks up the views in the Dialog_CLIENT layout and binds each one to its view-model
        /// frame; each id must exist in that layout, or FindViewById returns null.
        /// </summary>
        public override void BindControls()
        {
            _imComingButton = FindViewById<Button>(Resource.Id.dialog_client_im_coming_button);
            _message = FindViewById<TextView>(Resource.Id.dialog_client_message);
            _imUnavailableButton = FindViewById<Button>(Resource.Id.dialog_client_im_unavailable_button);
            _okButton = FindViewById<Button>(Resource.Id.ok_button);

            _imComingButton.BindFrame(ViewModel.ImComingButton);
            _imUnavailableButton.BindFrame(ViewModel.ImUnavailableButton);
            _okButton.BindFrame(ViewModel.OkButton);
            _message.BindFrame(ViewModel.Message);
        }

        private void SetupTypefaces()
        {
            _imComingButton.ApplyTypeface(Font.RobotoRegular);
            _imUnavailableButton.ApplyTypeface(Font.RobotoRegular);
            _okButton.ApplyTypeface(Font.RobotoRegular);
            _message.ApplyTypeface(Font.RobotoRegular);
        }

        /// <summary>
        /// Closes this dialog first, which also runs the OK action, then shows the duration dialog
        /// on the same activity.
        /// </summary>
        public void ShowAvailabilityDurationPage(SelectAvailabilityDurationPageVM viewModel)
        {
            Close();
            ShowDialog(new SelectAvailabilityDurationDialog(Activity as BaseActivity, viewModel));
        }

        public void Close()
        {
            OnOKAction?.Invoke();
            this.Dismiss();
        }
    }
}
