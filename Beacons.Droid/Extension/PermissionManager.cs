/*
 * Checks and requests Android runtime permissions and the overlay permission, and treats versions
 * before API 23 as granted. A single static TaskCompletionSource, replaced on each
 * TryGetPermissionAsync call, carries the answer. It resolves true at once when nothing is
 * missing. OnRequestPermissionsResult can also complete it from a permission-result callback that
 * carries RequestPermissionId.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using AndroidX.Core.App;
using AndroidX.Core.Content;
using System.Linq;
using System.Threading.Tasks;

namespace Beacons.Droid.Extension
{
    public static class PermissionManager
    {
        /// <summary>
        /// Passed to RequestPermissions and matched in OnRequestPermissionsResult so that results
        /// of other requests are ignored.
        /// </summary>
        public const int RequestPermissionId = 123;

        /// <summary>
        /// Shared by all callers. A new TryGetPermissionAsync call replaces it, so only the latest
        /// request can be completed.
        /// </summary>
        private static TaskCompletionSource<bool> _tcs;

        public static async Task<bool> TryGetPermissionAsync(string[] permissions, Activity activity)
        {
            if ((int)Build.VERSION.SdkInt < (int)BuildVersionCodes.M)
            {
                return true;
            }

            _tcs = new TaskCompletionSource<bool>();
            return await GetPermissionAsync(permissions, activity);
        }

        private static Task<bool> GetPermissionAsync(string[] permissions, Activity activity)
        {
            // Only permissions not yet granted are requested. For example, if one of two is
            // already granted, only the other one is requested.
            var deniedPermissions = permissions.Where(permission =>
                PermissionChecker.CheckSelfPermission(activity, permission) != (int)Permission.Granted).ToArray();

            if (deniedPermissions.Length == 0)
            {
                _tcs?.TrySetResult(true);
            }
            else
            {
                ActivityCompat.RequestPermissions(activity, deniedPermissions, RequestPermissionId);
                _tcs?.TrySetResult(false);
            }

            return _tcs.Task;
        }

        public static void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            // Results with another request code, or with an empty grant array, leave the task
            // untouched.
            if (requestCode != RequestPermissionId || grantResults.Length == 0)
            {
                return;
            }

            // The result is true only if every entry equals Granted.
            _tcs?.TrySetResult(grantResults.Select(result => (int)result).All(result => result == (int)Permission.Granted));
        }

        /// <summary>
        /// Settings.CanDrawOverlays exists only from API 23 on, so older versions report true
        /// without calling it.
        /// </summary>
        public static bool SafetyCheckCanDrawOverlays(Context context)
        {
            if ((int)Build.VERSION.SdkInt < (int)BuildVersionCodes.M)
            {
                return true;
            }

            return Settings.CanDrawOverlays(context);
        }
    }
}
