/*
 * Lets the position actions view model close, confirm, open position info, chat or checkpoint
 * selection, dial a phone number, and show availability selection through an alert dialog view
 * model.
 */
namespace Beacons.Core.ViewModels.PositionActions
{
    public interface IPositionActionsPageView
    {
        void Close();

        void ShowConfirmationMessage(Confirmation.ConfirmationPageVM viewModel);

        void OpenPositionInfoPage(PositionInfo.PositionInfoPageVM viewModel);

        void CallPhone(string phoneNumber);

        void ShowSelectAvailabilityPage(AlertDialog.AlertDialogVM viewModel);

        void ShowChat(Beacons.Core.ViewModels.ChatPage.ChatPageVM viewModel);

        void ShowSelectCheckpoints(SelectCheckpoint.SelectCheckpointPageVM viewModel);
    }
}
