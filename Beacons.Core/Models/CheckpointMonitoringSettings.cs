/*
 * Holds monitoring options for one checkpoint; LineMonitoringSettings keeps these in a dictionary
 * keyed by checkpoint id.
 */
namespace Beacons.Core.Models
{
    public class CheckpointMonitoringSettings
    {
        public long CheckpointId { get; set; }
        public long LineId { get; set; }
        public bool ReadQrWithCamera { get; set; }
        public int DisplayDelayForValidPosition { get; set; }
        public bool VibrateWhenNextGroup { get; set; }
        public bool PlaySoundOnEachScan { get; set; }
    }
}
