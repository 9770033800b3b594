/*
 * Holds the beacon-scanning values that the server's settings decide, together with the Bluetooth
 * and beacon state that pages observe. Subclasses do the native scanning and write that state
 * through the protected setters. Initialize copies the settings before it awaits InitializeNative,
 * so the native setup already sees them. The service counts as initialized only once that call
 * returns. The Bluetooth flags and IsInitialized notify only when their value changes, while the
 * beacon arrays notify on every assignment.
 */
using Beacons.Core.Models;
using System;
using System.Threading.Tasks;

namespace Beacons.Core.Servicies.Implementation
{
    /// <summary> The platform-neutral half of the beacons service: settings from the server and the observable state. </summary>
    public abstract class AbstractBeaconsService : BaseNotifyPropertyChanged, IBeaconsService
    {
        private bool _isInitialized, _bluetoothOn, _bluetoothEnabled, _bluetoothAuthorized;
        private IBeacon[] _rangedBeacons, _nearBeacons;

        // the last scan saw no beacon
        protected bool _beaconEmpty;

        /// <summary>
        /// Starts empty, and Initialize keeps it non-null when the settings carry no UUIDs, so
        /// subclasses can iterate it without a null check.
        /// </summary>
        protected string[] SupportedBeaconUUIDs { get; private set; } = new string[0];
        protected string MixedBeacon { get; private set; }
        protected int LeftTimelapseForRangedBeacon { get; private set; }
        protected int LeftTimelapseForNearBeacon { get; private set; }
        protected int DistanceLimitInDbmForNearBeacon { get; private set; }

        // while true, the near beacons are not announced; the ranged ones are announced on every scan, since each scan
        // brings new readings that the beacon info page lists (the beacon list redraws the same beacons)
        protected bool SilentMode { get; set; }

        public bool IsInitialized { get => _isInitialized; private set => Set(ref _isInitialized, value, nameof(IsInitialized)); }
        public bool BluetoothOn { get => _bluetoothOn; protected set => Set(ref _bluetoothOn, value, nameof(BluetoothOn)); }
        public bool BluetoothEnabled { get => _bluetoothEnabled; protected set => Set(ref _bluetoothEnabled, value, nameof(BluetoothEnabled)); }
        public bool BluetoothAuthorized { get => _bluetoothAuthorized; protected set => Set(ref _bluetoothAuthorized, value, nameof(BluetoothAuthorized)); }

        public IBeacon[] RangedBeacons
        {
            get => _rangedBeacons;
            protected set { _rangedBeacons = value; FirePropertyChanged(nameof(RangedBeacons)); }
        }

        public IBeacon[] NearBeacons
        {
            get => _nearBeacons;
            // The field is always updated; SilentMode only holds back the notification, so a
            // reader still gets the latest near beacons.
            protected set { _nearBeacons = value; if (!SilentMode) FirePropertyChanged(nameof(NearBeacons)); }
        }

        public async Task Initialize(ServiceSettingsDTO settings)
        {
            SupportedBeaconUUIDs = settings.SupportedBeaconUuids ?? new string[0];
            MixedBeacon = settings.MixedLinesUuid;
            LeftTimelapseForRangedBeacon = settings.OutOfBeaconRangeTimelapse;
            LeftTimelapseForNearBeacon = settings.OutOfBeaconNearRangeTimelapse;
            DistanceLimitInDbmForNearBeacon = settings.OutOfBeaconNearRangeDistanceLimitInDbm;

            // If native initialization throws, IsInitialized stays false while the settings copied
            // above remain set.
            await InitializeNative();
            IsInitialized = true;
        }

        protected abstract Task InitializeNative();
        protected abstract void RestartBluetooth(Action onBluetoothRestartStarted, Action onBluetoothRestartFinished);

        public abstract void StartMonitoring();
        public abstract void StopMonitoring();
        public abstract void StartMixedMonitoring();
        public abstract void StopMixedMonitoring();
        public abstract void Pause(Action onPause);
        public abstract void Resume(Action onResume);
        public abstract bool CanFindTheBluetoothScanner();
        public abstract void SubscribeToBluetoothScanner(TaskCompletionSource<byte[]> resultTcs);
        public abstract void UnSubscribeToBluetoothScanner();

        /// <summary>
        /// Notifies only on an actual change; for example, setting BluetoothOn to true twice
        /// notifies once.
        /// </summary>
        private void Set(ref bool field, bool value, string propertyName)
        {
            if (field == value)
                return;
            field = value;
            FirePropertyChanged(propertyName);
        }
    }
}
