/*
 * Holds the mixed-lines UUID, supported beacon UUIDs and out-of-range limits as public fields that
 * Json.NET serializes directly.
 */
namespace Beacons.Core.Models
{
    public class ServiceSettingsDTO
    {
        public string MixedLinesUuid;
        public string[] SupportedBeaconUuids;
        public int OutOfBeaconRangeTimelapse;
        public int OutOfBeaconNearRangeTimelapse;
        public int OutOfBeaconNearRangeDistanceLimitInDbm;
    }
}
