/*
 * Identifies one position at a checkpoint under a monitoring id.
 */
namespace ZalveLix.SyncApi.Management
{
	public class PostponePositionRequest
	{
	    public string MonitoringId { get; set; }
		public long CheckpointId {get;set;}
		public long PositionId {get;set;}
	}
}
