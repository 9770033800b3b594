/*
 * Hosts the checkpoint screen. It binds the view model's line counters, search and add-visitor
 * buttons, position list and loading indicator to the layout, and it carries out the view model's
 * requests to open activities, dialogs, alerts and toasts. Barcodes arrive two ways, and both end
 * in ViewModel.OnBarcodeScanned: a broadcast receiver created in OnCreate and registered only
 * between OnResume and OnPause, or the camera scanner started by the volume-down key once camera
 * permission is held. One position-actions dialog, one select-checkpoint dialog and one alert are
 * tracked at a time, and showing a new one first dismisses the tracked one.
 */
using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using Beacons.Core.ViewModels.CheckInPage;
using EnCore.Presentation.Bindings;
using Beacons.Core.ViewModels.NightClubCheckpoint;
using Beacons.Droid.Views.PositionInfo;
using System;
using System.Linq;
using Beacons.Droid.DroidServices.Receivers;
using Beacons.Core.Extentions;
using Beacons.Droid.Views.CreateNewVisitor;
using Beacons.Droid.Views.EnterVisitorCodePage;
using Beacons.Core.ViewModels.CreateNewVisitor;
using Beacons.Core.ViewModels.EnterVisitorCodePage;
using Beacons.Droid.Views.PositionActions;
using EnCore.Presentation;
using Beacons.Core.ViewModels.PositionActions;
using Beacons.Droid.Views.SelectCheckpoint;
using Beacons.Core.ViewModels.SelectCheckpoint;
using Beacons.Droid.Views.CheckInPage;
using Beacons.Droid.Views._base;
using Android;
using Beacons.Droid.Extension;

namespace Beacons.Droid.Views.NightClubCheckpoint
{
    [Activity(Theme = "@style/Theme.BeaconMonitor.Main", ScreenOrientation = ScreenOrientation.Portrait,
        ConfigurationChanges = global::Android.Content.PM.ConfigChanges.KeyboardHidden | global::Android.Content.PM.ConfigChanges.Orientation | global::Android.Content.PM.ConfigChanges.ScreenSize,
        LaunchMode = LaunchMode.SingleTask)]
    public class NightClubCheckpointActivity :
        BindableActivity<NightClubCheckpointPageVM>, INightClubCheckpointPageView
    {
        private TextView _addVisitorText;
        private TextView _serchText;
        /// <summary>
        /// Stays null if building it failed in OnCreate. OnResume and OnPause then both skip it, so
        /// registering and unregistering stay paired.
        /// </summary>
        private BarcodeReceiver _receiver;
        /// <summary>
        /// Holds the latest alert from ShowMessage, which is cancelled before the next one is
        /// shown.
        /// </summary>
        private AlertDialog _dialog;
        private PositionActionsDialog _positionActionsDialog;
        private SelectCheckpointDialog _selectCheckpointDialog;

        public override int LayoutResource => Resource.Layout.activity_night_club_checkpoint;
        /// <summary>
        /// Looked up with FindViewById on every access rather than cached.
        /// </summary>
        public override ConnectionLostNotificationView ConnectionLostNotification =>
            FindViewById<ConnectionLostNotificationView>(Resource.Id.connection_lost_notification);

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // A failure building the receiver is reported, and the activity keeps running without
            // broadcast barcode input.
            try
            {
                this._receiver = new BarcodeReceiver(ViewModel.OnBarcodeScanned);

            }
            catch (System.Exception ex)
            {
                ex.ReportIfNeededAndContinue();
            }
        }

        protected override void OnResume()
        {
            base.OnResume();
            if (this._receiver != null)
            {
                // Listens for two broadcast actions. The receiver is registered on each resume and
                // removed in OnPause, so broadcast scans reach the view model only while the
                // activity is resumed.
                var filter = new IntentFilter();
                filter.AddAction("com.barcode.sendBroadcast");
                filter.AddAction("android.rfid.INPUT");
                this.RegisterReceiver(this._receiver, filter);
            }
        }

        protected override void OnPause()
        {
            base.OnPause();
            if (this._receiver != null)
            {
                this.UnregisterReceiver(this._receiver);
            }
        }

        public override void InitializeControls()
        {
            base.InitializeControls();

            this._addVisitorText = this.FindViewById<TextView>(Resource.Id.add_visitor_text);
            this._serchText = this.FindViewById<TextView>(Resource.Id.serch_text);
        }

