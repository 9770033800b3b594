/*
 * Asks for time slots on a store's line with a required capacity, optionally limited to one
 * service and excluding one position.
 */
namespace ZalveLix.SyncApi.Management
{
    public class TimeSlotsRequest
    {
        public long StoreId { get; set; }
        public long LineId { get; set; }
        public int RequiredCapacity {get;set;}
        public long? ServiceId { get; set; }
        public long? ExcludePosition { get; set; }
    }
}
