/*
 * Grid cell for one visitor item. CreateContentView inflates the cell layout and caches the name,
 * person count and timeslot text views. Bind then attaches the item's frames to those cached
 * views.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using Beacons.Core.ViewModels.MultiVisitorsCheckpoint;
using EnCore.Presentation;

namespace Beacons.Droid.Views.MultiVisitorsCheckpointPage
{
    public class VisitorCell : BindableCell<VisitorItemVM>
    {
        /// <summary>
        /// The private setters mean only this cell assigns these views; VisitorCellController reads
        /// PersonsCount and ReservedTimeslot to recolor them.
        /// </summary>
        public TextView Name { get; private set; }

        public TextView PersonsCount { get; private set; }

        public TextView ReservedTimeslot { get; private set; }

        public VisitorCell(Context context) : base(context)
        {

        }

        /// <summary>
        /// Depends on CreateContentView having run, because the three properties are null before it
        /// does. The itemPosition argument is not used.
        /// </summary>
        public override void Bind(VisitorItemVM viewModel, ItemPositionEnum itemPosition)
        {
            Name.BindFrame(viewModel.Name);
            PersonsCount.BindFrame(viewModel.PerconsCount);
            ReservedTimeslot.BindFrame(viewModel.ReservedTimeSlot);
        }

        public override View CreateContentView()
        {
            var view = View.Inflate(Context, Resource.Layout.view_visitor_grid_cell, null);
            Name = view.FindViewById<TextView>(Resource.Id.text_name);
            PersonsCount = view.FindViewById<TextView>(Resource.Id.text_percon_count);
            ReservedTimeslot = view.FindViewById<TextView>(Resource.Id.text_reserved_timeslot);
            // Typefaces are applied as soon as the views are found, before any Bind call.
            SetupTypefaces();
            return view;
        }

        private void SetupTypefaces()
        {
            Name.ApplyTypeface(Font.RobotoRegular);
            PersonsCount.ApplyTypeface(Font.RobotoRegular);
            ReservedTimeslot.ApplyTypeface(Font.RobotoRegular);
        }
    }
}