        public override void BindControls()
        {
            // Uses _addVisitorText and _serchText, so InitializeControls must have run before this
            // method.
            Title = ViewModel.Title.Text;
            this.BindFrameToChildView(Resource.Id.persons_in_lane, ViewModel.PersonsInLine);
            this.BindFrameToChildView(Resource.Id.waiting_time, ViewModel.WaitingTime);
            this.BindFrameToChildView(Resource.Id.search_visitor, ViewModel.SearchVisitor);
            this.BindFrameToChildView(Resource.Id.add_visitor, ViewModel.CreateVisitor);
            this._addVisitorText.Text = ViewModel.CreateVisitor.Text;
            this._serchText.Text = ViewModel.SearchVisitor.Text;

            this.BindFrameToChildView(Resource.Id.positions_list,
                ViewModel.PositionsItems.WithAdapter(adapter =>
                {
                    // Every cell of the positions list, whatever its type, is a PersonCell created
                    // on this activity.
                    adapter.CreateCellViewFunc = (type) => new PersonCell(this);
                })
            );

            this.BindFrameToChildView(Resource.Id.activity_loading_indicator, ViewModel.LoadingIndicator);

            this.SetupTypefaces();
        }
        private void SetupTypefaces()
        {
            this.ApplyTypeface(Resource.Id.persons_in_lane, Font.RobotoMedium);
            this.ApplyTypeface(Resource.Id.waiting_time, Font.RobotoMedium);
            this._addVisitorText.ApplyTypeface(Font.RobotoBold);
            this._serchText.ApplyTypeface(Font.RobotoBold);
        }
        public void OpenAddVisitorPage(EnterVisitorCodePageVM viewModel)
        {
            ShowActivity<EnterVisitorCodeActivity>(viewModel);
        }

        public void OpenPositionActionsPage(PositionActionsPageVM viewModel)
        {
            try
            {
                // Any exception while dismissing the old dialog is ignored, so the method still
                // goes on to create the new one.
                if (this._positionActionsDialog != null)
                    this._positionActionsDialog.Dismiss();

            }
            catch (Exception)
            {
            }
            // On a finishing or destroyed activity nothing new is shown, though the old dialog has
            // already been dismissed by this point.
            if (this.IsFinishing || this.IsDestroyed)
                return;
            this._positionActionsDialog = new PositionActionsDialog(this, viewModel);
            ShowDialog(this._positionActionsDialog);
        }

        public void OpenCreateNewVisitorPage(CreateNewVisitorPageVM viewModel)
        {
            ShowActivity<CreateNewVisitorActivity>(viewModel);
        }

        public void OpenPositionInfoPage(Beacons.Core.ViewModels.PositionInfo.PositionInfoPageVM viewModel)
        {
            ShowActivity<PositionInfoActivity>(viewModel);
        }

        public void ShowSelectCheckpointPage(SelectCheckpointPageVM viewModel)
        {
            try
            {
                if (this._selectCheckpointDialog != null)
                    this._selectCheckpointDialog.Dismiss();
            }
            catch (Exception)
            {
            }
            _selectCheckpointDialog = new SelectCheckpointDialog(this, viewModel);
            // Cancelable, so the back key can close it.
            _selectCheckpointDialog.SetCancelable(true);
            ShowDialog(this._selectCheckpointDialog);
        }

        public void ShowMessage(string message)
        {
            if (this._dialog != null)
                this._dialog.Cancel();
            var alert = new Android.App.AlertDialog.Builder(this);
            alert.SetMessage(message);
            // Not cancelable, so the alert closes only through its Ok button, whose handler does
            // nothing else.
            alert.SetCancelable(false);
            alert.SetPositiveButton("Ok", (sender, e) => { return; });

            this._dialog = alert.Create();
            this._dialog.Show();
        }

        public void Notify(string message)
        {
            Toast.MakeText(this, message, ToastLength.Long).Show();
        }

        public void ShowCheckInPage(CheckInPageVM viewModel)
        {
            ShowActivity<CheckInActivity>(viewModel);
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, Android.Content.PM.Permission[] grantResults)
        {
            // Only answers to PermissionManager's request id are handled, and the scan starts only
            // if every requested permission was granted. An empty grantResults array also passes
            // All.
            if (requestCode == PermissionManager.RequestPermissionId)
            {
                if (grantResults.Select(result => (int)result).All(result => result == (int)Permission.Granted))
                {
                    this.ScanBarcodeByCamera();
                }
            }
        }

        public override bool OnKeyDown(Keycode keyCode, KeyEvent e)
        {
            // Volume-down is consumed, and returning true keeps the volume from changing; it
            // starts the camera permission check. Every other key goes to the base handler.
            if (keyCode == Keycode.VolumeDown)
            {
                this.CheckCameraPermission();
                return true;
            }

            return base.OnKeyDown(keyCode, e);
        }
        private async void CheckCameraPermission()
        {
            // The scan starts only when TryGetPermissionAsync reports the camera permission as
            // held; the request goes through the application's topmost activity.
            if (await PermissionManager.TryGetPermissionAsync(
                  new[] { Manifest.Permission.Camera }, BeaconMonitoringApplication.TopmostActivity))
            {
                this.ScanBarcodeByCamera();
            }
        }
        public async void ScanBarcodeByCamera()
        {
            try
            {
                // The scanner is initialized with the application before each scan. A null result
                // is ignored and any exception is swallowed, so a failed or dismissed scan leaves
                // the view model untouched.
                ZXing.Mobile.MobileBarcodeScanner.Initialize(this.Application);
                var result = await new ZXing.Mobile.MobileBarcodeScanner().Scan();

                if (result != null)
                    ViewModel.OnBarcodeScanned?.Invoke(result.Text);
            }
            catch (System.Exception)
            {
            }
        }
    }
}
