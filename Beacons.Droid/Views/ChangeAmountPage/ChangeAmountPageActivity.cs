/*
 * Shows a screen for entering a changed amount. InitializeControls looks up a progress bar and
 * three text views, and BindControls attaches them and a numeric input area to frames of the
 * ChangeAmountPageVM and then sets their typeface. Close finishes the activity. BindControls
 * dereferences the fields filled in InitializeControls, so InitializeControls has to run first.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using AndroidX.AppCompat.App;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Beacons.Core.ViewModels.ChangeAmountPage;
using Beacons.Core.Data;
using Beacons.Droid.Views._base;

namespace Beacons.Droid.Views.ChangeAmountPage
{
    /// <summary>
    /// With these ConfigurationChanges the activity handles screen-size, orientation and keyboard
    /// changes itself instead of being recreated. SingleTask means an existing instance in its task
    /// is reused rather than a second one being stacked.
    /// </summary>
    [Activity(
        Theme = "@style/Theme.BeaconMonitor.Main",
        ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation | ConfigChanges.KeyboardHidden,
        ScreenOrientation = ScreenOrientation.Portrait,
        LaunchMode = LaunchMode.SingleTask)]
    public class ChangeAmountPageActivity : BindableActivity<ChangeAmountPageVM>, IChangeAmountPageView
    {
        TextView _valueTextView;
        TextView _hintTextView;
        TextView _wrongTextView;
        ProgressBar _loadBar;

        public override int LayoutResource { get => Resource.Layout.changeAmountPage; }

        public override ConnectionLostNotificationView ConnectionLostNotification => FindViewById<ConnectionLostNotificationView>(Resource.Id.connectionLostNotification_View);

        public override void InitializeControls()
        {
            base.InitializeControls();

            _loadBar = FindViewById<ProgressBar>(Resource.Id.terminalLoading_ProgressBar);
            _valueTextView = FindViewById<TextView>(Resource.Id.changeAmountCodeValue_TextView);
            _hintTextView = FindViewById<TextView>(Resource.Id.changeAmountCodeHint_TextView);
            _wrongTextView = FindViewById<TextView>(Resource.Id.changeAmountCodeWrongWarning_TextView);
        }

        public override void BindControls()
        {
            _loadBar.BindFrame(ViewModel.LoadingIndicator);
            _valueTextView.BindFrame(ViewModel.AmountTextFrame);
            _hintTextView.BindFrame(ViewModel.ValueHint);
            _wrongTextView.BindFrame(ViewModel.WrongCode);
            
            // The numeric input area is found and bound by resource id here, so no field holds it.
            this.BindFrameToChildView(Resource.Id.numericChangeAmount_View, ViewModel.NumericFrame);

            SetupTypefaces();
        }

        private void SetupTypefaces()
        {
            _valueTextView.ApplyTypeface(Font.RobotoMedium);
            _hintTextView.ApplyTypeface(Font.RobotoMedium);
            _wrongTextView.ApplyTypeface(Font.RobotoMedium);
        }

        /// <summary>
        /// Called through IChangeAmountPageView; finishing removes the activity from the back
        /// stack.
        /// </summary>
        public void Close()
        {
            Finish();
        }
    }
}
