/*
 * A list item that shows a checkpoint's name. The constructor and later refreshes both go through
 * Update, which replaces the held checkpoint and rewrites the name in the same TextFrame instance.
 */
using Beacons.Core.Servicies;
using EnCore.Presentation;
using EnCore.Presentation.Frames;

namespace Beacons.Core.ViewModels.SelectCheckpoint
{
    public class CheckpointItemVM : ItemVM
    {
        public TextFrame Name { get; private set; } = new TextFrame();

        internal ICheckpoint Checkpoint { get; private set; }

        public CheckpointItemVM(ICheckpoint checkpoint)
        {
            Update(checkpoint);
        }

        public void Update(ICheckpoint checkpoint)
        {
            Checkpoint = checkpoint;
            Name.Text = checkpoint.CheckpointData.Name;
        }
    }
}
