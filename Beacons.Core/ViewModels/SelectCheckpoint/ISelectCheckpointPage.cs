/*
 * Lets the checkpoint selection view model close its page.
 */
namespace Beacons.Core.ViewModels.SelectCheckpoint
{
    public interface ISelectCheckpointPageView
    {
        void Close();
    }
}
