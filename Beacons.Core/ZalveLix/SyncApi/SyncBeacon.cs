/*
 * Describes a store beacon and packs its Major and Minor into one long key.
 */
namespace ZalveLix.SyncApi
{
    public class SyncBeacon
    {
        public long Id {get;set;}
        public string Name {get;set;}
        public bool IsActive { get; set; }
        public ushort Major {get;set;}
        public ushort Minor {get;set;}
        public long GetShortBeaconKey()
        {
            // Shifts Major 16 bits left and adds Minor, so Major 1 and Minor 2 give 65538; because
            // Minor fits in 16 bits, distinct pairs never collide.
            return (long)((((long)this.Major) << 16) + this.Minor);
        }
    }
}
