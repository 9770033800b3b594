/*
 * Drives the beacon list page by joining three sources: the downloaded list of shop beacons, live
 * ranging updates from the beacons service, and the Bluetooth state. Bind wires item clicks and
 * data loading, subscribes to the service, starts monitoring and checks Bluetooth. When data
 * arrives, rows are built with every beacon marked inactive. Each later RangedBeacons change
 * rebuilds all rows and marks a row active when some ranged beacon has the same id. Service
 * notifications are moved to the UI thread before they touch the page.
 */
using EnCore.System.Extensions;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Beacons.Core.Languages;
using Beacons.Core.ViewModels.BeaconErrorPage;
using Beacons.Core.ViewModels.BeaconInfoPage;
using Beacons.Core.ViewModels.BluetoothBlockPage;
using Models;

namespace Beacons.Core.ViewModels.BeaconListPage.Controllers
{
    public class BeaconListController : EnCore.Presentation.BindingController<IBeaconListPageView, BeaconListPageVM>
    {
        /// <summary>
        /// Last loaded beacon list. It stays null until LoadShopBeacons runs, and OnBeaconsChanged
        /// does nothing while it is null or empty.
        /// </summary>
        private List<BeaconDTO> _shopBeacons;
        /// <summary>
        /// Close callback for the Bluetooth block page that is currently shown; null when no block
        /// page is open.
        /// </summary>
        private Action _closeBlockPage;

        protected override void Bind()
        {
            Frame.Items.ItemClick += BeaconList_ItemClick;
            // Rows are built only after Frame.Data gets a value, which is the list
            // DataPageLoadController downloads.
            SubscribeOnValueChanged(Frame.Data, LoadShopBeacons);

            BeaconsService.PropertyChanged += PropertyChanged;
            StartBeaconMonitoring();
            BlockPageIfNeeded();
        }

        protected override void Unbind()
        {
            // Detaching here stops the service from calling back into this controller after the
            // page is unbound.
            BeaconsService.PropertyChanged -= PropertyChanged;
            base.Unbind();
        }

        private void StartBeaconMonitoring()
        {
            try
            {
                BeaconsService.StartMonitoring();
            }
            catch
            {
                // Passes this method itself as the retry action, so the error page can try to
                // start monitoring again.
                View.ShowBeaconErrorPage(new BeaconErrorPageVM(StartBeaconMonitoring));
            }
        }

        private void PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(BeaconsService.RangedBeacons))
            {
                RunOnUIThread(OnBeaconsChanged);
            }
            else if (e.PropertyName == nameof(BeaconsService.BluetoothOn))
            {
                RunOnUIThread(BlockPageIfNeeded);
            }
        }

        /// <summary>
        /// Builds the first view of the list before any ranging result has arrived, so every row
        /// starts as inactive.
        /// </summary>
        private void LoadShopBeacons()
        {
            _shopBeacons = Frame.Data.Value;
            var beaconsList = new List<BeaconItemVM>();

            foreach (var beacon in _shopBeacons)
            {
                var beaconItem = new BeaconItemVM(beacon);
                beaconItem.IsActive.Exists = false;
                beaconsList.Add(beaconItem);
            }
            var dataSource = new ObservableCollection<BeaconItemVM>(beaconsList);
            RunOnUIThread(() => Frame.Items.DataSource = dataSource);
        }

        /// <summary>
        /// Rebuilds every row rather than updating existing ones: for each shop beacon it looks for
        /// a ranged beacon whose GetId() matches BeaconId. For example, the DTO with Major 5 and
        /// Minor 12 is active only if a ranged beacon reports "512".
        /// </summary>
        private void OnBeaconsChanged()
        {
            ObservableCollection<BeaconItemVM> dataSource;
            if (!_shopBeacons.IsNullOrEmpty())
            {
                var beaconsList = new List<BeaconItemVM>();

                foreach (var beacon in _shopBeacons)
                {
                    var beaconItem = new BeaconItemVM(beacon);
                    var rangedBeacons = BeaconsService.RangedBeacons.FirstOrDefault(x => x.GetId() == beaconItem.BeaconId);
                    beaconItem.IsActive.Exists = rangedBeacons != null;
                    beaconsList.Add(beaconItem);
                }
                dataSource = new ObservableCollection<BeaconItemVM>(beaconsList);
                RunOnUIThread(() => Frame.Items.DataSource = dataSource);
            }
        }

        private void BeaconList_ItemClick(BeaconItemVM itemVm)
        {
            // The info page title is built as "Name, Id: Major/Minor", e.g. "Door, Id: 5/12".
            View.ShowBeaconInfoPage(new BeaconInfoPageVM(itemVm.BeaconId, $"{itemVm.beaconDTO.Name}, Id: {itemVm.beaconDTO.Major}/{itemVm.beaconDTO.Minor}"));
        }

        /// <summary>
        /// Closes any block page that is already open before deciding again, so at most one block
        /// page is tracked. A new one is opened only while Bluetooth is off, and the callback that
        /// closes it is kept for the next check.
        /// </summary>
        private void BlockPageIfNeeded()
        {
            if (_closeBlockPage != null)
            {
                _closeBlockPage();
                _closeBlockPage = null;
            }

            if (!BeaconsService.BluetoothOn)
                _closeBlockPage = View.ShowBluetoothErrorPage(new BluetoothBlockPageVM());
        }

        private IBeaconsService BeaconsService => Service<IBeaconsService>.GetInstance();
    }
}
