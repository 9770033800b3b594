/*
 * Shop list page. It binds the search field, the shop list with ShopListItemCell rows, and the
 * logout and settings buttons to the view model, and it exposes the empty label and the search
 * views for its controllers. While the page is resumed, it listens for battery low and battery
 * okay broadcasts and passes a level, or null, to the view model's OnBatteryLowLevelChanged.
 * Logout opens the login page and closes this one.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using Beacons.Core.ViewModels.ChooseMonitoringPage;
using Beacons.Core.ViewModels.Confirmation;
using Beacons.Core.ViewModels.Settings;
using Beacons.Core.ViewModels.ShopListPage;
using Beacons.Droid.Views.ChooseMonitoringPage;
using Beacons.Droid.Views.Confirmation;
using Beacons.Droid.Views.LoginPage;
using Beacons.Droid.Views.Settings;
using Beacons.Droid.Views._base;
using EnCore.Presentation;

namespace Beacons.Droid.Views.ShopListPage
{
    [Activity(Theme = "@style/Theme.BeaconMonitor.Main",
        ScreenOrientation = ScreenOrientation.Portrait,
        ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize | ConfigChanges.KeyboardHidden)]
    public class ShopListPageActivity : BindableActivity<ShopListPageVM>, IShopListPageView
    {
        public override int LayoutResource => Resource.Layout.shop_list_page;

        public override ConnectionLostNotificationView ConnectionLostNotification => FindViewById<ConnectionLostNotificationView>(Resource.Id.connectionLostNotification);

        public TextView EmptyText { get; private set; }
        public AppCompatEditText SearchField { get; private set; }
        public TextView SearchHint { get; private set; }

        public override void InitializeControls()
        {
            base.InitializeControls();
            EmptyText = FindViewById<TextView>(Resource.Id.emptyLabel);
            SearchField = FindViewById<AppCompatEditText>(Resource.Id.searchField);
            SearchHint = FindViewById<TextView>(Resource.Id.searchHintTextView);
        }

        public override void BindControls()
        {
            Title = ViewModel.Title.Text;
            this.BindFrame(SearchField, ViewModel.Search);
            this.BindFrameToChildView(Resource.Id.listView, ViewModel.Items.WithAdapter(adapter =>
            {
                adapter.CreateCellViewFunc = type => new ShopListItemCell(this);
            }));
            this.BindFrameToChildView(Resource.Id.logout_button, ViewModel.Logout);
            this.BindFrameToChildView(Resource.Id.settings_button, ViewModel.Settings);
        }

        /// <summary>
        /// Registered in OnResume and unregistered in OnPause, so it exists only while the page is
        /// resumed; each resume makes a new instance.
        /// </summary>
        private BatteryReceiver _batteryReceiver;

        protected override void OnResume()
        {
            base.OnResume();
            // The view model's callback is read on each broadcast, so a handler set later is still
            // reached, and a null handler drops the event.
            _batteryReceiver = new BatteryReceiver(level => ViewModel.OnBatteryLowLevelChanged?.Invoke(level));
            var filter = new IntentFilter(Intent.ActionBatteryLow);
            filter.AddAction(Intent.ActionBatteryOkay);
            RegisterReceiver(_batteryReceiver, filter);
        }

        protected override void OnPause()
        {
            // Has to match the registration in OnResume, because Android throws when asked to
            // unregister a receiver that is not registered.
            UnregisterReceiver(_batteryReceiver);
            base.OnPause();
        }

        public void ShowLoginPage()
        {
            ShowActivity(typeof(LoginPageActivity));
            // After Finish, the new login page is the only page left to go back to.
            Finish();
        }

        public void ShowChooseMonitoringPage(ChooseMonitoringPageVM viewModel)
        {
            ShowActivity(typeof(ChooseMonitoringActivity), viewModel);
        }

        public void ShowConfirmationPage(ConfirmationPageVM viewModel)
        {
            ShowDialog(new ConfirmationDialog(this, viewModel));
        }

        public void ShowSettingsPage(SettingsPageVM viewModel)
        {
            ShowActivity(typeof(SettingsActivity), viewModel);
        }

        // Battery low: its level from the sticky battery state; battery okay: none
        private class BatteryReceiver : BroadcastReceiver
        {
            private readonly System.Action<int?> _onChanged;

            public BatteryReceiver(System.Action<int?> onChanged)
            {
                _onChanged = onChanged;
            }

            public override void OnReceive(Context context, Intent intent)
            {
                // With a null receiver, the call only returns the last sticky battery changed
                // intent, so there is nothing to unregister here.
                var battery = context.RegisterReceiver(null, new IntentFilter(Intent.ActionBatteryChanged));
                // Example: a low broadcast while the sticky state reports level 14 passes 14; a
                // missing sticky state passes null and a missing level passes -1; a battery okay
                // broadcast passes null.
                _onChanged(intent.Action == Intent.ActionBatteryLow ? battery?.GetIntExtra(Android.OS.BatteryManager.ExtraLevel, -1) : null);
            }
        }
    }
}
