/*
 * Identifies a beacon by major and minor values, either of which may be null.
 */
namespace Beacons.Core.Models
{
    public class ShortBeaconDTO
    {
        public int? Major { get; set; }
        public int? Minor { get; set; }
    }
}
