/*
 * Carries a checkpoint's schedule and service settings in one request body for Json.NET. Each
 * listed service in EnabledServices reuses the full CheckpointDTO shape.
 */
using Newtonsoft.Json;

namespace Beacons.Core.Models
{
    public class ApplyCheckpointChangesRequest
    {
        public long CheckpointId { get; set; }
        public string HostName { get; set; }

        /// <summary>
        /// The JSON key ends in _unixtime although the value is an hours/minutes TimeDTO; renaming
        /// the property leaves this wire name unchanged.
        /// </summary>
        [JsonProperty("ClosingTime_unixtime")]
        public TimeDTO ClosingTime { get; set; }

        [JsonProperty("StartTime_unixtime")]
        public TimeDTO StartTime { get; set; }

        [JsonProperty("PauseStartHour_unixtime")]
        public TimeDTO PauseStartHour { get; set; }

        [JsonProperty("PauseEndHour_unixtime")]
        public TimeDTO PauseEndHour { get; set; }

        public bool ServiceWithPause { get; set; }

        public bool IsAnyHourOpened { get; set; }

        public bool IsAllServicesEnabled { get; set; }

        public CheckpointDTO[] EnabledServices { get; set; }
    }
}
