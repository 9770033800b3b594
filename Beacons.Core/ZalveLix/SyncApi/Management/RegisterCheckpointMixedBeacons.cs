/*
 * Lists the beacons, as Major/Minor pairs, to register for one checkpoint under an install id and
 * a monitoring id.
 */
using System;

namespace ZalveLix.SyncApi.Management
{
    public class RegisterCheckpointMixedBeacons
    {
        public Guid InstallId { get; set; }
        public string MonitoringId { get; set; }
        public long CheckpointId { get; set; }
        public BeaconInfo[] Beacons { get; set; }
    }
}
