/*
 * Addresses a position on a line under a monitoring id; the checkpoint id is optional.
 */
namespace ZalveLix.SyncApi.Management
{
    public class ForceCallServiceRequest
    {
        public string MonitoringId { get; set; }
        public long LineId { get; set; }
        public long PositionId { get; set; }
        public long? CheckpointId { get; set; }
    }
}
