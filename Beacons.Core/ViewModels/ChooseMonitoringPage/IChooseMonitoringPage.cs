/*
 * Lets the choose-monitoring view model open shop monitoring, the beacon list, terminals
 * management or reports pages, or hand a URL to the view to open.
 */
namespace Beacons.Core.ViewModels.ChooseMonitoringPage
{
    public interface IChooseMonitoringPage
    {
        void ShowShopMonitoring(ShopMonitoringPage.ShopMonitoringPageVM viewModel);

        void ShowBeaconListPage(Beacons.Core.ViewModels.BeaconListPage.BeaconListPageVM viewModel);

        void OpenUrl(string url);

        void ShowTerminalsManagementPage(Beacons.Core.ViewModels.TerminalsManagementPage.TerminalsManagementPageVM viewModel);

        void ShowReportsPage(Beacons.Core.ViewModels.ReportsPage.ReportsPageVM viewModel);
    }
}
