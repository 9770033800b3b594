/*
 * Vibrates the device when the customer list becomes empty while monitoring is checked.
 */
using EnCore.Presentation;

namespace Beacons.Core.ViewModels.CheckpointMonitoringPage.Controllers
{
    public class NotificationController : BindingController<ICheckpointMonitoringPageView, CheckpointMonitoringPageVM>
    {
        protected override void Bind()
        {
            SubscribeOnDataSourceChanged(Frame.Items, Update);
        }

        /// <summary>
        /// Starts at -1 so the first update cannot vibrate; it is refreshed only while monitoring
        /// is checked, so counts from changes made while unchecked are not recorded.
        /// </summary>
        int _lastCount = -1;
        private void Update()
        {
            if (!Frame.MonitoringCheckBox.Checked.HasValue)
                return;

            if (!Frame.MonitoringCheckBox.Checked.Value)
                return;

            if (Frame.Items.DataSource.Count == 0 && _lastCount > 0)
                View.Vibrate();

            _lastCount = Frame.Items.DataSource.Count;
        }
    }
}
