/*
 * Lets the terminals management view model open a terminal page or show a confirmation message.
 */
namespace Beacons.Core.ViewModels.TerminalsManagementPage
{
    public interface ITerminalManagementPageView
    {
        void ShowTerminalPage(Beacons.Core.ViewModels.TerminalPage.TerminalPageVM viewModel);

        void ShowConfirmationMessage(Confirmation.ConfirmationPageVM viewModel);
    }
}
