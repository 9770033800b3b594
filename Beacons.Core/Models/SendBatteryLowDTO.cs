/*
 * Reports a monitor install's battery level; the install id is a string here.
 */
namespace Beacons.Core.Models
{
    public class SendBatteryLowDTO
    {
        public string MonitorInstallId { get; set; }
        public int BatteryLevel { get; set; }
    }
}
