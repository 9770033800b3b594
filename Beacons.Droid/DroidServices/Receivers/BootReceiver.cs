using Android.App;
using Android.Content;
using Beacons.Core;

namespace Beacons.Droid.DroidServices.Receivers
{
    /// <summary>
    /// Starts the monitoring service again once the device has booted: the boot broadcast reaches receivers only
    /// </summary>
    [BroadcastReceiver]
    [IntentFilter(new[] { "android.intent.action.BOOT_COMPLETED" }, Priority = 1000)]
    public class BootReceiver : BroadcastReceiver
    {
        public override void OnReceive(Context context, Intent intent)
        {
            // the shop or line watched before, as the monitoring pages hand it on; the service reads the checkpoint itself
            var service = new Intent(context, typeof(CheckpointBeaconDroidService));
            service.PutExtra("shop", AppSettings.ChoosedSubscribedShop);
            service.PutExtra("line", AppSettings.ChoosedSubscribedLine);
            context.StartService(service);
        }
    }
}
