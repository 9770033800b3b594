/*
 * Lets the user pick an availability duration from eight preset buttons, running from immediately
 * up to twenty-five minutes. Each DialogButton is bound to its frame, and its loading progress bar
 * is bound to that frame's LoadingIndicator, so a button can show progress while its choice is
 * being handled. Through ISelectAvailabilityDurationPageView the view model can close the dialog
 * or open a checkpoint selection dialog. Only one checkpoint selection dialog is kept: each new
 * request dismisses the previous one first.
 */
using Android.Content;
using Android.Graphics;
using System;
using AndroidX.AppCompat.App;
using Beacons.Core.ViewModels.SelectAvailabilityDuration;
using Beacons.Droid.Views._base;
using Beacons.Droid.Views.SelectCheckpoint;
using Beacons.Core.ViewModels.SelectCheckpoint;
using Beacons.Core;
using Beacons.Core.Extentions;
using AlertDialog = Android.App.AlertDialog;

namespace Beacons.Droid.Views.SelectAvailabilityDuration
{
    public class SelectAvailabilityDurationDialog : BindableDialog<SelectAvailabilityDurationPageVM>, ISelectAvailabilityDurationPageView
    {
        #region Fields

        /// <summary>
        /// The last checkpoint selection dialog opened from here, kept so the next
        /// ShowSelectCheckpoints call can dismiss it before opening a new one.
        /// </summary>
        SelectCheckpointDialog _selectCheckpointDialog;

        #endregion Fields

        #region Properties

        public override int LayoutResource { get { return Resource.Layout.select_availability_duration_page_layout; } }

        #endregion Properties

        #region Constructor

        public SelectAvailabilityDurationDialog(BaseActivity activity, SelectAvailabilityDurationPageVM viewModel)
            : base(activity, viewModel)
        {
        }

        #endregion Constructor

        #region Methods

        public override void BindControls()
        {
            // The info message is bound to the text view by id under the dialog's root view.
            View.BindFrameToChildView(Resource.Id.infoMessageTextView, ViewModel.Message);

            var immediatelyButton = View.FindViewById<DialogButton>(Resource.Id.immediatelyButton);
            immediatelyButton.BindFrame(ViewModel.ImmediatelyButton);
            // Each button's progress bar follows its own frame's LoadingIndicator, so progress
            // shows only on the button that was chosen.
            immediatelyButton.LoadingProgressBar.BindFrame(ViewModel.ImmediatelyButton.LoadingIndicator);

            var oneMinuteButton = View.FindViewById<DialogButton>(Resource.Id.oneMinuteButton);
            oneMinuteButton.BindFrame(ViewModel.OneMinuteButton);
            oneMinuteButton.LoadingProgressBar.BindFrame(ViewModel.OneMinuteButton.LoadingIndicator);

            var threeMinutesButton = View.FindViewById<DialogButton>(Resource.Id.threeMinutesButton);
            threeMinutesButton.BindFrame(ViewModel.ThreeMinutesButton);
            threeMinutesButton.LoadingProgressBar.BindFrame(ViewModel.ThreeMinutesButton.LoadingIndicator);

            var fiveMinutesButton = View.FindViewById<DialogButton>(Resource.Id.fiveMinutesButton);
            fiveMinutesButton.BindFrame(ViewModel.FiveMinutesButton);
            fiveMinutesButton.LoadingProgressBar.BindFrame(ViewModel.FiveMinutesButton.LoadingIndicator);

            var tenMinutes = View.FindViewById<DialogButton>(Resource.Id.tenMinutes);
            tenMinutes.BindFrame(ViewModel.TenMinutesButton);
            tenMinutes.LoadingProgressBar.BindFrame(ViewModel.TenMinutesButton.LoadingIndicator);

            var fifteenMinutes = View.FindViewById<DialogButton>(Resource.Id.fifteenMinutes);
            fifteenMinutes.BindFrame(ViewModel.FifteenMinutesButton);
            fifteenMinutes.LoadingProgressBar.BindFrame(ViewModel.FifteenMinutesButton.LoadingIndicator);

            var twentyMinutes = View.FindViewById<DialogButton>(Resource.Id.twentyMinutes);
            twentyMinutes.BindFrame(ViewModel.TwentyMinutesButton);
            twentyMinutes.LoadingProgressBar.BindFrame(ViewModel.TwentyMinutesButton.LoadingIndicator);

            var twentyFiveMinutesButton = View.FindViewById<DialogButton>(Resource.Id.twentyFiveMinutesButton);
            twentyFiveMinutesButton.BindFrame(ViewModel.TwentyFiveMinutesButton);
            twentyFiveMinutesButton.LoadingProgressBar.BindFrame(ViewModel.TwentyFiveMinutesButton.LoadingIndicator);

            // Only the info message gets a typeface here; the duration buttons keep whatever their
            // layout gives them.
            SetupTypefaces();
        }

        void SetupTypefaces()
        {
            View.ApplyTypeface(Resource.Id.infoMessageTextView, Font.RobotoRegular, TypefaceStyle.Normal);
        }

        public void Close()
        {
            // Dismiss runs only while the dialog is showing, so a call after the user has already
            // closed it does nothing.
            if (IsShowing)
            {
                Dismiss();
            }
        }

        public void ShowSelectCheckpoints(SelectCheckpointPageVM viewModel)
        {
            try
            {
                // The earlier checkpoint dialog is dismissed first so that two of them are never
                // left open.
                if (_selectCheckpointDialog != null)
                {
                    _selectCheckpointDialog.Dismiss();
                }
            }
            catch (Exception) { }

            // The hosting activity is converted with "as", so if it is not a BaseActivity the new
            // dialog receives null for its activity.
            _selectCheckpointDialog = new SelectCheckpointDialog((Activity as BaseActivity), viewModel);
            // Cancelable, so the user can close the checkpoint dialog with the back button.
            _selectCheckpointDialog.SetCancelable(true);

            ShowDialog(_selectCheckpointDialog);
        }

        #endregion Methods
    }
}
