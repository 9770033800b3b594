/*
 * Lets the shop list view model return to login or open the choose-monitoring, confirmation or
 * settings pages.
 */
namespace Beacons.Core.ViewModels.ShopListPage
{
    public interface IShopListPageView
    {
        void ShowLoginPage();

        void ShowChooseMonitoringPage(Beacons.Core.ViewModels.ChooseMonitoringPage.ChooseMonitoringPageVM viewModel);

        void ShowConfirmationPage(Beacons.Core.ViewModels.Confirmation.ConfirmationPageVM viewModel);

        void ShowSettingsPage(Beacons.Core.ViewModels.Settings.SettingsPageVM viewModel);
    }
}
