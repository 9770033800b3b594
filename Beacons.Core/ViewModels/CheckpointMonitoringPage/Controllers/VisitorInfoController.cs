/*
 * Keeps a placeholder row for the new-visitor panel at the top of the Items list whenever the
 * panel is not hidden, and removes it when the panel is hidden. Rows are matched by PositionId
 * long.MinValue, so the CustomerItemVM built from NewVisitor must carry that id for removal and
 * the duplicate check to work.
 */
namespace Beacons.Core.ViewModels.CheckpointMonitoringPage.Controllers
{
    using Beacons.Core.ViewModels._common;
    using Beacons.Core.ViewModels.ChatPage;
    using Models;
    using EnCore;
    using EnCore.Presentation;
    using System.Collections.Generic;
    using System.Linq;

    public class VisitorInfoController : BindingController<ICheckpointMonitoringPageView, CheckpointMonitoringPageVM>
    {
        protected override void Bind()
        {
            SubscribeOnPropertyChanged(Frame.NewVisitor, nameof(Frame.NewVisitor.State), OnNewVisitorStateChanged);
            // Called once at bind so the list matches the panel's current state before any change
            // event arrives.
            OnNewVisitorStateChanged();
        }

        private void OnNewVisitorStateChanged()
        {
            if (Frame.NewVisitor.State == FrameState.Hidden)
            {
                var existsFrame = Frame.Items.DataSource.FirstOrDefault(x => x.PositionId == long.MinValue);
                if (existsFrame != null)
                {
                    Frame.Items.DataSource.Remove(existsFrame);
                }
            }
            else
            {
                var existsFrame = Frame.Items.DataSource.FirstOrDefault(x => x.PositionId == long.MinValue);
                // Inserts only when no placeholder is present, so repeated non-hidden state
                // changes never add a second row. Index 0 puts it first.
                if (existsFrame == null)
                {
                    Frame.Items.DataSource.Insert(0, new CustomerItemVM(Frame.NewVisitor));
                }
            }
        }
    }
}
