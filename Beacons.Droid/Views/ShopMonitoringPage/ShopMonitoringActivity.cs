/*
 * Monitoring page of one shop. It binds the shop's line list, the loading indicator and the
 * monitoring switch and text, opens a line page on request, and starts or stops
 * CheckpointBeaconDroidService for the chosen shop. The shop goes to the service as JSON in the
 * intent's "shop" extra. Only one activation confirmation dialog is kept open at a time, because
 * each new one dismisses the previous one.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Views;
using Android.Widget;
using Beacons.Core.ViewModels.Confirmation;
using Beacons.Core.ViewModels.LineMonitoringPage;
using Beacons.Core.ViewModels.ShopMonitoringPage;
using Beacons.Droid.Views.Confirmation;
using Beacons.Droid.Views.LineMonitoringPage;
using Beacons.Droid.Views._base;
using EnCore.Presentation;
using Servicies.Implementation;
using System;

namespace Beacons.Droid.Views.ShopMonitoringPage
{
    /// <summary>
    /// SingleTask keeps a single instance of this page in its task, so opening it again reuses the
    /// existing one.
    /// </summary>
    [Activity(Theme = "@style/Theme.BeaconMonitor.Main", ScreenOrientation = ScreenOrientation.Portrait, ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.KeyboardHidden | ConfigChanges.ScreenSize, LaunchMode = LaunchMode.SingleTask)]
    public class ShopMonitoringActivity : BindableActivity<ShopMonitoringPageVM>, IShopMonitoringPageView, ILoadingActivity
    {
        /// <summary>
        /// The dialog currently shown, kept so the next one can dismiss it first.
        /// </summary>
        private ConfirmationDialog _confirmationDialog;

        public override int LayoutResource => Resource.Layout.shop_monitoring_page;

        public override ConnectionLostNotificationView ConnectionLostNotification => FindViewById<ConnectionLostNotificationView>(Resource.Id.connection_lost_notification);

        /// <summary>
        /// These views are looked up by id on every read.
        /// </summary>
        public RelativeLayout RetryLayout => FindViewById<RelativeLayout>(Resource.Id.retry_layout);

        public TextView RetryMessage => FindViewById<TextView>(Resource.Id.retry_message);

        public ImageButton RetryButton => FindViewById<ImageButton>(Resource.Id.retry_button);

        public RelativeLayout CheckBoxForeground => FindViewById<RelativeLayout>(Resource.Id.monitoring_switcher_foreground);

        public override void BindControls()
        {
            Title = ViewModel.Shop.Name;
            this.BindFrameToChildView(Resource.Id.lines_list, ViewModel.Items.WithAdapter(adapter =>
            {
                adapter.CreateCellViewFunc = type => new ShopMonitoringListItemCell(this);
            }));
            this.BindFrameToChildView(Resource.Id.loading_indicator, ViewModel.LoadingIndicator);
            this.BindFrameToChildView(Resource.Id.monitoring_switcher, ViewModel.MonitoringCheckBox);
            this.BindFrameToChildView(Resource.Id.monitoring_text, ViewModel.MonitoringText);
        }

        public void ShowLinePage(LineMonitoringPageVM viewModel)
        {
            ShowActivity(typeof(LineMonitoringPageActivity), viewModel);
        }

        public void StartBackgroundServices(Models.ShopDTO shop)
        {
            var intent = new Intent(this, typeof(CheckpointBeaconDroidService));
            // The shop is serialized to a JSON string under the key "shop", and the service has to
            // read that same key.
            intent.PutExtra("shop", new JsonStringSerializer().Serialize(shop));
            // From API level 26, a service started while the app may be in the background has to
            // go through StartForegroundService; older versions use StartService.
            if ((int)Android.OS.Build.VERSION.SdkInt >= 26)
            {
                StartForegroundService(intent);
            }
            else
            {
                StartService(intent);
            }
        }

        public void FinishBackgroundServices()
        {
            StopService(new Intent(this, typeof(CheckpointBeaconDroidService)));
        }

        public bool IsBackgroundServicesStarted()
        {
            // Reads the service's static flag instead of asking the system.
            return CheckpointBeaconDroidService.IsStarted;
        }

        protected override void OnStart()
        {
            base.OnStart();
            CheckpointBeaconDroidService.RestartDialogIfNeeded();
        }

        public void ShowActivateMonitoringConfirmationMessage(ConfirmationPageVM viewModel)
        {
            // Exceptions from dismissing the old dialog are ignored, so the new dialog is still
            // shown.
            try
            {
                _confirmationDialog?.Dismiss();
            }
            catch (Exception)
            {
            }

            _confirmationDialog = new ConfirmationDialog(this, viewModel);
            // Cancelable lets Back or a tap outside the dialog close it.
            _confirmationDialog.SetCancelable(true);
            ShowDialog(_confirmationDialog);
        }
    }
}
