/*
 * Wires the checkpoint page's settings command to open the checkpoint monitoring settings page.
 */
using Beacons.Core.ViewModels.CheckpointMonitoringSettings;
using EnCore.Presentation;

namespace Beacons.Core.ViewModels.SimpleMultiVisitorsCheckpointPage.Controllers
{
    public class SettingsController : BindingController<ISimpleMultiVisitorsCheckpointPageView, SimpleMultiVisitorsCheckpointPageVM>
    {
        protected override void Bind()
        {
            Frame.ShowSettings.Execute = OnShowSettings; 
        }

        private void OnShowSettings()
        {
            // Frame.Checkpoint is read at tap time, so the latest checkpoint data is passed;
            // nothing opens when no view is attached.
            View?.ShowSettings(new CheckpointMonitoringSettingsPageVM(Frame.Checkpoint));
        }
    }
}
