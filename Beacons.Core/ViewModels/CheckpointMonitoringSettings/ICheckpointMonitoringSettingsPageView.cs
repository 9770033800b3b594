/*
 * An interface for the checkpoint monitoring settings page view that declares no members.
 */
namespace Beacons.Core.ViewModels.CheckpointMonitoringSettings
{
    public interface ICheckpointMonitoringSettingsPageView
    {
    }
}
