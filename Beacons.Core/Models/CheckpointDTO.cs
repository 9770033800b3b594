/*
 * Describes a checkpoint's status, capacity, overbooking and time window as exchanged over JSON.
 * Point-in-time values use UnixTimestampJsonConverter, and the three nullable ones may be absent.
 * The daily operating hours go through TimeJsonConverter instead.
 */
using Beacons.Core.Common;
using Newtonsoft.Json;
using System;

namespace Beacons.Core.Models
{
    public class CheckpointDTO
    {
        public long Id { get; set; }
        public string LineId { get; set; }
        public string Name { get; set; }
        public CheckpointStatus Status { get; set; }

        [JsonConverter(typeof(UnixTimestampJsonConverter))]
        public DateTime StatusTime { get; set; }
        public int Capacity { get; set; }
        public int Overbooking { get; set; }

        [JsonConverter(typeof(UnixTimestampJsonConverter))]
        public DateTime? CurrentTimeSlotStartTime { get; set; }

        [JsonConverter(typeof(UnixTimestampJsonConverter))]
        public DateTime? ExpectedCurrentTimeSlotStopTime { get; set; }

        [JsonConverter(typeof(UnixTimestampJsonConverter))]
        public DateTime? LastEndServiceTime { get; set; }

        /// <summary>
        /// Uses a different converter from the timestamps above, so changing it alters how both
        /// operating hours appear on the wire.
        /// </summary>
        [JsonConverter(typeof(TimeJsonConverter))]
        public DateTime OperatingFrom { get; set; }

        [JsonConverter(typeof(TimeJsonConverter))]
        public DateTime OperatingTo { get; set; }
        public string HostName { get; set; }
    }
}
