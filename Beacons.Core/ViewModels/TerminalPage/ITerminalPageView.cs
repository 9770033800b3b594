/*
 * Declares the terminal view contract for set-amount, error and confirmation pages, and
 * ElementType, whose explicit values 0 to 2 fix Ticket, Coin and Card as integers.
 */
namespace Beacons.Core.ViewModels.TerminalPage
{
    public enum ElementType
    {
        Ticket = 0,
        Coin = 1,
        Card = 2
    }

    public interface ITerminalPageView
    {
        void ShowSetAmountPage(SetAmountPage.SetAmountPageVM viewModel);

        void ShowError(string message);

        void ShowConfirmationMessage(Confirmation.ConfirmationPageVM viewModel);
    }
}
