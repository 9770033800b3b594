/*
 * Loads the Roboto typefaces from the app assets on first access and caches each one in a static
 * field, so later calls reuse it. The file names must match the files in the Assets folder.
 */
using Android.App;
using Android.Graphics;

namespace Beacons.Droid
{
    public static class Font
    {
        private static Typeface _robotoRegular;
        private static Typeface _robotoMedium;
        private static Typeface _robotoBold;

        public static Typeface RobotoRegular => _robotoRegular ??
            (_robotoRegular = Typeface.CreateFromAsset(Application.Context.Assets, "Roboto-Regular.ttf"));

        public static Typeface RobotoMedium => _robotoMedium ??
            (_robotoMedium = Typeface.CreateFromAsset(Application.Context.Assets, "Roboto-Medium.ttf"));

        public static Typeface RobotoBold => _robotoBold ??
            (_robotoBold = Typeface.CreateFromAsset(Application.Context.Assets, "Roboto-Bold.ttf"));
    }
}
