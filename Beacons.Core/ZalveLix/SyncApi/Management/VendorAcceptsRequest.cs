/*
 * Names a store, line and checkpoint, with an int delay, for an acceptance.
 */
namespace ZalveLix.SyncApi.Management
{
    public class VendorAcceptsRequest
    {
        public long StoreId { get; set; }
        public long LineId { get; set; }
        public long CheckpointId { get; set; }
        public int Delay { get; set; }
    }
}
