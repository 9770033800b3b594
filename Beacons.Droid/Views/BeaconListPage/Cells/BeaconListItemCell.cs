/*
 * Renders one beacon row: it inflates the row layout, keeps its four text views, and binds each of
 * them to a frame of the item. UpdateState dims the row when the beacon is inactive.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using Beacons.Core.ViewModels.BeaconListPage;
using EnCore.Presentation;
using Beacons.Droid.Views.BeaconListPage.Cells.Controllers;

namespace Beacons.Droid.Views.BeaconListPage.Cells
{
    public class BeaconListItemCell : BindableCell<BeaconItemVM>
    {
        private TextView _beaconName;
        private TextView _lastSignal;
        private TextView _battery;
        private TextView _beaconId;

        public BeaconListItemCell(Context context) : base(context) { }

        /// <summary>
        /// The fields are only set here, so Bind and UpdateState depend on this having run first.
        /// </summary>
        public override View CreateContentView()
        {
            var view = View.Inflate(Context, Resource.Layout.BeaconListItemCell, null);
            _beaconName = view.FindViewById<TextView>(Resource.Id.beaconName);
            _lastSignal = view.FindViewById<TextView>(Resource.Id.lastSignal);
            _battery = view.FindViewById<TextView>(Resource.Id.battery);
            _beaconId = view.FindViewById<TextView>(Resource.Id.beaconId);
            return view;
        }

        /// <summary>
        /// Item position is not used; each text view simply follows its frame.
        /// </summary>
        public override void Bind(BeaconItemVM viewModel, ItemPositionEnum itemPosition)
        {
            _beaconName.BindFrame(viewModel.BeaconTitle);
            _lastSignal.BindFrame(viewModel.LastSignal);
            _battery.BindFrame(viewModel.Battery);
            _beaconId.BindFrame(viewModel.Id);
        }

        /// <summary>
        /// When the beacon is inactive, only the name and id drop to half opacity, while battery
        /// and last signal keep full opacity. BeaconActiveController calls this.
        /// </summary>
        internal void UpdateState(bool isActive)
        {
            if (isActive)
            {
                _beaconName.Alpha = 1;
                _beaconId.Alpha = 1;
            }
            else
            {
                _beaconName.Alpha = 0.5f;
                _beaconId.Alpha = 0.5f;
            }
        }
    }
}
