using Android.Content;
using Android.Util;
using Android.Widget;

namespace Beacons.Droid.Views._base
{
    /// <summary>
    /// A button of a dialog: a text with a loading indicator beside it
    /// </summary>
    public class DialogButton : RelativeLayout
    {
        public DialogButton(Context context) : base(context)
        {
        }

        public DialogButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        /// <summary>
        /// Searched on each access, so it is null until a layout with dialogButtonText is inflated
        /// here, and Text then throws.
        /// </summary>
        public TextView TextView => FindViewById<TextView>(Resource.Id.dialogButtonText);

        public ProgressBar LoadingProgressBar => FindViewById<ProgressBar>(Resource.Id.dialogButtonLoading);

        public string Text
        {
            get => TextView.Text;
            set => TextView.Text = value;
        }
    }
}
