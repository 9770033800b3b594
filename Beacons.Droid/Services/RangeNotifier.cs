/*
 * Turns the AltBeacon ranging callback into a .NET event. The notifier derives from
 * Java.Lang.Object so it can be handed to the Java library as an IRangeNotifier, and each
 * callback's beacons and region are wrapped in RangeEventArgs.
 */
namespace Beacons.Droid.Services
{
    using global::System;
    using Org.Altbeacon.Beacon;
    using global::System.Collections.Generic;
    using Android.Runtime;

    public class RangeEventArgs : EventArgs
    {
        public Region Region { get; set; }

        public ICollection<Org.Altbeacon.Beacon.Beacon> Beacons { get; set; }
    }

    public class RangeNotifier : Java.Lang.Object, IRangeNotifier
    {
        public event EventHandler<RangeEventArgs> DidRangeBeaconsInRegionComplete;

        public void DidRangeBeaconsInRegion(ICollection<Org.Altbeacon.Beacon.Beacon> beacons, Region region)
        {
            OnDidRangeBeaconsInRegion(beacons, region);
        }

        void OnDidRangeBeaconsInRegion(ICollection<Org.Altbeacon.Beacon.Beacon> beacons, Region region)
        {
            // With no subscribers, the ranging result is dropped.
            if (DidRangeBeaconsInRegionComplete != null)
                DidRangeBeaconsInRegionComplete(this, new RangeEventArgs { Beacons = beacons, Region = region });
        }
    }
}
