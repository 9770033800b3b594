/*
 * The contract for beacon scanning. Initialize takes the server's service settings. Bluetooth
 * state and the ranged beacons can be observed through PropertyChanged. A scanner subscription is
 * handed a TaskCompletionSource of bytes.
 */
using Beacons.Core.Models;
using System.ComponentModel;
using System.Threading.Tasks;

namespace Beacons.Core
{
    public interface IBeaconsService : INotifyPropertyChanged
    {
        bool IsInitialized { get; }
        bool BluetoothOn { get; }
        bool BluetoothEnabled { get; }
        bool BluetoothAuthorized { get; }
        IBeacon[] RangedBeacons { get; }

        Task Initialize(ServiceSettingsDTO settings);
        void StartMonitoring();
        bool CanFindTheBluetoothScanner();
        void SubscribeToBluetoothScanner(TaskCompletionSource<byte[]> resultTcs);
        void UnSubscribeToBluetoothScanner();
    }
}
