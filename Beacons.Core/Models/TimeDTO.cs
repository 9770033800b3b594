/*
 * Holds a time of day as hour and minute strings rather than numbers.
 */
namespace Beacons.Core.Models
{
    public class TimeDTO
    {
        public string Minutes { get; set; }

        public string Hours { get; set; }
    }
}
