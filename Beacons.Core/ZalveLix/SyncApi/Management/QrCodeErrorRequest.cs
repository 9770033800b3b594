/*
 * Reports a QR string along with whatever position, time slot, visitor count and reservation code
 * is known; every value-type field here is nullable.
 */
using System;

namespace ZalveLix.SyncApi.Management
{
    public class QrCodeErrorRequest
    {
        public long? PositionId { get; set; }
        public DateTime? TimeSlotStartTime { get; set; }
        public DateTime? TimeSlotEndTime { get; set; }
        public int? VisitorsCount { get; set; }
        public string ReservationCode { get; set; }
        public string QrString { get; set; }
    }
}
