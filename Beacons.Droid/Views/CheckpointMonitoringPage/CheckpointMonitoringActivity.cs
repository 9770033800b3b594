/*
 * Drives the checkpoint monitoring screen. It binds the page view model's frames to the layout and
 * implements the view interface through which the view model opens other pages and dialogs, starts
 * or stops the beacon background service, and requests scans. NFC and ticket scans return tasks
 * backed by TaskCompletionSource fields: tag IDs arrive through OnNewIntent while foreground
 * dispatch is enabled between OnResume and OnPause, and ticket bytes come from the beacons
 * service's Bluetooth scanner. Barcodes come from a broadcast receiver registered while the
 * activity is resumed, or from the camera scanner started by the volume-down key, and both feed
 * the view model's OnBarcodeScanned. Each dialog field holds the latest dialog, so a new request
 * dismisses or cancels the previous one first.
 */
using System.Linq;
using System;
using System.Threading.Tasks;
using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Nfc;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content;
using AndroidX.RecyclerView.Widget;
using Beacons.Core;
using Beacons.Core.Extentions;
using Beacons.Core.Models;
using Beacons.Core.ViewModels;
using Beacons.Core.ViewModels.CheckpointMonitoringPage;
using Beacons.Core.ViewModels.ChatPage;
using Beacons.Core.ViewModels.Confirmation;
using Beacons.Core.ViewModels.CreateNewVisitor;
using Beacons.Core.ViewModels.EnterVisitorCodePage;
using Beacons.Core.ViewModels.PositionActions;
using Beacons.Core.ViewModels.PositionInfo;
using Beacons.Core.ViewModels.SelectCheckpoint;
using Beacons.Core.ViewModels.TerminalPage;
using Beacons.Core.ViewModels.TerminalPaperRollOutPage;
using Beacons.Droid.DroidServices.Receivers;
using Beacons.Droid.Extension;
using Beacons.Droid.Views.ChatPage;
using Beacons.Droid.Views.Confirmation;
using Beacons.Droid.Views.CreateNewVisitor;
using Beacons.Droid.Views.EnterVisitorCodePage;
using Beacons.Droid.Views.PositionActions;
using Beacons.Droid.Views.PositionInfo;
using Beacons.Droid.Views.SelectCheckpoint;
using Beacons.Droid.Views.TerminalPage;
using Beacons.Droid.Views.TerminalPaperRollOutPage;
using EnCore.Presentation;
using EnCore.Presentation.Bindings;
using Beacons.Droid.Views._base;
using AndroidX.AppCompat.App;
using Servicies.Implementation;
using ZXing.Mobile;

namespace Beacons.Droid.Views.CheckpointMonitoringPage
{
    /// <summary>
    /// SingleTask keeps one instance, so the SingleTop intent built for NFC dispatch reaches
    /// OnNewIntent of this instance. The listed configuration changes don't recreate the activity,
    /// so pending scan tasks and dialog fields are kept.
    /// </summary>
    [Activity(Theme = "@style/Theme.BeaconMonitor.Main", ConfigurationChanges = ConfigChanges.KeyboardHidden | ConfigChanges.Orientation | ConfigChanges.ScreenSize, ScreenOrientation = ScreenOrientation.Portrait, LaunchMode = LaunchMode.SingleTask)]
    public class CheckpointMonitoringActivity : BindableActivity<CheckpointMonitoringPageVM>, ICheckpointMonitoringPageView
    {
        #region UI elements

        /// <summary>
        /// Public so that EmptyViewVisiblityController can toggle its visibility when the item list
        /// changes.
        /// </summary>
        public View EmptyView { get; private set; }
        public RelativeLayout CheckBoxForeground { get; private set; }

        public SwitchCompatFix _switcher;
        private TextView _emptyViewText;
        private TextView _monitoringText;
        private TextView _addVisitorText;
        private TextView _serchText;
        /// <summary>
        /// Null when the system service is unavailable; Vibrate checks for that before use.
        /// </summary>
        private Vibrator _vibrator;
        /// <summary>
        /// Null on devices without NFC; each use below checks for null first.
        /// </summary>
        private NfcAdapter _nfcAdapter;

