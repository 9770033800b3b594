/*
 * Addresses a position to finish; InstallId, MonitoringId, LineId and PositionId are public
 * fields, not properties.
 */
using System;

namespace ZalveLix.SyncApi.Management
{
    public class ForceFinishServiceRequest
    {
        public Guid InstallId;
        public String MonitoringId;
        public long LineId;
        public long PositionId;
        public long? CheckpointId { get; set; }
    }
}
