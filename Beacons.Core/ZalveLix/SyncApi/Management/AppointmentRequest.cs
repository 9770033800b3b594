/*
 * Selects a store, by monitoring id, and a line for an appointments query.
 */
namespace ZalveLix.SyncApi.Management
{
    public class AppointmentsRequest
    {
        public string StoreMonitoringId { get; set; }
        public long LineId { get; set; }
    }
}
