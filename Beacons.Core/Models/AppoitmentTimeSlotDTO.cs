/*
 * Describes one appointment time slot by a string id and its start and stop times. Both times are
 * read and written through UnixTimestampJsonConverter rather than Json.NET's default date
 * handling.
 */
using Beacons.Core.Common;
using Newtonsoft.Json;
using System;

namespace Beacons.Core.Models
{
    public class AppoitmentTimeSlotDTO
    {
        public string Id { get; set; }

        [JsonConverter(typeof(UnixTimestampJsonConverter))]
        public DateTime StartTime { get; set; }

        [JsonConverter(typeof(UnixTimestampJsonConverter))]
        public DateTime StopTime { get; set; }
    }
}
