/*
 * Groups the monitoring settings of one line's checkpoints in a dictionary keyed by checkpoint id.
 */
using System.Collections.Generic;

namespace Beacons.Core.Models
{
    public class LineMonitoringSettings
    {
        public string LineId { get; set; }
        /// <summary>
        /// Starts empty, so entries can be added without a null check.
        /// </summary>
        public Dictionary<long, CheckpointMonitoringSettings> Checkpoints { get; set; } = new Dictionary<long, CheckpointMonitoringSettings>();
    }
}
