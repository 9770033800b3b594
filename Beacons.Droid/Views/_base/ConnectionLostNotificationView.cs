using Android.Content;
using Android.Util;
using Android.Widget;

namespace Beacons.Droid.Views._base
{
    /// <summary>
    /// The "connection lost" strip of a page; its layout holds the TextView Info with the message
    /// </summary>
    public class ConnectionLostNotificationView : LinearLayout
    {
        public ConnectionLostNotificationView(Context context) : base(context)
        {
        }

        /// <summary>
        /// The layout inflater calls this constructor; without it the view cannot be declared in
        /// XML.
        /// </summary>
        public ConnectionLostNotificationView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }
}
