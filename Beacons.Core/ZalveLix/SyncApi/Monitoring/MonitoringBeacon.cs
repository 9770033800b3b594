/*
 * Reports one beacon's id, its Major/Minor pair, and its last signal date and battery level, both
 * of which may be absent.
 */
using System;

namespace ZalveLix.SyncApi.Monitoring
{
    public class MonitoringBeacon
    {
        public long BeaconId { get; set; }
        public ushort Major {get;set;}
        public ushort Minor { get; set; }
        public DateTime? LastSignalDate { get; set; }
        public int? BattaryLevel { get; set; }
    }
}