        /// <summary>
        /// Stays null if OnCreate threw before creating it, and OnResume and OnPause then skip
        /// registering and unregistering it.
        /// </summary>
        private BarcodeReceiver _receiver;
        #endregion

        public override int LayoutResource => Resource.Layout.activity_checkpoint_monitoring;

        /// <summary>
        /// Looked up by ID on every access rather than cached.
        /// </summary>
        public override ConnectionLostNotificationView ConnectionLostNotification => FindViewById<ConnectionLostNotificationView>(Resource.Id.connectionLostNotification);

        #region App LifeCicle

        protected override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // If either step throws, the exception is reported and the activity runs without NFC
            // and without broadcast barcodes.
            try
            {
                _nfcAdapter = NfcAdapter.GetDefaultAdapter(this);

                // The delegate value is read once here, so the receiver keeps calling the handler
                // that was set at creation time.
                _receiver = new BarcodeReceiver(ViewModel.OnBarcodeScanned);
            }
            catch (Exception ex)
            {
                AppCenterManager.ReportIfNeededAndContinue(ex);
            }
        }

        public override void InitializeControls()
        {
            base.InitializeControls();

            EmptyView = FindViewById<View>(Resource.Id.emptyView);
            _switcher = FindViewById<SwitchCompatFix>(Resource.Id.SwitcherIsMonitoringActive);
            _emptyViewText = FindViewById<TextView>(Resource.Id.nobodeText);
            _monitoringText = FindViewById<TextView>(Resource.Id.monitoringStatus);
            _addVisitorText = FindViewById<TextView>(Resource.Id.activateVisitorModeText);
            _serchText = FindViewById<TextView>(Resource.Id.activateSearchModeText);
            _vibrator = (Vibrator)GetSystemService(Context.VibratorService);
            CheckBoxForeground = FindViewById<RelativeLayout>(Resource.Id.layoutCheckboxForeground);
            // Must run after the lookups above, because it dereferences the four text view fields.
            SetupTypefaces();
        }

        #endregion

        #region BindableActivity implemetation

        public override void BindControls()
        {
            // Assigned once rather than bound, so the title shows the checkpoint name as it was at
            // bind time; the two button labels below work the same way.
            Title = ViewModel.CheckPointName.Text;

            _emptyViewText.BindFrame(ViewModel.NobodyCalled);
            _monitoringText.BindFrame(ViewModel.MonitoringText);
            // Each list row is a CustomerCell created with this activity as its context.
            this.BindFrameToChildView(Resource.Id.ListView, ViewModel.Items.WithAdapter(adapter => adapter.CreateCellViewFunc = _ => new CustomerCell(this)));
            _switcher.BindFrame(ViewModel.MonitoringCheckBox);
            this.BindFrameToChildView(Resource.Id.loadingIndicator, ViewModel.LoadingIndicator);
            this.BindFrameToChildView(Resource.Id.activateSearchModeText, ViewModel.SearchVisitor);
            this.BindFrameToChildView(Resource.Id.activateVisitorModeText, ViewModel.CreateVisitor);
            _addVisitorText.Text = ViewModel.CreateVisitor.Text;
            _serchText.Text = ViewModel.SearchVisitor.Text;
        }

        private void SetupTypefaces()
        {
            _emptyViewText.ApplyTypeface(Font.RobotoRegular);
            _monitoringText.ApplyTypeface(Font.RobotoRegular);
            _addVisitorText.ApplyTypeface(Font.RobotoBold);
            _serchText.ApplyTypeface(Font.RobotoBold);
        }

        #endregion

        /// <summary>
        /// The checkpoint travels to the service as JSON in the "checkpoint" extra. From Android
        /// 8.0 (API 26) the start must go through StartForegroundService, because background
        /// service starts are restricted there.
        /// </summary>
        public void StartBackgroundServices(CheckpointDTO checkpoint)
        {
            var intent = new Intent(this, typeof(CheckpointBeaconDroidService));
            intent.PutExtra("checkpoint", new JsonStringSerializer().Serialize(checkpoint));
            if (Build.VERSION.SdkInt >= BuildVersionCodes.O)
            {
                StartForegroundService(intent);
            }
            else
            {
                StartService(intent);
            }
        }

