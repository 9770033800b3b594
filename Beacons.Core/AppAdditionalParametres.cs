/*
 * Holds one mutable static flag, true by default, with no other state.
 */
namespace Beacons.Core
{
    public static class AppAdditionalParametres
    {
        public static bool MixedLinesSupported = true;
    }
}
