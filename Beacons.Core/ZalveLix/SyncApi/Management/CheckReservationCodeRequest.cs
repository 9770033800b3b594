/*
 * Sends a reservation code and its source string for checking at one checkpoint under a monitoring
 * id.
 */
namespace ZalveLix.SyncApi.Management
{
    public class CheckReservationCodeRequest
    {
        public string MonitoringId { get; set; }
        public long CheckpointId { get; set; }
        public string Code { get; set; }
        public string Source { get; set; }
    }
}
