/*
 * Sets a customer cell's dividers and top padding from whether the customer is monitored and where
 * the cell sits in its group (singular, first, middle or last). It runs at bind and on every
 * change of the IsMonitored value.
 */
using Android.Views;
using EnCore.Presentation; 

namespace Beacons.Droid.Views.CheckpointMonitoringPage.Controllers
{ 
    public class CustomerCellDividersController : BindingController<CustomerCell, Core.ViewModels.CheckpointMonitoringPage.CustomerItemVM>
    { 
        protected override void Bind()
        {
            SubscribeOnPropertyChanged(Frame.IsMonitored, nameof(Frame.IsMonitored.Value), OnMonitoredChanged);
            OnMonitoredChanged();
        }

        void OnMonitoredChanged()
        {
            if (View == null)
                return;

            // A monitored cell always gets both dividers and the top padding, whatever its
            // position.
            if (Frame.IsMonitored.Value)
            {
                View.TopDivider.Visibility = ViewStates.Visible;
                View.BottomDivider.Visibility = ViewStates.Visible;
                // The padding is given in dp and converted to pixels by the screen density. For
                // example, a density of 2.0 gives 16 px. Left, right and bottom padding are kept
                // as they are.
                View.SetPadding(View.PaddingLeft, (int)(8 * View.Context.Resources.DisplayMetrics.Density), View.PaddingRight, View.PaddingBottom);
            }
            else
            {
                // For an unmonitored cell the top divider is shown in every case, and only
                // Singular and Last cells also show the bottom divider. Only Singular and First
                // cells get top padding, while Middle and Last cells get zero. Any other
                // ItemPosition value leaves the cell unchanged.
                if (View.ItemPosition == ItemPositionEnum.Singular)
                {
                    View.TopDivider.Visibility = ViewStates.Visible;
                    View.BottomDivider.Visibility = ViewStates.Visible;
                    View.SetPadding(View.PaddingLeft, (int)(8 * View.Context.Resources.DisplayMetrics.Density), View.PaddingRight, View.PaddingBottom);
                }
                else if (View.ItemPosition == ItemPositionEnum.First)
                {
                    View.TopDivider.Visibility = ViewStates.Visible;
                    View.BottomDivider.Visibility = ViewStates.Gone;
                    View.SetPadding(View.PaddingLeft, (int)(8 * View.Context.Resources.DisplayMetrics.Density), View.PaddingRight, View.PaddingBottom);
                }
                else if (View.ItemPosition == ItemPositionEnum.Middle)
                {
                    View.TopDivider.Visibility = ViewStates.Visible;
                    View.BottomDivider.Visibility = ViewStates.Gone;
                    View.SetPadding(View.PaddingLeft, 0, View.PaddingRight, View.PaddingBottom);
                }
                else if (View.ItemPosition == ItemPositionEnum.Last)
                {
                    View.TopDivider.Visibility = ViewStates.Visible;
                    View.BottomDivider.Visibility = ViewStates.Visible;
                    View.SetPadding(View.PaddingLeft, 0, View.PaddingRight, View.PaddingBottom);
                }
            }
            }
        }
}
