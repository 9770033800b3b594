/*
 * Sets a new persons quantity for one position, addressed by monitoring id, checkpoint id and
 * position id.
 */
namespace ZalveLix.SyncApi.Management
{
    public class ChangePositionPersonsQuantityRequest
    {
        public string MonitoringId { get; set; }
        public long CheckpointId { get; set; }
        public long PositionId { get; set; }
        public int PersonsQuantity { get; set; }
    }
}
