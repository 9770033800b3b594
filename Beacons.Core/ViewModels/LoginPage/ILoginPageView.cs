/*
 * Lets the login view model open the shop list or the settings page.
 */
namespace Beacons.Core.ViewModels.LoginPage
{
    public interface ILoginPageView
    {
        void ShowShopListPage(Beacons.Core.ViewModels.ShopListPage.ShopListPageVM viewModel);

        void ShowSettingsPage(Beacons.Core.ViewModels.Settings.SettingsPageVM viewModel);
    }
}
