/*
 * A read-only view of one ranged beacon: its identifiers, battery, power, distance and the time it
 * was last ranged.
 */
using System;

namespace Beacons.Core
{
    public interface IBeacon
    {
        string Uuid { get; }
        ushort Major { get; }
        ushort Minor { get; }
        int? Battery { get; }
        int Power { get; }
        double Distance { get; }
        DateTime LastRangedTime { get; }
    }
}
