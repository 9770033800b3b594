/*
 * Shows a dialog whose title and message text views take their frames from ConnectionBlockPageVM.
 * It then applies the regular Roboto typeface to the title, message and two button ids.
 */
using Android.Content.Res;
using Android.Graphics;
using Android.Widget;
using Beacons.Core.ViewModels.ConnectionBlockPage;
using Beacons.Droid.Extension;
using EnCore.Presentation;

namespace Beacons.Droid.Views.ConnectionBlockPage
{
    public class ConnectionBlockPageDialog : BindableDialog<ConnectionBlockPageVM>
    {
        public override int LayoutResource => Resource.Layout.activity_bassening_lost;

        public ConnectionBlockPageDialog(BaseActivity activity, ConnectionBlockPageVM viewModel) : base(activity, viewModel)
        {
        }

        public override void BindControls()
        {
            // These two text views are found by literal numeric resource ids rather than
            // Resource.Id constants, so any layout change must be checked against these numbers.
            View.FindViewById<TextView>(2131230985).BindFrame(ViewModel.Title);
            View.FindViewById<TextView>(2131230984).BindFrame(ViewModel.Message);
            SetupTypefaces();
        }

        /// <summary>
        /// The text ids are resolved through the activity, and the button ids through the dialog's
        /// View.
        /// </summary>
        private void SetupTypefaces()
        {
            Activity.ApplyTypeface(Resource.Id.text_title, Font.RobotoRegular);
            Activity.ApplyTypeface(Resource.Id.text_message, Font.RobotoRegular);
            View.FindViewById<Button>(Resource.Id.button_try_again).ApplyTypeface(Font.RobotoRegular);
            View.FindViewById<Button>(Resource.Id.button_cancel).ApplyTypeface(Font.RobotoRegular);
        }
    }
}
