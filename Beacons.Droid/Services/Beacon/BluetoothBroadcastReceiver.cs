/*
 * Passes Android Bluetooth adapter state-change broadcasts on to C# subscribers through
 * OnBluetoothStateChanged. The event carries no state details, so handlers have to query the
 * adapter themselves.
 */
using Android.Bluetooth;
using Android.Content;
using System;

namespace Beacons.Droid.Services.Beacon
{
    [BroadcastReceiverAttribute]
    public class BluetoothBroadcastReceiver : BroadcastReceiver
    {
        public event EventHandler<EventArgs> OnBluetoothStateChanged;

        public override void OnReceive(Context context, Intent intent)
        {
            string action = intent.Action;

            if (BluetoothAdapter.ActionStateChanged == action)
            {
                OnBluetoothStateChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
