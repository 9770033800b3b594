/*
 * Keeps a ViewPager in step with the hour-interval list frame.
 */
using AndroidX.ViewPager.Widget;
using Beacons.Core.ViewModels.AvailableTime;
using EnCore.Presentation;
using EnCore.Presentation.Frames;

namespace Beacons.Droid.Views.AvailableTime.Controllers
{
    public class ViewPagerWithIntervalListFrameBinder : BindingController<ViewPager, ListFrame<HourIntervalItemVM>>
    {
        protected override void Bind()
        {
            // Builds a fresh AvailableTimePageAdapter at bind time and again on every data-source
            // change.
            SubscribeOnDataSourceChanged(Frame, OnDataSourceChanged);

            OnDataSourceChanged();
        }

        private void OnDataSourceChanged()
        {
            // Holds the selected page index so the user stays on the same position after the
            // adapter is replaced.
            var oldDataSource = View.CurrentItem;

            View.Adapter = new AvailableTimePageAdapter(View.Context, Frame);

            View.CurrentItem = oldDataSource;
        }
    }
}
