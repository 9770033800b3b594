/*
 * Draws one row of the minutes list. It binds the row's SelectTime frame to the MinutesText view,
 * hides the divider under the last row and sets the row's font to Roboto Medium.
 */
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Views;
using Beacons.Core.ViewModels.AvailableTime;
using EnCore.Presentation;

namespace Beacons.Droid.Views.AvailableTime
{
    public class MinutesItemCell : BindableCell<MinutesIntervalItemVM>
    {
        public MinutesItemCell(Context context) : base(context) { }

        public override void Bind(MinutesIntervalItemVM viewModel, ItemPositionEnum itemPosition)
        {
            this.BindFrameToChildView(Resource.Id.MinutesText, viewModel.SelectTime);

            // The last row, or a row that is both first and last, has no divider under it. This
            // method only sets the divider to Gone and never sets it back to Visible.
            if (itemPosition == ItemPositionEnum.Last || itemPosition == ItemPositionEnum.LastAndFirst)
            {
                FindViewById<View>(Resource.Id.Divider).Visibility = ViewStates.Gone;
            }

            SetupTypefaces();
        }

        private void SetupTypefaces()
        {
            this.ApplyTypeface(Resource.Id.MinutesText, Font.RobotoMedium, TypefaceStyle.Normal);
        }

        /// <summary>
        /// The row layout is inflated with no parent; BindableCell hosts it.
        /// </summary>
        public override View CreateContentView()
        {
            return View.Inflate(Context, Resource.Layout.cell_available_time_hour_item, null);
        }
    }
}
