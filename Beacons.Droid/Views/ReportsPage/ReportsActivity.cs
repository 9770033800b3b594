/*
 * Shows the reports page for a ReportsPageVM. BindControls only copies the title, and
 * ShowAppoitmentsPage opens AppointmentsActivity with the appointments view model it is given.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using AndroidX.AppCompat.App;
using AndroidX.Fragment.App;
using AndroidX.ViewPager.Widget;
using Beacons.Core.ViewModels.AppointmentsPage;
using Beacons.Core.ViewModels.ReportsPage;
using Beacons.Droid.Views.AppointmentsPage;
using Beacons.Droid.Views._base;
using EnCore;
using EnCore.Presentation;
using EnCore.Presentation.Bindings;
using EnCore.Presentation.Frames;

namespace Beacons.Droid.Views.ReportsPage
{
    /// <summary>
    /// Portrait only. The listed configuration changes go to the running activity instead of
    /// restarting it.
    /// </summary>
    [Activity(Theme = "@style/Theme.BeaconMonitor.Main", ScreenOrientation = ScreenOrientation.Portrait, ConfigurationChanges = ConfigChanges.ScreenLayout | ConfigChanges.Keyboard | ConfigChanges.KeyboardHidden | ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class ReportsActivity : BindableActivity<ReportsPageVM>, IReportsPage
    {
        public override int LayoutResource => Resource.Layout.ReportsList;

        public override ConnectionLostNotificationView ConnectionLostNotification => FindViewById<ConnectionLostNotificationView>(Resource.Id.connectionLostNotification);

        public override void BindControls()
        {
            // Copied once at bind time; later title changes are not picked up here.
            Title = ViewModel.Title.Text;
        }
              
        public void ShowAppoitmentsPage(AppointmentsPageVM viewModel)
        {
            ShowActivity(typeof(AppointmentsActivity), viewModel);
        }
    }
}
