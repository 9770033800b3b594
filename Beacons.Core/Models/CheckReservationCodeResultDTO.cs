/*
 * Carries the result of checking a reservation code: the time slot bounds, passed through
 * UnixTimestampJsonConverter, plus a position count and position id.
 */
using Beacons.Core.Common;
using Newtonsoft.Json;
using System;

namespace Beacons.Core.Models
{
    public class CheckReservationCodeResultDTO
    {
        [JsonConverter(typeof(UnixTimestampJsonConverter))]
        public DateTime TimeSlotStart { get; set; }

        [JsonConverter(typeof(UnixTimestampJsonConverter))]
        public DateTime TimeSlotEnd { get; set; }
        public int PositionCount { get; set; }
        public long PositionId { get; set; }
    }
}
