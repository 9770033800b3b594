/*
 * Holds beacon settings for a monitor: supported beacon UUIDs, two out-of-range timelapses and a
 * near-range distance limit.
 */
namespace Beacons.Core.Models
{
    public class MonitorSettingsDTO
    {
        private string MixedLinesUuid;
        public string[] SupportedBeaconUuids;
        public int OutOfBeaconRangeTimelapse;
        public int OutOfBeaconNearRangeTimelapse;
        public int OutOfBeaconNearRangeDistanceLimitInDbm;
    }
}
