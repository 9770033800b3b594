/*
 * Lets the checkpoint management view model ask to confirm closing a checkpoint, or close the
 * page.
 */
namespace Beacons.Core.ViewModels.CheckpointManagement
{
    public interface ICheckpointManagementPageView
    {
        void ShowCloseCheckpointConfirmationMessage(Beacons.Core.ViewModels.Confirmation.ConfirmationPageVM viewModel);

        void Close();
    }
}
