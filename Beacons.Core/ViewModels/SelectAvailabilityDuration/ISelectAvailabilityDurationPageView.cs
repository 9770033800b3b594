/*
 * Lets the availability-duration view model close or open checkpoint selection.
 */
namespace Beacons.Core.ViewModels.SelectAvailabilityDuration
{
    public interface ISelectAvailabilityDurationPageView
    {
        void Close();

        void ShowSelectCheckpoints(Beacons.Core.ViewModels.SelectCheckpoint.SelectCheckpointPageVM viewModel);
    }
}
