/*
 * Pairs a beacon's Major and Minor numbers, each a 16-bit unsigned value.
 */
namespace ZalveLix.SyncApi.Management
{
    public class BeaconInfo
    {
        public ushort Major { get; set; }
        public ushort Minor { get; set; }
    }
}
