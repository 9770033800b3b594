/*
 * Keeps the checkpoint page's checkpoint data current: on each checkpoint update it finds the
 * entry with the page's checkpoint id, replaces the page's checkpoint data with it and rewrites
 * the start time text.
 */
using System.Linq;
using Beacons.Core.Servicies;

namespace Beacons.Core.ViewModels.SimpleMultiVisitorsCheckpointPage.Controllers
{
    public class CheckpointController : EnCore.Presentation.BindingController<ISimpleMultiVisitorsCheckpointPageView, SimpleMultiVisitorsCheckpointPageVM>
    {
        protected override void Bind()
        {
            Application.CurrentCheckpointsUpdated += OnCheckpointsChanged;
            OnCheckpointsChanged();
        }

        private void OnCheckpointsChanged()
        {
            // A null list is ignored, and if no entry matches, the page's data is left unchanged.
            if (Application.CurrentCheckpoints == null)
                return;

            var checkpoint = Application.CurrentCheckpoints.FirstOrDefault(x => x.CheckpointData.Id == Frame.Checkpoint.Id);

            if (checkpoint != null)
            {
                Frame.Checkpoint = checkpoint.CheckpointData;
                if (Frame.Checkpoint.CurrentTimeSlotStartTime.HasValue)
                {
                    // Uses the last end of service when there is one, otherwise the current slot
                    // start, shifted by the line's time zone offset in hours. Example: 09:00 with
                    // an offset of 3 shows 12:00:00.
                    var startTime = Frame.Checkpoint.LastEndServiceTime == null ? Frame.Checkpoint.CurrentTimeSlotStartTime.Value : Frame.Checkpoint.LastEndServiceTime.Value;
                    Frame.StartTime.Text = startTime.AddHours(Frame.Line.TimeZoneOffset).ToString("HH:mm:ss");
                }
            }
        }

        protected override void Unbind()
        {
            Application.CurrentCheckpointsUpdated -= OnCheckpointsChanged;
            base.Unbind();
        }
    }
}
