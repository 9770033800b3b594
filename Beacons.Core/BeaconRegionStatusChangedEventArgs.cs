/*
 * Event data for a region status change: the region concerned, and IsEntering, which is true for
 * an entry and false otherwise.
 */
using System;

namespace Beacons.Core
{
    public class BeaconRegionStatusChangedEventArgs : EventArgs
    {
        public BeaconRegionStatusChangedEventArgs(BeaconRegion region, bool entering)
        {
            Region = region;
            IsEntering = entering;
        }

        public bool IsEntering { get; private set; }
        public BeaconRegion Region { get; private set; }
    }
}
