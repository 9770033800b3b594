/*
 * Holds a Major.Minor version that compares by value rather than by reference.
 */
namespace Beacons.Core.Servicies
{
    public class AppVersion
    {
        public int Major { get; set; }
        public int Minor { get; set; }

        public override string ToString()
        {
            return $"{Major}.{Minor}";
        }

        public override bool Equals(object obj)
        {
            if (!(obj is AppVersion x))
            {
                return false;
            }
            return Major == x.Major && Minor == x.Minor;
        }

        public override int GetHashCode()
        {
            // Major shifts into the high 16 bits and Minor is XORed in; 1.2 hashes to 65538.
            return (Major << 16) ^ Minor;
        }
    }
}
