/*
 * Lets the set-amount view model open the change-amount page or close.
 */
namespace Beacons.Core.ViewModels.SetAmountPage
{
    public interface ISetAmountPageView
    {
        void ShowChangeAmountPage(ChangeAmountPage.ChangeAmountPageVM viewModel);

        void Close();
    }
}
