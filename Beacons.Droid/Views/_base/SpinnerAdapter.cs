using Android.App;
using Android.Views;
using Android.Widget;

namespace Beacons.Droid.Views._base
{
    /// <summary>
    /// The items of a spinner, and after them an empty line that the binders select to show no choice
    /// </summary>
    public class SpinnerAdapter : BaseAdapter
    {
        private readonly string[] _items;
        private readonly Activity _activity;

        public SpinnerAdapter(string[] items, Activity activity)
        {
            _items = items;
            _activity = activity;
        }

        /// <summary>
        /// One extra position for the empty line, e.g. 3 items give positions 0 to 3, with 3 blank.
        /// </summary>
        public override int Count => _items.Length + 1;

        public override Java.Lang.Object GetItem(int position) => null;

        public override long GetItemId(int position) => position;

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // A recycled view is reused only when it is a TextView.
            var view = convertView as TextView ?? new TextView(_activity);
            view.Text = position < _items.Length ? _items[position] : string.Empty;
            return view;
        }
    }
}
