/*
 * Nullable fields describing a scanned position: its id, time slot bounds and visitor count.
 */
using System;

namespace Beacons.Core.Servicies
{
    public class ScannedPositionData
    {
        public long? PositionId { get; set; }
        public DateTime? TimeSlotStartTime { get; set; }
        public DateTime? TimeSlotEndTime { get; set; }
        public int? VisitorsCount { get; set; }
    }
}
