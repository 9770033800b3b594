using System.Threading.Tasks;
using Android.Bluetooth;

namespace Beacons.Droid.Services.Beacon
{
    /// <summary>
    /// Gives back the first code that the paired bluetooth scanner sends; the scan is cancelled if the scanner disconnects
    /// </summary>
    public class BluetoothScannerGattCallback : BluetoothGattCallback
    {
        private readonly TaskCompletionSource<byte[]> _resultTcs;

        public BluetoothScannerGattCallback(TaskCompletionSource<byte[]> resultTcs)
        {
            _resultTcs = resultTcs;
        }

        /// <summary>
        /// TrySet calls let whichever outcome comes first win; a disconnect after a value leaves
        /// the result untouched.
        /// </summary>
        public override void OnConnectionStateChange(BluetoothGatt gatt, GattStatus status, ProfileState newState)
        {
            if (newState == ProfileState.Disconnected)
            {
                _resultTcs.TrySetCanceled();
            }
        }

        public override void OnCharacteristicChanged(BluetoothGatt gatt, BluetoothGattCharacteristic characteristic)
        {
            // Only the first changed value is delivered; later notifications are ignored.
            _resultTcs.TrySetResult(characteristic.GetValue());
        }
    }
}
