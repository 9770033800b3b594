/*
 * Describes a checkpoint: optional line id, name, description, beacon ids, active flag, pause
 * start, host name, a capacity plan and an overbooking count.
 */
using System;

namespace ZalveLix.SyncApi
{
    public class SyncCheckpoint
    {
        public long Id {get;set;}
        public long? LineId {get;set;}
        public string Name {get;set;}
        public string Description {get;set;}
        /// <summary>
        /// Beacons holds long ids, not SyncBeacon objects.
        /// </summary>
        public long[] Beacons { get; set; }
        public bool Active {get;set;}
        public DateTime? PauseStartTime { get; set; }
        public string HostName { get; set;}
        public SyncCapacity[] CapacityPlan { get; set; }
        public int Overbooking { get; set; }

        
    }
}
