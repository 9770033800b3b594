/*
 * Implements the shared beacon service on Android using the AltBeacon library. InitializeNative
 * requests fine location, registers a Bluetooth state receiver and binds to the beacon manager. It
 * waits for the service connection before marking itself initialized. The start, stop, pause and
 * resume methods then start or stop AltBeacon regions for the supported UUIDs or for the single
 * mixed UUID. Each ranging callback merges new sightings into the ranged and near sets, drops
 * stale entries and publishes both sets. The Bluetooth availability flags follow the manager's
 * availability check, and a bonded scanner device can be connected over GATT.
 */
using Android.App;
using Android.Bluetooth;
using Android.Content;
using Beacons.Core;
using Beacons.Core.Extentions;
using Beacons.Core.Servicies.Implementation;
using Beacons.Droid.DroidServices;
using Beacons.Droid.Extension;
using EnCore;
using EnCore.Timer;
using Org.Altbeacon.Beacon;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Beacons.Droid.Services.Beacon
{
    public class BeaconsService : AbstractBeaconsService
    {
        //Android контекст
        private Android.App.Application _androidApp;

        //ресивер блютуза
        private BluetoothBroadcastReceiver _bluetoothReceiver;

        //Android библиотека для работы с маяками
        private BeaconManager _beaconManager;

        private BluetoothAdapter _bluetoothAdapter;
        private BluetoothManager _bluetoothManager;

        //обработчик маяка
        private RangeNotifier _rangeNotifier;
        private BeaconConsumer _beaconConsumer;
        /// <summary>
        /// Set only after the service connection and scan setup have finished. StartMixedMonitoring
        /// polls this flag.
        /// </summary>
        private bool _isInitialized;
        /// <summary>
        /// Guards both start methods, so either kind of ranging that is running blocks the other
        /// from starting. Either stop method clears it.
        /// </summary>
        private bool _startedRangeBeacons;
        /// <summary>
        /// Lets Pause and Resume touch the supported-UUID regions only when StartMonitoring started
        /// them.
        /// </summary>
        private bool _isMonitoringStarted;
        /// <summary>
        /// Lets Pause and Resume touch the mixed region only when StartMixedMonitoring started it.
        /// </summary>
        private bool _isMixedStarted;
        /// <summary>
        /// The GATT connection to the bonded scanner, kept so that UnSubscribeToBluetoothScanner
        /// can disconnect and close it.
        /// </summary>
        private BluetoothGatt _bluetoothGatt;

        public BeaconsService(Android.App.Application app)
        {
            _androidApp = app;
        }

        protected async override Task InitializeNative()
        {
            try
            {
                // Requests fine location through the topmost activity before any scanner setup.
                // The returned bool is not used.
                await PermissionManager.TryGetPermissionAsync(new[] { Android.Manifest.Permission.AccessFineLocation }, BeaconMonitoringApplication.TopmostActivity);
                // Completed by the service-connected handler and awaited further down, so
                // initialization finishes only after the beacon service is bound and the scan
                // periods are set.
                var tcs = new TaskCompletionSource<bool>();

                //устанавливаем блютуз ресивер
                _bluetoothReceiver = new BluetoothBroadcastReceiver();
                _androidApp.RegisterReceiver(_bluetoothReceiver, new IntentFilter(BluetoothAdapter.ActionStateChanged));

                //инициализируем андроид библиотеку
                _beaconManager = BeaconManager.GetInstanceForApplication(_androidApp);

                _beaconConsumer = new BeaconConsumer(_androidApp);
                // Declared first and assigned next so the lambda can unsubscribe itself, which
                // makes the setup run only on the first connection.
                Action handler = null;
                handler = () =>
                {
                    _beaconConsumer.BeaconServiceConnected -= handler;

                    // Scans last 3000 ms with no pause between them, in the foreground and in the
                    // background alike, so ranging results arrive about every three seconds.
                    _beaconManager.ForegroundScanPeriod = 3000;
                    _beaconManager.ForegroundBetweenScanPeriod = 0;
                    _beaconManager.BackgroundScanPeriod = 3000;
                    _beaconManager.BackgroundBetweenScanPeriod = 0;

                    // Applies the changed periods to the service that is already bound.
                    _beaconManager.UpdateScanPeriods();

                    tcs.TrySetResult(true);
                };
                _beaconConsumer.BeaconServiceConnected += handler;
                // Binding leads to OnBeaconServiceConnect on the consumer, which runs the handler
                // above.
                _beaconManager.Bind(_beaconConsumer);

                //получаем блютуз менеджер
                _bluetoothManager = (BluetoothManager)_androidApp.GetSystemService(Context.BluetoothService);

                // Sets the Bluetooth flags now, and again on every adapter state broadcast.
                UpdateBluetoothParameters();
                _bluetoothReceiver.OnBluetoothStateChanged += (sender, e) =>
                {
                    UpdateBluetoothParameters();
                };

                //устанавливаем формат парсинга маячка
                var beaconParser = new BeaconParser();
                // The fields this layout declares are where Id1 to Id3 and DataFields[0], read by
                // NativeBeacon, come from.
                beaconParser.SetBeaconLayout("m:2-3=0215,i:4-19,i:20-21,i:22-23,p:24-24,d:25-32");
                _beaconManager.BeaconParsers.Add(beaconParser);

                //устанавливаем хэндлер re-aranged маяков
                _rangeNotifier = new RangeNotifier();
                // DidRangedBeacons runs on each ranging pass of every started region.
                _rangeNotifier.DidRangeBeaconsInRegionComplete += DidRangedBeacons;
                _beaconManager.AddRangeNotifier(_rangeNotifier);

                //ждем тасок маяка
                await tcs.Task;

                // Replaces null with empty arrays so the sets can be enumerated without null
                // checks. Values assigned earlier are kept.
                if (NearBeacons == null)
                    NearBeacons = new IBeacon[0];
                if (RangedBeacons == null)
                    RangedBeacons = new IBeacon[0];


                //получаем адаптер блютуза
                _bluetoothAdapter = _bluetoothManager.Adapter;
                _isInitialized = true;
            }
            catch (Exception e)
            {
                // Any failure is reported and swallowed and leaves _isInitialized false. In that
                // case StartMixedMonitoring keeps rescheduling itself.
                e.ReportIfNeededAndContinue();
            }
            
        }


        public override void StopMonitoring()
        {
            _startedRangeBeacons = false;
            _isMonitoringStarted = false;
            foreach (var monitoringBeaconUUID in SupportedBeaconUUIDs)
            {
                // The region's unique id and its first identifier are both the UUID string, with
                // major and minor left null so that every beacon with that UUID matches. This is
                // the same region the start methods build.
                Region monitoringRegion = new Region(monitoringBeaconUUID, Identifier.Parse(monitoringBeaconUUID), null, null);
                _beaconManager.StopMonitoringBeaconsInRegion(monitoringRegion);
                _beaconManager.StopRangingBeaconsInRegion(monitoringRegion);
            }
        }


        public override void StartMonitoring()
        {
            // Returns early if either normal or mixed ranging is already running.
            if (_startedRangeBeacons)
            {
                return;
            }
            foreach (var monitoringBeaconUUID in SupportedBeaconUUIDs)
            {
                Region monitoringRegion = new Region(monitoringBeaconUUID, Identifier.Parse(monitoringBeaconUUID), null, null);
                _beaconManager.StartMonitoringBeaconsInRegion(monitoringRegion);
                _beaconManager.StartRangingBeaconsInRegion(monitoringRegion);
            }
            _startedRangeBeacons = true;
            _isMonitoringStarted = true;
        }

        public override void StartMixedMonitoring()
        {
            // With a null MixedBeacon nothing is started and nothing is rescheduled.
            if(_startedRangeBeacons || MixedBeacon == null)
            {
                return;
            }
            if (_isInitialized)
            {
                _isMixedStarted = true;
                _startedRangeBeacons = true;
                Region monitoringRegion = new Region(MixedBeacon, Identifier.Parse(MixedBeacon), null, null);
                _beaconManager.StartMonitoringBeaconsInRegion(monitoringRegion);
                _beaconManager.StartRangingBeaconsInRegion(monitoringRegion);
            }
            else
            {
                // Until initialization completes, retries itself every 500 ms.
                EnCore.Timer.Main.SheduleAction(StartMixedMonitoring, 500);
            }
        }

        public override void StopMixedMonitoring()
        {
            _isMixedStarted = false;
            _startedRangeBeacons = false;

            Region monitoringRegion = new Region(MixedBeacon, Identifier.Parse(MixedBeacon), null, null);
            _beaconManager.StopMonitoringBeaconsInRegion(monitoringRegion);
            _beaconManager.StopRangingBeaconsInRegion(monitoringRegion);
        }

        private void DidRangedBeacons(object sender, RangeEventArgs e)
        {
            // _beaconEmpty records whether this pass saw no beacons. An empty pass still runs the
            // aging below, so stale beacons drop out.
            if (e.Beacons.IsNullOrEmpty() || e.Beacons.Count() == 0)
            {
                _beaconEmpty = true;
            }
            else
            {
                _beaconEmpty = false;
            }

            // Copies of the published sets, compared against the new sets to decide SilentMode.
            var currentNearBeacons = new HashSet<IBeacon>(NearBeacons ?? Enumerable.Empty<IBeacon>());
            var currentRangedBeacons = new HashSet<IBeacon>(RangedBeacons ?? Enumerable.Empty<IBeacon>());

            // The working sets start from the previous ones, so beacons missing from this pass
            // stay until they age out.
            var next = new HashSet<IBeacon>(NearBeacons ?? Enumerable.Empty<IBeacon>());
            var nextRanged = new HashSet<IBeacon>(RangedBeacons ?? Enumerable.Empty<IBeacon>());
            foreach (var item in e.Beacons)
            {
                var newBeacon = new NativeBeacon(item);

                // Equality ignores the time, so Remove followed by Add puts in the fresh object
                // with a new LastRangedTime. Add alone would keep the old entry, because
                // HashSet.Add does not replace an existing equal element.
                nextRanged.Remove(newBeacon);
                nextRanged.Add(newBeacon);

                // Only readings stronger than DistanceLimitInDbmForNearBeacon enter the near set.
                // For example, with a limit of -70, an Rssi of -65 qualifies and -80 does not,
                // although both are ranged.
                if (item.Rssi > DistanceLimitInDbmForNearBeacon)
                {
                    next.Remove(newBeacon);
                    next.Add(newBeacon);
                }
            }

            //пройдемся по близким к нам маякам и удалим просроченные
            foreach (var currentNearBeacon in next.OfType<NativeBeacon>().ToList())
            {
                // An entry is dropped once its last sighting is more than
                // LeftTimelapseForNearBeacon seconds old. With 10, a beacon last seen 12 s ago
                // leaves and one seen 8 s ago stays. ToList copies the set so entries can be
                // removed during the loop.
                if ((DateTime.Now - currentNearBeacon.LastRangedTime).TotalSeconds > LeftTimelapseForNearBeacon)
                {
                    next.Remove(currentNearBeacon);
                }
            }

            //пройдемся по видимым от нас маякам и удалим просроченные
            foreach (var currentBeacon in nextRanged.OfType<NativeBeacon>().ToList())
            {
                // The same aging applies to the ranged set, using LeftTimelapseForRangedBeacon.
                if ((DateTime.Now - currentBeacon.LastRangedTime).TotalSeconds > LeftTimelapseForRangedBeacon)
                {
                    nextRanged.Remove(currentBeacon);
                }
            }

            // SilentMode is true when a set is unchanged, meaning it has the same count and no
            // member was removed. For example, {A,B} to {A,B} gives true and {A,B} to {A,C} gives
            // false. It is set before each publish and reset to false after both.
            SilentMode = currentRangedBeacons.Count == nextRanged.Count && !currentRangedBeacons.Except(nextRanged).Any();
            RangedBeacons = nextRanged.ToArray();

            SilentMode = currentNearBeacons.Count == next.Count && !currentNearBeacons.Except(next).Any();
            NearBeacons = next.ToArray();

            SilentMode = false;
        }

        private void UpdateBluetoothParameters()
        {
            try
            {
                // A false result leaves BLE counted as supported but with Bluetooth off. Only
                // BleNotAvailableException clears BluetoothEnabled.
                if (_beaconManager.CheckAvailability())
                {
                    BluetoothEnabled = true;
                    BluetoothOn = true;
                    BluetoothAuthorized = true;
                }
                else
                {
                    BluetoothEnabled = true;
                    BluetoothOn = false;
                    BluetoothAuthorized = true;
                }
            }
            catch(Org.Altbeacon.Beacon.BleNotAvailableException e)
            {
                BluetoothEnabled = false;
                // Without BLE, BluetoothOn still follows the adapter's own state, and is false
                // when there is no adapter.
                BluetoothOn = _bluetoothManager.Adapter != null ? _bluetoothManager.Adapter.IsEnabled : false;
                BluetoothAuthorized = true;
            }
        }

        protected override void RestartBluetooth(Action onBluetoothRestartStarted, Action onBluetoothRestartFinished)
        {
            // With no default adapter, nothing is paused or restarted and neither callback runs.
            var bluetoothAdapter = BluetoothAdapter.DefaultAdapter;
            if (bluetoothAdapter == null)
                return;

            // The steps run in this order: stop the active regions, unregister the state receiver,
            // cancel discovery, register the receiver again, then restart the same regions.
            Pause(onBluetoothRestartStarted);
            _androidApp.UnregisterReceiver(_bluetoothReceiver);
            bluetoothAdapter.CancelDiscovery();
            _androidApp.RegisterReceiver(_bluetoothReceiver, new IntentFilter(BluetoothAdapter.ActionStateChanged));
            Resume(onBluetoothRestartFinished);
        }

        public override void Pause(Action onPause)
        {
            // The callback runs before any region is stopped. The flags stay set so that Resume
            // starts the same regions again.
            onPause();
            if (_isMonitoringStarted)
            {
                foreach (var monitoringBeaconUUID in SupportedBeaconUUIDs)
                {
                    Region monitoringRegion = new Region(monitoringBeaconUUID, Identifier.Parse(monitoringBeaconUUID), null, null);
                    _beaconManager.StopMonitoringBeaconsInRegion(monitoringRegion);
                    _beaconManager.StopRangingBeaconsInRegion(monitoringRegion);
                }
            }

            if (_isMixedStarted)
            {
                Region monitoringRegion = new Region(MixedBeacon, Identifier.Parse(MixedBeacon), null, null);
                _beaconManager.StopMonitoringBeaconsInRegion(monitoringRegion);
                _beaconManager.StopRangingBeaconsInRegion(monitoringRegion);
            }
        }

        public override void Resume(Action onResume)
        {
            // The callback runs before the regions recorded by the start flags are started again.
            onResume();
            if (_isMonitoringStarted)
            {
                foreach (var monitoringBeaconUUID in SupportedBeaconUUIDs)
                {
                    Region monitoringRegion = new Region(monitoringBeaconUUID, Identifier.Parse(monitoringBeaconUUID), null, null);
                    _beaconManager.StartMonitoringBeaconsInRegion(monitoringRegion);
                    _beaconManager.StartRangingBeaconsInRegion(monitoringRegion);
                }
            }

            if (_isMixedStarted)
            {
                Region monitoringRegion = new Region(MixedBeacon, Identifier.Parse(MixedBeacon), null, null);
                _beaconManager.StartMonitoringBeaconsInRegion(monitoringRegion);
                _beaconManager.StartRangingBeaconsInRegion(monitoringRegion);
            }
        }

        public override bool CanFindTheBluetoothScanner()
        {
            // Picks the first bonded device whose name contains "SL" and stores it for
            // SubscribeToBluetoothScanner.
            _bondedScanner = _bluetoothAdapter.BondedDevices.FirstOrDefault(x => x.Name.Contains("SL"));
            return _bondedScanner != null;
        }

        public override void SubscribeToBluetoothScanner(TaskCompletionSource<byte[]> resultTcs)
        {
            if(_bondedScanner != null)
            {
                // The GATT callback receives resultTcs. The connection uses autoConnect false, and
                // nothing happens when no scanner was found.
                var gattCallback = new BluetoothScannerGattCallback(resultTcs);
                _bluetoothGatt = _bondedScanner.ConnectGatt(_androidApp, false, gattCallback);
            }
        }

        public override void UnSubscribeToBluetoothScanner()
        {
            if(_bluetoothGatt != null)
            {
                // Disconnect and then Close release the GATT client. Clearing the field makes a
                // second call do nothing.
                _bluetoothGatt.Disconnect();
                _bluetoothGatt.Close();
                _bluetoothGatt = null;
            }
        }

        /// <summary>
        /// Set by CanFindTheBluetoothScanner and read by SubscribeToBluetoothScanner. It is null
        /// when no bonded device matched.
        /// </summary>
        private BluetoothDevice _bondedScanner;
    }
}
