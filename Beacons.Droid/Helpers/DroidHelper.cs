using Android.Content.PM;

namespace Beacons.Droid.Helpers
{
    public static class DroidHelper
    {
        /// <summary>
        /// The configuration changes a page handles itself instead of being re-created
        /// </summary>
        public const ConfigChanges AllConfigChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize | ConfigChanges.ScreenLayout | ConfigChanges.Keyboard | ConfigChanges.KeyboardHidden;
    }
}
