/*
 * Names a store by monitoring id, a line and a zip code for a time-slot query.
 */
namespace ZalveLix.SyncApi.Management
{
    public class AppointmentTimeSlotsRequest
    {
        public string StoreMonitoringId { get; set; }
        public long LineId { get; set; }
        public string ZipCode { get; set; }

    }
}
