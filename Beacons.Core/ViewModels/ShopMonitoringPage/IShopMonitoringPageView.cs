/*
 * Lets the shop monitoring view model open a line page, confirm monitoring activation, and start,
 * finish or query background services bound to a shop.
 */
namespace Beacons.Core.ViewModels.ShopMonitoringPage
{
    public interface IShopMonitoringPageView
    {
        void ShowLinePage(LineMonitoringPage.LineMonitoringPageVM viewModel);

        void StartBackgroundServices(global::Models.ShopDTO shop);

        void FinishBackgroundServices();

        bool IsBackgroundServicesStarted();

        void ShowActivateMonitoringConfirmationMessage(Beacons.Core.ViewModels.Confirmation.ConfirmationPageVM viewModel);
    }
}
