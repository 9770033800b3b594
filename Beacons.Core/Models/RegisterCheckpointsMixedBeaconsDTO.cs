/*
 * Registers a list of beacons, given by major and minor, for one checkpoint of a monitoring
 * install.
 */
using System;

namespace Beacons.Core.Models
{
    public class RegisterCheckpointMixedBeaconsDTO
    {
        public string MonitoringId;
        public long CheckpointId;
        public ShortBeaconDTO[] Beacons;
        public Guid InstallId;
    }
}
