/*
 * Identifies the position to postpone by monitoring id, checkpoint and position id.
 */
namespace Beacons.Core.Models
{
    public class PostponePositionRequestDTO
    {
        public string MonitoringId { get; set; }
        public long CheckpointId { get; set; }
        public long PositionId { get; set; }
    }
}
