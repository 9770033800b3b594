using System;
using Android.Content;

namespace Beacons.Droid.DroidServices.Receivers
{
    /// <summary>
    /// Codes read by the device's own barcode or RFID scanner, which broadcasts them
    /// ("com.barcode.sendBroadcast" with the extra "BARCODE", "android.rfid.INPUT" with the extra "data")
    /// </summary>
    public class BarcodeReceiver : BroadcastReceiver
    {
        private readonly Action<string> _onScanned;

        public BarcodeReceiver(Action<string> onScanned)
        {
            _onScanned = onScanned;
        }

        public override void OnReceive(Context context, Intent intent)
        {
            // "data" is read only when "BARCODE" is missing; an empty "BARCODE" extra is not
            // replaced by it.
            var code = intent?.GetStringExtra("BARCODE") ?? intent?.GetStringExtra("data");
            // Missing or empty codes are dropped, and the others are passed on trimmed.
            if (!string.IsNullOrEmpty(code))
            {
                _onScanned?.Invoke(code.Trim());
            }
        }
    }
}
