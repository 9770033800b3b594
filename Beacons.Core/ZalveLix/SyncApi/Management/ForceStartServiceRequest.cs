/*
 * Addresses a position by install id, monitoring id, line and position; unlike
 * ForceCallServiceRequest, its checkpoint id is not nullable.
 */
using System;

namespace ZalveLix.SyncApi.Management
{
    public class ForceStartServiceRequest
    {
        public Guid InstallId { get; set; }
        public String MonitoringId { get; set; }
        public long LineId { get; set; }
        public long PositionId { get; set; }
        public long CheckpointId { get; set; }
    }
}
