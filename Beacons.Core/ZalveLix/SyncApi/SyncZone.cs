/*
 * A named zone with the ids of its beacons as longs.
 */
namespace ZalveLix.SyncApi
{
    public class SyncZone
    {
        public long Id {get;set;}
        public string Name {get;set;}
        public long[] Beacons { get; set; }
    }
}
