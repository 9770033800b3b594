/*
 * Page where the user picks what to open next. Each Show method starts another activity and hands
 * it the given view model, and OpenUrl passes a link to whatever app can view it. The title is
 * copied once at bind time, so later title changes are not shown.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Beacons.Core.ViewModels.BeaconListPage;
using Beacons.Core.ViewModels.ChooseMonitoringPage;
using Beacons.Core.ViewModels.ReportsPage;
using Beacons.Core.ViewModels.ShopMonitoringPage;
using Beacons.Core.ViewModels.TerminalsManagementPage;
using Beacons.Droid.Views.BeaconListPage;
using Beacons.Droid.Views.ReportsPage;
using Beacons.Droid.Views.ShopMonitoringPage;
using Beacons.Droid.Views.TerminalsManagementPage;
using Beacons.Droid.Views._base;
using EnCore.Presentation;

namespace Beacons.Droid.Views.ChooseMonitoringPage
{
    [Activity(Theme = "@style/Theme.BeaconMonitor.Main",
        ScreenOrientation = ScreenOrientation.Portrait,
        ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize | ConfigChanges.KeyboardHidden)]
    public class ChooseMonitoringActivity : BindableActivity<ChooseMonitoringPageVM>, IChooseMonitoringPage
    {
        public override int LayoutResource => Resource.Layout.choose_monitoring_page;

        /// <summary>
        /// Looked up by id on every read, not cached.
        /// </summary>
        public override ConnectionLostNotificationView ConnectionLostNotification => FindViewById<ConnectionLostNotificationView>(Resource.Id.connectionLostNotification);

        public override void BindControls()
        {
            Title = ViewModel.Title.Text;
        }

        public void ShowShopMonitoring(ShopMonitoringPageVM viewModel)
        {
            ShowActivity(typeof(ShopMonitoringActivity), viewModel);
        }

        public void ShowBeaconListPage(BeaconListPageVM viewModel)
        {
            ShowActivity(typeof(BeaconListPageActivity), viewModel);
        }

        public void OpenUrl(string url)
        {
            // ActionView with the parsed URI lets Android pick the app that opens it, for example
            // a browser for an http link.
            StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse(url)));
        }

        public void ShowTerminalsManagementPage(TerminalsManagementPageVM viewModel)
        {
            ShowActivity(typeof(TerminalsManagementPageActivity), viewModel);
        }

        public void ShowReportsPage(ReportsPageVM viewModel)
        {
            ShowActivity(typeof(ReportsActivity), viewModel);
        }
    }
}
