/*
 * Binds the minutes list inside one hour-interval page to that interval's MinutesItems, with an
 * adapter that makes a MinutesItemCell for every row whatever its type.
 */
using Android.Widget;
using Beacons.Core.ViewModels.AvailableTime;
using EnCore.Presentation;
using EnCore.Presentation.Bindings;

namespace Beacons.Droid.Views.AvailableTime.Controllers
{
    public class MinutesListViewController : BindingController<LinearLayout, HourIntervalItemVM>
    {
        private ListView _listView;

        protected override void Bind()
        {
            _listView = View.FindViewById<ListView>(Resource.Id.MinutesList);
            _listView.BindFrame(Frame.MinutesItems.WithAdapter(adapter =>
            {
                adapter.CreateCellViewFunc = (type) => new MinutesItemCell(View.Context);
            }));
        }
    }
}
