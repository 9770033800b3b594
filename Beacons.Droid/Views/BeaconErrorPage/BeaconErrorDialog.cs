/*
 * Shows an error dialog with a title, a message, a try-again button and a cancel button, each
 * bound to a frame of BeaconErrorPageVM. After binding, all four views get the regular Roboto
 * typeface.
 */
using Android.Graphics;
using Android.Widget;
using Beacons.Core.ViewModels.BeaconErrorPage;
using Beacons.Droid.Extension;
using EnCore.Presentation;

namespace Beacons.Droid.Views.BeaconErrorPage
{
    public class BeaconErrorDialog : BindableDialog<BeaconErrorPageVM>, IBeaconErrorPageView
    {
        public override int LayoutResource => Resource.Layout.activity_beacon_error;

        public BeaconErrorDialog(BaseActivity activity, BeaconErrorPageVM viewModel) : base(activity, viewModel)
        {
        }

        /// <summary>
        /// View must already hold the inflated layout, or these FindViewById calls return nothing
        /// to bind. Typefaces are applied only after all four frames are bound.
        /// </summary>
        public override void BindControls()
        {
            View.FindViewById<TextView>(Resource.Id.text_title).BindFrame(ViewModel.Title);
            View.FindViewById<TextView>(Resource.Id.text_message).BindFrame(ViewModel.Message);
            View.FindViewById<Button>(Resource.Id.button_try_again).BindFrame(ViewModel.TryAgainButton);
            View.FindViewById<Button>(Resource.Id.button_cancel).BindFrame(ViewModel.CanselButton);
                
            SetupTypefaces();
        }

        private void SetupTypefaces()
        {
            // The two text views are looked up through the activity, while the buttons are looked
            // up in the dialog's own View.
            Activity.ApplyTypeface(Resource.Id.text_title, Font.RobotoRegular);
            Activity.ApplyTypeface(Resource.Id.text_message, Font.RobotoRegular);
            View.FindViewById<Button>(Resource.Id.button_try_again).ApplyTypeface(Font.RobotoRegular);
            View.FindViewById<Button>(Resource.Id.button_cancel).ApplyTypeface(Font.RobotoRegular);
        }
    }
}
