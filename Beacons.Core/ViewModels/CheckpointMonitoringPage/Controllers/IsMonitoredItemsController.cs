/*
 * Keeps every row's IsMonitored flag equal to the monitoring checkbox, treating an unset checkbox
 * as unchecked, and reapplies it whenever the row list or the checkbox changes.
 */
using EnCore.Presentation;

namespace Beacons.Core.ViewModels.CheckpointMonitoringPage.Controllers
{
    public class IsMonitoredItemsController : BindingController<ICheckpointMonitoringPageView, CheckpointMonitoringPageVM>
    {
        protected override void Bind()
        {
            SubscribeOnDataSourceChanged(Frame.Items, UpdateIsMonitored);
            SubscribeOnPropertyChanged(Frame.MonitoringCheckBox, nameof(Frame.MonitoringCheckBox.Checked), UpdateIsMonitored);
            UpdateIsMonitored();
        }

        private void UpdateIsMonitored()
        {
            Frame.Items.DataSource.Foreach(item =>
            {
                item.IsMonitored.Value = Frame.MonitoringCheckBox.Checked.HasValue && Frame.MonitoringCheckBox.Checked.Value;
            });
        }
    }
}