        /// <summary>
        /// The stop intent needs only the service class, not the checkpoint extra.
        /// </summary>
        public void FinishBackgroundServices()
        {
            var intent = new Intent(this, typeof(CheckpointBeaconDroidService));
            StopService(intent);
        }

        public bool IsBackgroundServicesStarted()
        {
            return CheckpointBeaconDroidService.IsStarted;
        }

        protected override void OnStart()
        {
            base.OnStart();
            // Runs each time the screen becomes visible again.
            CheckpointBeaconDroidService.RestartDialogIfNeeded();
        }

        public override void InitSupportActionBar()
        {
            base.InitSupportActionBar();
            // The Up arrow is hidden only when this activity is the sole entry on the app's stack:
            // a count of 1 hides it, and a count of 2 shows it.
            SupportActionBar?.SetDisplayHomeAsUpEnabled(!(BeaconMonitoringApplication.ActivityStack.Count == 1));
        }

        /// <summary>
        /// Pulses for 200 ms; without a vibrator this does nothing, and errors are reported instead
        /// of thrown.
        /// </summary>
        public void Vibrate()
        {
            if (_vibrator == null)
                return;

            try
            {
                if (_vibrator.HasVibrator)
                    _vibrator.Vibrate(200);
            }
            catch (Exception ex)
            {
                AppCenterManager.ReportIfNeededAndContinue(ex);
            }
        }

        /// <summary>
        /// While enabled, tag, NDEF and tech discoveries are routed to this activity. The intent
        /// targets this activity's own type with SingleTop, so a scan is delivered to OnNewIntent
        /// instead of starting a new instance.
        /// </summary>
        private void SetupForegroundDispatch()
        {
            var tech = new IntentFilter(NfcAdapter.ActionTechDiscovered);
            var ndef = new IntentFilter(NfcAdapter.ActionNdefDiscovered);
            var tag = new IntentFilter(NfcAdapter.ActionTagDiscovered);
            var intentFilerArray = new IntentFilter[3] { tag, ndef, tech };
            var intent = new Intent(this, GetType())
            .AddFlags(ActivityFlags.SingleTop);
            var pendingIntent = PendingIntent.GetActivity(this, 0, intent, 0);
            if (_nfcAdapter != null)
            {
                _nfcAdapter.EnableForegroundDispatch(this, pendingIntent, intentFilerArray, null);
            }
        }

        /// <summary>
        /// Pending NFC scan; it stays null until ScanNfcCard is first called.
        /// </summary>
        TaskCompletionSource<string> _nfcTcs;

