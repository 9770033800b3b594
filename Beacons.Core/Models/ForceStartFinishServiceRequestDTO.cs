/*
 * Names the monitoring id, line, position, checkpoint and install id for a forced service action;
 * Json.NET serializes these public fields like properties.
 */
using System;

namespace Beacons.Core.Models
{
    public class ForceStartFinishServiceRequestDTO
    {
        public string MonitoringId;
        public long LineId;
        public long PositionId;
        public long CheckpointId;
        public Guid InstallId;
    }
}
