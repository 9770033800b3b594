/*
 * Identifies the position to remove, using the same three fields as PostponePositionRequestDTO.
 */
namespace Beacons.Core.Models
{
    public class RemovePositionRequestDTO
    {
        public string MonitoringId { get; set; }
        public long CheckpointId { get; set; }
        public long PositionId { get; set; }
    }
}
