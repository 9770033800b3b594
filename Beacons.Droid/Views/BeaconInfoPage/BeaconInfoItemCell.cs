/*
 * Shows one entry of the beacon info list. CreateContentView inflates the row layout and keeps its
 * five text views in fields, and Bind then copies one item's time, date, power, distance and
 * battery frames into them. Bind uses the fields that CreateContentView sets, so it has to run
 * after it.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using Beacons.Core.ViewModels.BeaconInfoPage;
using EnCore.Presentation;

namespace Beacons.Droid.Views.BeaconInfoPage
{
    public class BeaconInfoItemCell : BindableCell<BeaconInfoItemVM>
    {
        private TextView _time;
        private TextView _date;
        private TextView _power;
        private TextView _distance;
        private TextView _battery;

        public BeaconInfoItemCell(Context context) : base(context) { }

        public override View CreateContentView()
        {
            var view = View.Inflate(Context, Resource.Layout.BeaconInfoItemCell, null);
            _time = view.FindViewById<TextView>(Resource.Id.beaconInfoTime);
            _date = view.FindViewById<TextView>(Resource.Id.beaconInfoDate);
            _power = view.FindViewById<TextView>(Resource.Id.beaconInfoPower);
            _distance = view.FindViewById<TextView>(Resource.Id.beaconInfoDistance);
            _battery = view.FindViewById<TextView>(Resource.Id.beaconInfoBattery);
            return view;
        }

        /// <summary>
        /// Each call rebinds all five views, so a reused cell shows only the new item's values;
        /// itemPosition is not used.
        /// </summary>
        public override void Bind(BeaconInfoItemVM viewModel, ItemPositionEnum itemPosition)
        {
            _time.BindFrame(viewModel.Time);
            _date.BindFrame(viewModel.Date);
            _power.BindFrame(viewModel.Power);
            _distance.BindFrame(viewModel.Distance);
            _battery.BindFrame(viewModel.Battery);
        }
    }
}
