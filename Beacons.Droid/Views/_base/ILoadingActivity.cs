/*
 * Lets shared code reach an activity's retry layout, message text and retry button.
 */
using Android.App;
using Android.Widget;

namespace Beacons.Droid.Views._base
{
    public interface ILoadingActivity
    {
        RelativeLayout RetryLayout { get; }
        TextView RetryMessage { get; }
        ImageButton RetryButton { get; }

    }
}
