/*
 * Lets the change-amount view model close its page or show an error message.
 */
namespace Beacons.Core.ViewModels.ChangeAmountPage
{
    public interface IChangeAmountPageView
    {
        void Close();

        void ShowError(string message);
    }
}
