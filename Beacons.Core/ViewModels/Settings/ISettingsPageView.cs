/*
 * Lets the settings view model have the view change any of five alert sounds, or reset them to
 * default.
 */
namespace Beacons.Core.ViewModels.Settings
{
    public interface ISettingsPageView
    {
        void ChangeMonitoringAlertSound();

        void ChangeOnTimeAlertSound();

        void ChangeLateAlertSound();

        void ChangeInAdvanceAlertSound();

        void ChangeErrorSound();

        void ResetToDefault();
    }
}
