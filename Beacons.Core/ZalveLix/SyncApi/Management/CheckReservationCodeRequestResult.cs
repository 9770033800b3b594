/*
 * Returns, for a checked reservation code, the time slot's start and end, a position id and a
 * position count.
 */
using System;

namespace ZalveLix.SyncApi.Management
{
    public class CheckReservationCodeRequestResult
    {
        public DateTime TimeSlotStart { get; set; }
        public DateTime TimeSlotEnd { get; set; }
        public int PositionCount { get; set; }
        public long PositionId { get; set; }
    }
}
