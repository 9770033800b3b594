using Android.Content;
using Android.Util;
using AndroidX.AppCompat.Widget;

namespace Beacons.Droid.Views._base
{
    /// <summary>
    /// The monitoring switch of the checkpoint page, bound as a SwitchCompat
    /// </summary>
    public class SwitchCompatFix : SwitchCompat
    {
        public SwitchCompatFix(Context context) : base(context)
        {
        }

        /// <summary>
        /// The constructor the layout inflater calls when it builds the switch from XML.
        /// </summary>
        public SwitchCompatFix(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }
}
