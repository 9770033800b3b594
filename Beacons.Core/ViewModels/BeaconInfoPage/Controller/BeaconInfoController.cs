/*
 * Keeps the beacon info page in step with the beacons service. On bind it assigns its own
 * collection to the list, subscribes to the service's property changes, and runs both handlers
 * once for the current state; unbind removes the subscription. A change to ranged beacons adds a
 * reading at the top only when this beacon's last-ranged time has moved. A Bluetooth change closes
 * any existing block page and opens a new one while Bluetooth is off. Both handlers run on the UI
 * thread.
 */
using EnCore.Presentation;
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace Beacons.Core.ViewModels.BeaconInfoPage.Controller
{
    public class BeaconInfoController : BindingController<IBeaconInfoPageView, BeaconInfoPageVM>
    {
        #region Properties

        private IBeaconsService BeaconsService => Service<IBeaconsService>.GetInstance();

        #endregion

        #region Private variables

        private ObservableCollection<BeaconInfoItemVM> _dataSource;
        /// <summary>
        /// Starts at DateTime's default value, so the first sighting of the beacon is normally
        /// added.
        /// </summary>
        private DateTime _lastRangedTime;

        /// <summary>
        /// Close action returned when the Bluetooth block page was opened; null while no block page
        /// is open.
        /// </summary>
        private Action _closeBlockPage;

        #endregion

        #region Public/protected methods
        protected override void Bind ()
        {
            _dataSource = new ObservableCollection<BeaconInfoItemVM>();
            this.Frame.Items.DataSource = _dataSource;

            // Must be undone in Unbind, otherwise the service keeps calling this controller after
            // the page is gone.
            this.BeaconsService.PropertyChanged += PropertyChanged;

            OnBeaconsChanged();
            BlockPageIfNeeded();
        }

        protected override void Unbind()
        {
            this.BeaconsService.PropertyChanged -= PropertyChanged;
            base.Unbind();
        }
        #endregion

        #region Private methods
        private void PropertyChanged (object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Changes to any other property are ignored.
            if (e.PropertyName == nameof(BeaconsService.RangedBeacons))
                RunOnUIThread(OnBeaconsChanged);
            else if (e.PropertyName == nameof(BeaconsService.BluetoothOn))
                RunOnUIThread(BlockPageIfNeeded);
        }

        private void OnBeaconsChanged()
        {
            if (BeaconsService.RangedBeacons == null)
                return;

            // If the beacon is not in range, the list is hidden and the empty text shown, but
            // readings already collected stay in the collection.
            var beacon = BeaconsService.RangedBeacons.FirstOrDefault(x => x.GetId() == Frame.BeaconStoryId);
            if (beacon == null)
            {
                Frame.Items.Hide();
                Frame.EmptyText.ShowAndEnable();

                return;
            }

            Frame.Items.ShowAndEnable();
            Frame.EmptyText.Hide();

            // beacon hasn't ranged
            // dont add duplicate items
            if (beacon.LastRangedTime == _lastRangedTime)
                return;

            _lastRangedTime = beacon.LastRangedTime;
            // Newest first. Example: readings at 10:00:01 and then 10:00:03 leave 10:00:03 on top.
            _dataSource.Insert(0, new BeaconInfoItemVM(beacon));
        }

        private void BlockPageIfNeeded()
        {
            // close previosly blocked page
            _closeBlockPage?.Invoke();
            _closeBlockPage = null;

            // Closing first and reopening only when Bluetooth is off keeps at most one block page
            // open. Turning Bluetooth on just closes it.
            if (!BeaconsService.BluetoothOn)
            {
                _closeBlockPage = View.ShowBluetoothErrorPage(new BluetoothBlockPage.BluetoothBlockPageVM());
            }
        }
        #endregion
    }
}
