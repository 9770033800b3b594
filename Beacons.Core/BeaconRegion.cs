/*
 * Describes a beacon region by an identifier, a UUID and optional major and minor numbers.
 * Equality and hashing ignore the identifier and compare the UUID without regard to case.
 */
using System;

namespace Beacons.Core
{
    public class BeaconRegion
    {
        public string Uuid { get; }
        public string Identifier { get; }
        public ushort? Major { get; }
        public ushort? Minor { get; }

        public BeaconRegion(string identifier, string uuid, ushort? major = null, ushort? minor = null)
        {
            Identifier = identifier;
            Uuid = uuid;
            Major = major;
            Minor = minor;
        }

        public override string ToString()
        {
            // Missing major or minor values print as -1. For example, a region with only a UUID
            // shows "Major: -1 - Minor: -1".
            return string.Format("[UUID: {0} - Identifier: {1} - Major: {2} - Minor: {3}]",
                Uuid, Identifier, Major ?? -1, Minor ?? -1);
        }

        public override bool Equals(object obj)
        {
            var compare = obj as BeaconRegion;

            if (compare == null) return false;
            if (ReferenceEquals(this, compare)) return true;

            // Identifier is not compared, so regions with different identifiers but the same UUID,
            // major and minor are equal. A null Major matches only another null Major.
            return Uuid.Equals(compare.Uuid, StringComparison.OrdinalIgnoreCase)
                   && Major == compare.Major
                   && Minor == compare.Minor;
        }

        public override int GetHashCode()
        {
            // Hashes the UUID case-insensitively to stay consistent with Equals. An absent major
            // or minor adds nothing to the hash.
            var hash = StringComparer.OrdinalIgnoreCase.GetHashCode(Uuid);

            if (Major.HasValue) hash += Major.Value.GetHashCode();
            if (Minor.HasValue) hash += Minor.Value.GetHashCode();

            return hash;
        }
    }
}
