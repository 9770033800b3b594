/*
 * Fills the checkpoint selection list with the application's checkpoints whose status is Started,
 * and merges later updates into it by id. Bind either builds the list at once or, when no
 * checkpoints are loaded yet, waits for CurrentCheckpointsUpdated. Unbind detaches that handler.
 * Clicking an item passes its checkpoint id to the page's callback and closes the view.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using EnCore.Presentation;
using Beacons.Core.Servicies;
using Beacons.Core.Models;

namespace Beacons.Core.ViewModels.SelectCheckpoint.Controllers
{
    public class BindingController : EnCore.Presentation.BindingController<ISelectCheckpointPageView, SelectCheckpointPageVM>
    {
        protected override void Bind()
        {
            // The update handler is attached only when the list is null or empty at bind time. If
            // checkpoints already exist, the list is built once and later
            // CurrentCheckpointsUpdated events are not followed.
            if (Application.CurrentCheckpoints != null && Application.CurrentCheckpoints.Count > 0)
                UpdateCheckpointItems();
            else
                Application.CurrentCheckpointsUpdated += UpdateCheckpointItems;
            Frame.Checkpoints.ItemClick = OnItemClick;
        }

        private void OnItemClick(CheckpointItemVM obj)
        {
            Frame.OnCheckpointSelect?.Invoke(obj.Checkpoint.CheckpointData.Id);
            View?.Close();
        }

        private void UpdateCheckpointItems()
        {
            List<ICheckpoint> availableCheckpoints = Application.CurrentCheckpoints.Where(x => x.CheckpointData.Status == CheckpointStatus.Started).ToList();
            // The first fill builds a fresh collection. Every later call merges by id instead:
            // matching items are updated in place, new ids are appended, and items whose id is no
            // longer Started are removed.
            if (Frame.Checkpoints.DataSource.IsNullOrEmpty())
            {
                var items = new ObservableCollection<CheckpointItemVM>();
                foreach (var checkpoint in availableCheckpoints)
                    items.Add(new CheckpointItemVM(checkpoint));
                Frame.Checkpoints.DataSource = items;
                return;
            }
            foreach (var checkpoint in availableCheckpoints)
            {
                var item = Frame.Checkpoints.DataSource.FirstOrDefault(x => x.Checkpoint.CheckpointData.Id == checkpoint.CheckpointData.Id);
                if (item != null)
                    item.Update(checkpoint);
                else
                {
                    item = new CheckpointItemVM(checkpoint);
                    Frame.Checkpoints.DataSource.Add(item);
                }
            }
            // Iterates over a ToList copy, because removing from DataSource while enumerating the
            // collection itself would throw.
            foreach (var item in Frame.Checkpoints.DataSource.ToList())
                if (!availableCheckpoints.Any(x => x.CheckpointData.Id == item.Checkpoint.CheckpointData.Id))
                    Frame.Checkpoints.DataSource.Remove(item);
        }

        protected override void Unbind()
        {
            base.Unbind();
            // Removing a handler that was never added has no effect, so this is valid whichever
            // branch Bind took.
            Application.CurrentCheckpointsUpdated -= UpdateCheckpointItems;
        }
    }
}
