/*
 * Registers a position at a checkpoint; the checkpoint and line ids are optional, and a flag asks
 * to register the position even when it was not called.
 */
namespace ZalveLix.SyncApi.Management
{
    public class RegisterPositionAtCheckpointRequest
    {
        public string MonitoringId { get; set; }
        public long? CheckpointId { get; set; }
        public long? LineId { get; set; }
        public string Code { get; set; }
        public long PositionId { get; set; }
        public bool ForceRegisterIfNotCalled { get; set; }
    }
}
