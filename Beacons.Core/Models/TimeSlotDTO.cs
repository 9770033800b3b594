/*
 * Describes one time slot by a numeric id and its interval bounds, both passed through
 * UnixTimestampJsonConverter.
 */
using Beacons.Core.Common;
using Newtonsoft.Json;
using System;

namespace Beacons.Core.Models
{
    public class TimeSlotDTO
    {
        public long Id { get; set; }
        [JsonConverter(typeof(UnixTimestampJsonConverter))]
        public DateTime IntervalStartTime { get; set; }
        [JsonConverter(typeof(UnixTimestampJsonConverter))]
        public DateTime IntervalStopTime { get; set; }
    }
}
