/*
 * Reports a QR code problem with the position, slot bounds, visitor count, reservation code and
 * raw scanned string. Slot times pass through UnixTimestampJsonConverter, and PositionId is a
 * string here.
 */
using Beacons.Core.Common;
using Newtonsoft.Json;
using System;

namespace Beacons.Core.Models
{
    public class ErrorQrCodeRequest
    {
        public string PositionId { get; set; }
        [JsonConverter(typeof(UnixTimestampJsonConverter))]
        public DateTime TimeSlotStartTime { get; set; }
        [JsonConverter(typeof(UnixTimestampJsonConverter))]
        public DateTime TimeSlotEndTime { get; set; }
        public int Visitors { get; set; }
        public string ReservationCode { get; set; }
        public string QrString { get; set; }
    }
}
