/*
 * Supplies a device identifier from the Android secure settings and, after requesting phone-state
 * permission, obtains the telephony system service.
 */
namespace Beacons.Droid.Services
{
    using Android.App;
    using Android.Content;
    using Android.Provider;
    using Android.Telephony;
    using Beacons.Core.Servicies;
    using Beacons.Droid.Extension;
    using global::System;

    public class DeviceService : IDeviceService
    {
        TelephonyManager telephonyManager;

        public string DeviceId
        {
            get
            {
                // The value is read again on every access. When the setting is null, a new random
                // GUID is returned each time, so two reads then differ.
                string deviceId = Settings.Secure.GetString(
                                      Application.Context.ContentResolver
                                      , Settings.Secure.AndroidId);
                deviceId = deviceId ?? Guid.NewGuid().ToString();
                return deviceId;
            }
        }

        public void Initialize()
        {
            try
            {
                // The continuation runs whether the permission request succeeded or faulted, and
                // it runs on the caller's synchronization context. The empty catch only covers
                // errors raised while this chain is being started.
                PermissionManager.TryGetPermissionAsync(new[] { Android.Manifest.Permission.ReadPhoneState }, BeaconMonitoringApplication.TopmostActivity)
                    .ContinueWith(task =>
                    {
                        telephonyManager = Application.Context.GetSystemService(Context.TelephonyService) as TelephonyManager;
                    },
                    global::System.Threading.Tasks.TaskScheduler.FromCurrentSynchronizationContext());
            }
            catch (Exception)
            {
            }
        }
    }
}