        protected override void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);
            if (intent is null)
            {
                return;
            }

            // The tag ID is converted to a hex string. If no scan is pending, or the scan already
            // completed, nothing happens, because the source is not cleared after a result and
            // TrySetResult then returns false.
            if (intent.GetParcelableExtra(NfcAdapter.ExtraTag) is Tag tag)
            {
                string str = tag.GetId().ByteArrayToHexString();
                _nfcTcs?.TrySetResult(str);
            }
        }

        /// <summary>
        /// Cancels any earlier pending scan so that its awaiter ends with cancellation. The new
        /// task completes only when a tag arrives through OnNewIntent; there is no timeout here.
        /// </summary>
        public Task<string> ScanNfcCard()
        {
            _nfcTcs?.TrySetCanceled();
            _nfcTcs = null;
            _nfcTcs = new TaskCompletionSource<string>();

            return _nfcTcs.Task;
        }

        public void ShowTerminalPage(TerminalPageVM viewModel)
        {
            this.ShowActivity(typeof(TerminalPageActivity), viewModel);
        }

        TerminalPaperRollOutPageDialog _terminalPaperRollOutDialog;

        public void ShowTerminalPaperRollOut(TerminalPaperRollOutPageVM viewModel)
        {
            // An exception while dismissing the previous dialog is reported and does not stop the
            // new dialog from showing.
            try
            {
                _terminalPaperRollOutDialog?.Dismiss();
            }
            catch (Exception e)
            {
                AppCenterManager.ReportIfNeededAndContinue(e);
            }
            _terminalPaperRollOutDialog = new TerminalPaperRollOutPageDialog(this, viewModel);
            ShowDialog(_terminalPaperRollOutDialog);
        }

        TaskCompletionSource<byte[]> _scanTcs;

        /// <summary>
        /// Cancels any earlier pending ticket scan. When the beacons service is initialized, the
        /// new source is handed to its Bluetooth scanner to complete; otherwise the returned task
        /// is already canceled.
        /// </summary>
        public Task<byte[]> ScanTicket()
        {
            _scanTcs?.TrySetCanceled();
            _scanTcs = null;
            _scanTcs = new TaskCompletionSource<byte[]>();

            if (BeaconService.IsInitialized)
            {
                BeaconService.SubscribeToBluetoothScanner(_scanTcs);
            }
            else
            {
                _scanTcs.TrySetCanceled();
            }

            return _scanTcs.Task;
        }

        public void ShowPositionInfoPage(PositionInfoPageVM viewModel)
        {
            this.ShowActivity(typeof(PositionInfoActivity), viewModel);
        }

        /// <summary>
        /// The receiver is registered here for the two barcode and RFID broadcast actions and
        /// unregistered in OnPause, so each registration is matched.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();

            if (_receiver != null)
            {
                var filter = new IntentFilter();
                filter.AddAction("com.barcode.sendBroadcast");
                filter.AddAction("android.rfid.INPUT");
                RegisterReceiver(_receiver, filter);
            }

            // Foreground dispatch is enabled only with the NFC permission; SetupForegroundDispatch
            // also skips this when there is no adapter.
            if (PermissionChecker.CheckSelfPermission(this, Manifest.Permission.Nfc) == (int)Permission.Granted)
            {
                SetupForegroundDispatch();
            }
        }

        protected override void OnPause()
        {
            // Foreground dispatch has to be disabled before the activity finishes pausing, so this
            // runs before base.OnPause.
            if (_nfcAdapter != null && PermissionChecker.CheckSelfPermission(this, Manifest.Permission.Nfc) == (int)Permission.Granted)
            {
                _nfcAdapter.DisableForegroundDispatch(this);
            }

            base.OnPause();

            // Uses the same null check as OnResume, so it unregisters only a receiver that was
            // registered.
            if (_receiver != null)
                UnregisterReceiver(_receiver);
        }

        protected override void OnDestroy()
        {
            // The conditions amount to "still pending". A ticket scan awaiting completion is
            // canceled so its caller is not left waiting, and the Bluetooth scanner subscription
            // is then dropped.
            if (_scanTcs != null && _scanTcs.Task != null && !_scanTcs.Task.IsCanceled && !_scanTcs.Task.IsFaulted && !_scanTcs.Task.IsCompleted)
            {
                _scanTcs.TrySetCanceled();
            }

            BeaconService.UnSubscribeToBluetoothScanner();
            base.OnDestroy();
        }

        PositionActionsDialog _positionActionsDialog;

        /// <summary>
        /// Errors from dismissing the old dialog are ignored here. No new dialog is created on a
        /// finishing or destroyed activity, since there would be no window to attach it to.
        /// </summary>
        public void ShowPositionActionsPage(PositionActionsPageVM viewModel)
        {
            try
            {
                _positionActionsDialog?.Dismiss();
            }
            catch (Exception) { }

            if (IsFinishing || IsDestroyed)
            {
                return;
            }
            _positionActionsDialog = new PositionActionsDialog(this, viewModel);
            ShowDialog(_positionActionsDialog);
        }

        public void ShowAddVisitorPage(EnterVisitorCodePageVM viewModel)
        {
            this.ShowActivity(typeof(EnterVisitorCodeActivity), viewModel);
        }

        public void ShowCreateNewVisitorPage(CreateNewVisitorPageVM viewModel)
        {
            this.ShowActivity(typeof(CreateNewVisitorActivity), viewModel);
        }

        /// <summary>
        /// Resolved through Service&lt;IBeaconsService&gt;.GetInstance() on every access.
        /// </summary>
        private IBeaconsService BeaconService => Service<IBeaconsService>.GetInstance();
        ConfirmationDialog _confirmationDialog;

        public void ShowActivateMonitoringConfirmationMessage(ConfirmationPageVM viewModel)
        {
            try
            {
                _confirmationDialog?.Dismiss();
            }
            catch (Exception) { }

            _confirmationDialog = new ConfirmationDialog(this, viewModel);
            // Cancelable, so the user can close the dialog with Back.
            _confirmationDialog.SetCancelable(true);
            ShowDialog(_confirmationDialog);
        }

        SelectCheckpointDialog _selectCheckpointDialog;

        public void ShowSelectCheckpointPage(SelectCheckpointPageVM viewModel)
        {
            try
            {
                _selectCheckpointDialog?.Dismiss();
            }
            catch (Exception) { }

            _selectCheckpointDialog = new SelectCheckpointDialog(this, viewModel);
            _selectCheckpointDialog.SetCancelable(true);
            ShowDialog(_selectCheckpointDialog);
        }

        /// <summary>
        /// Volume-down is consumed by returning true, so the volume does not change; the key starts
        /// the camera permission check and then a camera scan. Other keys go to the base class.
        /// </summary>
        public override bool OnKeyDown([GeneratedEnum] Keycode keyCode, KeyEvent e)
        {
            if (keyCode == Keycode.VolumeDown)
            {
                CheckCameraPermission();

                return true;
            }
            return base.OnKeyDown(keyCode, e);
        }

        /// <summary>
        /// Scanning starts only when PermissionManager reports the camera permission as granted;
        /// the request is made against the topmost activity.
        /// </summary>
        async void CheckCameraPermission()
        {
            if (await PermissionManager.TryGetPermissionAsync(new string[] { Manifest.Permission.Camera }, BeaconMonitoringApplication.TopmostActivity))
            {
                ScanBarcodeByCamera();
            }
        }

        /// <summary>
        /// A null scan result is ignored. Any exception is swallowed, so a failed scan leaves the
        /// screen unchanged.
        /// </summary>
        public async void ScanBarcodeByCamera()
        {
            try
            {
                MobileBarcodeScanner.Initialize(Application); var scanner = new MobileBarcodeScanner();
                var result = await scanner.Scan();
                if (result != null)
                    ViewModel.OnBarcodeScanned?.Invoke(result.Text);
            }
            catch (Exception) { }
        }

        Android.App.AlertDialog _dialog;

        /// <summary>
        /// Cancels the previous message so that only one is shown. Because the dialog is not
        /// cancelable, only the Ok button closes it; its empty handler relies on the button's
        /// default dismissal.
        /// </summary>
        public void ShowMessage(string message)
        {
            if (_dialog != null)
                _dialog.Cancel();

            Android.App.AlertDialog.Builder alert = new Android.App.AlertDialog.Builder(this);

            alert.SetMessage(message);
            alert.SetCancelable(false);
            alert.SetPositiveButton("Ok", (s, e) =>
            {
            });
            _dialog = alert.Create();
            _dialog.Show();
        }

        public void Notify(string message)
        {
            Toast.MakeText(this, message, ToastLength.Long).Show();
        }

        /// <summary>
        /// Starts a camera scan only for PermissionManager's request code and only when every
        /// result is Granted. All is true for an empty array, so an empty grantResults also starts
        /// a scan.
        /// </summary>
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            if (requestCode == PermissionManager.RequestPermissionId)
            {
                if (grantResults.Select(result => (int)result).All(result => result == (int)Permission.Granted))
                {
                    ScanBarcodeByCamera();
                }
            }
        }

        public void ShowChat(ChatPageVM viewModel)
        {
            ShowActivity(typeof(ChatActivity), viewModel);
        }
    }
}
