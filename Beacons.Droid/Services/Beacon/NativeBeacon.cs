/*
 * Wraps one AltBeacon reading as an IBeacon snapshot, copying the identifiers, signal strength and
 * distance along with the time it was created. Identity depends only on Uuid, Major and Minor.
 * Readings of the same beacon taken at different times therefore compare equal and hash alike,
 * which lets hash sets swap an old reading for a newer one.
 */
using Beacons.Core;
using System;

namespace Beacons.Droid.Services.Beacon
{
    public class NativeBeacon : IBeacon
    {
        private readonly Org.Altbeacon.Beacon.Beacon _beacon;

        public DateTime LastRangedTime { get; }
        public string Uuid { get; }
        public ushort Major { get; }
        public ushort Minor { get; }
        private readonly int? po;
        public int? Battery { get { return po; } }
        public int Power { get; }
        public double Distance { get; }

        public NativeBeacon(Org.Altbeacon.Beacon.Beacon beacon)
        {
            _beacon = beacon;
            Uuid = _beacon.Id1.ToString();
            // TryParse leaves 0 when an identifier is not a valid ushort, such as text above
            // 65535.
            ushort.TryParse(_beacon.Id2.ToString(), out ushort major);
            ushort.TryParse(_beacon.Id3.ToString(), out ushort min);
            Major = major;
            Minor = min;
            Power = beacon.Rssi;
            Distance = beacon.Distance;
            LastRangedTime = DateTime.Now;
            try
            {
                 // The first data field is taken as the battery value. A value of 0 becomes null,
                 // and a missing field or a value outside 0 to 255 throws and also ends up null.
                 byte btry = Convert.ToByte(beacon.DataFields[0]);
                if (btry == 0)
                {
                    po = null;
                }
                else
                {
                    po = btry;
                }

            }
            catch
            {
                po = null;
            }
        }

        public override bool Equals(object obj)
        {
            // Any IBeacon can compare equal, not only a NativeBeacon, and Uuid is compared as an
            // ordinal string.
            var other = obj as IBeacon;
            if (other == null)
                return false;
            else
                return
                    Minor == other.Minor &&
                    Major == other.Major &&
                    Uuid == other.Uuid;
        }

        public override int GetHashCode()
        {
            // Shift binds tighter than XOR, so the hash is Uuid's hash XOR (Major << 16) XOR
            // Minor. For example, Major 1 and Minor 2 contribute 0x10002.
            return Uuid.GetHashCode() ^ Major << 0x10 ^ Minor;
        }
    }
}
