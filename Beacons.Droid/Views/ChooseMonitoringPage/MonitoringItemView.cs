/*
 * A tile view. The constructor inflates the tile's layout straight into this LinearLayout and
 * keeps references to its title, description and icon views so callers can fill them.
 */
using Android.Content;
using Android.Views;
using Android.Widget;

namespace Beacons.Droid.Views.ChooseMonitoringPage
{
    /// <summary>
    /// A tile of the choose monitoring and reports pages: an icon, a title and a description
    /// </summary>
    public class MonitoringItemView : LinearLayout
    {
        public MonitoringItemView(Context context) : base(context)
        {
            // Passing this as the root attaches the layout's children to the tile itself, which is
            // why the FindViewById calls below find them.
            Inflate(context, Resource.Layout.monitoring_item_view, this);
            // The tile sizes itself to its content in both directions.
            LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            Title = FindViewById<TextView>(Resource.Id.monitoringItemTitle);
            Description = FindViewById<TextView>(Resource.Id.monitoringItemDescription);
            Icon = FindViewById<ImageView>(Resource.Id.monitoringItemIcon);
        }

        public TextView Title { get; private set; }

        public TextView Description { get; private set; }

        public ImageView Icon { get; private set; }
    }
}
