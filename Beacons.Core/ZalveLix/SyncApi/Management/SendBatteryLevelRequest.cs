/*
 * Reports an int battery level for a monitor install id given as a string.
 */
namespace ZalveLix.SyncApi.Management
{
    public class SendBatteryLevelRequest
    {
        public string MonitorInstallId { get; set; }
        public int BatteryLevel { get; set; }
    }
}
