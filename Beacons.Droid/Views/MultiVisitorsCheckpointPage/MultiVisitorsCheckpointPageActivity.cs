/*
 * Hosts the multi-visitor checkpoint screen. It binds the status text, place counters, visitor
 * list and action buttons to MultiVisitorsCheckpointPageVM, and feeds scanned codes back to it.
 * Codes arrive three ways: broadcast intents through a BarcodeReceiver registered between OnResume
 * and OnPause, a camera scan started by the volume-down key, and NFC tags caught by foreground
 * dispatch, which complete the task returned by ScanNfcCard. Pages and dialogs open when the view
 * model calls the IMultiVisitorsCheckpointPageView methods. One field per dialog kind holds the
 * current dialog, and the previous one is dismissed before a new one is shown.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Nfc;
using Android.OS;
using Android.Runtime;
using Android.Views;
using ZXing;
using ZXing.Mobile;
using Android.Widget;
using Beacons.Core.Extentions;
using Beacons.Core.ViewModels.CheckInPage;
using Beacons.Core.ViewModels.Confirmation;
using Beacons.Core.ViewModels.EnterVisitorCodePage;
using Beacons.Core.ViewModels.MultiVisitorsCheckpoint;
using Beacons.Core.ViewModels.TerminalPage;
using Beacons.Core.ViewModels.TerminalPaperRollOutPage;
using Beacons.Core.ViewModels.VisitorInfoPage;
using Beacons.Droid.DroidServices.Receivers;
using Beacons.Droid.Extension;
using Beacons.Droid.Views.CheckInPage;
using Beacons.Droid.Views.Confirmation;
using Beacons.Droid.Views.EnterVisitorCodePage;
using Beacons.Droid.Views.TerminalPage;
using Beacons.Droid.Views.TerminalPaperRollOutPage;
using Beacons.Droid.Views.VisitorInfoPage;
using EnCore.Presentation;
using EnSystem.Extentions;
using System;
using System.Linq;
using System.Threading.Tasks;
using Beacons.Droid.Views._base;
using AndroidX.Core.Content;
using Java.Lang;
using Exception = System.Exception;
using String = System.String;

namespace Beacons.Droid.Views.MultiVisitorsCheckpointPage
{
    /// <summary>
    /// SingleTask launch mode keeps one instance. The listed configuration changes are handled
    /// without recreating the activity. The NFC PendingIntent targets this same class, so tag
    /// intents come back through OnNewIntent.
    /// </summary>
    [Activity(Theme = "@style/Theme.BeaconMonitor.Main", ScreenOrientation = ScreenOrientation.Portrait, ConfigurationChanges = ConfigChanges.KeyboardHidden | ConfigChanges.Orientation | ConfigChanges.ScreenSize, LaunchMode = LaunchMode.SingleTask)]
    public class MiltiVIsitorsCheckpointActivity : BindableActivity<MultiVisitorsCheckpointPageVM>,
        IMultiVisitorsCheckpointPageView
    {
        private TextView _statusText;
        private TextView _intervalDurationText;
        private TextView _occupiedText;
        private TextView _freeText;
        private TextView _waitingText;
        private TextView _occupiedNumber;
        private TextView _freeNumber;
        private TextView _waitingNumber;
        private TextView _addVisitorText;
        private TextView _endServiceText;
        private ProgressBar _loadBar;

        /// <summary>
        /// Set in OnCreate and left null if setup threw there; OnResume and OnPause check it before
        /// registering or unregistering.
        /// </summary>
        private BarcodeReceiver _receiver;
        /// <summary>
        /// GetDefaultAdapter gives null on devices without NFC, so every use of the adapter is
        /// guarded.
        /// </summary>
        private NfcAdapter _nfcAdapter;
        private AlertDialog _dialog;
        /// <summary>
        /// Pending NFC read returned by ScanNfcCard and completed by OnNewIntent; each new request
        /// replaces it.
        /// </summary>
        private TaskCompletionSource<string> _tcs;
        private TerminalPaperRollOutPageDialog _terminalPaperRollOutDialog;
        private ConfirmationDialog _confirmationDialog;

        /// <summary>
        /// Exposed so TimerColorController can recolor the interval text.
        /// </summary>
        public TextView IntervalDurationText => _intervalDurationText;

        public override int LayoutResource => Resource.Layout.activity_multivisitors_checkpoint;

        public override ConnectionLostNotificationView ConnectionLostNotification =>
            FindViewById<ConnectionLostNotificationView>(Resource.Id.connection_lost_notification);

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            try
            {
                // The receiver passes scanned text straight to the view model's OnBarcodeScanned.
                // If this line throws, the adapter lookup is skipped as well, so both fields stay
                // null; the error is reported and the activity keeps running.
                _receiver = new BarcodeReceiver(ViewModel.OnBarcodeScanned);
                _nfcAdapter = NfcAdapter.GetDefaultAdapter(this);
            }
            catch (Exception e)
            {
                AppCenterManager.ReportIfNeededAndContinue(e);
            }
        }

        protected override void OnResume()
        {
            base.OnResume();
            if (_receiver != null)
            {
                // The receiver is registered on every resume and unregistered on every pause, so
                // broadcasts are handled only while this screen is in the foreground.
                var filter = new IntentFilter();
                filter.AddAction("com.barcode.sendBroadcast");
                filter.AddAction("android.rfid.INPUT");
                RegisterReceiver(_receiver, filter);
            }
            // Foreground NFC dispatch is enabled only when the NFC permission is granted. OnPause
            // repeats the same check to decide whether to disable it.
            var result = PermissionChecker.CheckSelfPermission(this, Android.Manifest.Permission.Nfc); 
            if (result == (int)Permission.Granted)
            {
                SetupForegroundDispatch();
            }
        }

        protected override void OnPause()
        {
            if (_receiver != null)
            {
                UnregisterReceiver(_receiver);
            }
            var result = PermissionChecker.CheckSelfPermission(this, Android.Manifest.Permission.Nfc);
            if (_nfcAdapter != null && result == (int)Permission.Granted)
            {
                _nfcAdapter.DisableForegroundDispatch(this);
            }
            // Teardown happens before base.OnPause, the reverse of OnResume, which calls the base
            // method first.
            base.OnPause();
        }

        /// <summary>
        /// Caches the views that SetupTypefaces and BindControls use, so these lookups must run
        /// before either of them.
        /// </summary>
        public override void InitializeControls()
        {
            base.InitializeControls();
            _statusText = FindViewById<TextView>(Resource.Id.text_status);
            _intervalDurationText = FindViewById<TextView>(Resource.Id.text_interval_duration);
            _occupiedText = FindViewById<TextView>(Resource.Id.text_occupied);
            _freeText = FindViewById<TextView>(Resource.Id.text_free);
            _waitingText = FindViewById<TextView>(Resource.Id.text_waiting);
            _occupiedNumber = FindViewById<TextView>(Resource.Id.text_occupied_number);
            _freeNumber = FindViewById<TextView>(Resource.Id.text_free_number);
            _waitingNumber = FindViewById<TextView>(Resource.Id.text_waiting_number);
            _addVisitorText = FindViewById<TextView>(Resource.Id.text_add_visitor);
            _endServiceText = FindViewById<TextView>(Resource.Id.text_end_service);
            _loadBar = FindViewById<ProgressBar>(Resource.Id.load_bar);
            SetupTypefaces();
        }

        private void SetupTypefaces()
        {
            _statusText.ApplyTypeface(Font.RobotoMedium);
            _intervalDurationText.ApplyTypeface(Font.RobotoMedium);
            _occupiedText.ApplyTypeface(Font.RobotoRegular);
            _freeText.ApplyTypeface(Font.RobotoRegular);
            _waitingText.ApplyTypeface(Font.RobotoRegular);
            _occupiedNumber.ApplyTypeface(Font.RobotoMedium);
            _freeNumber.ApplyTypeface(Font.RobotoMedium);
            _waitingNumber.ApplyTypeface(Font.RobotoMedium);
            _addVisitorText.ApplyTypeface(Font.RobotoBold);
            _endServiceText.ApplyTypeface(Font.RobotoBold);
        }

        public override void BindControls()
        {
            // The activity title is copied once from the frame's text, not bound, so it does not
            // follow later changes.
            Title = ViewModel.Title.Text;
            _statusText.BindFrame(ViewModel.StatusText);
            _intervalDurationText.BindFrame(ViewModel.IntervalDuration);
            _freeText.BindFrame(ViewModel.FreePlacesText);
            _waitingText.BindFrame(ViewModel.WaitingPlacesText);
            _occupiedText.BindFrame(ViewModel.OccupiedPlacesText);
            _occupiedNumber.BindFrame(ViewModel.OccupiedPlacesNumber);
            _freeNumber.BindFrame(ViewModel.FreePlacesNumber);
            _waitingNumber.BindFrame(ViewModel.WaitingPlacesNumber);
            this.BindFrameToChildView(Resource.Id.button_add_visitor, ViewModel.AddVisitorButton);
            this.BindFrameToChildView(Resource.Id.button_end_service, ViewModel.StopServiceButton);
            this.BindFrameToChildView(Resource.Id.end_service_load_indicator, ViewModel.StopServiceLoadingIndicator);
            // Button labels are copied once, so later changes to the frames' Text do not reach
            // these labels.
            _addVisitorText.Text = ViewModel.AddVisitorButton.Text;
            _endServiceText.Text = ViewModel.StopServiceButton.Text;
            // The list adapter builds each item as a new VisitorCell, and builds section headers
            // through CreateSectionHeaderViewFunc.
            this.BindFrameToChildView(Resource.Id.list_visitors, ViewModel.Visitors.WithAdapter(adapter =>
            {
                adapter.CreateCellViewFunc = type => new VisitorCell(this);
                adapter.CreateSectionHeaderViewFunc = CreateSectionHeaderViewFunc;
            }));
            _loadBar.BindFrame(ViewModel.LoadingIndicator);
        }

        public void OpenVisitorInfoPage(VisitorInfoPageVM viewModel)
        {
            ShowActivity(typeof(VisitorInfoActivity), viewModel);
        }

        public void OpenAddVisitorPage(EnterVisitorCodePageVM viewModel)
        {
            ShowActivity(typeof(EnterVisitorCodeActivity), viewModel);
        }

        /// <summary>
        /// Volume-down is taken over to start a camera scan, and returning true consumes the key;
        /// every other key goes to the base handling.
        /// </summary>
        public override bool OnKeyDown(Keycode keyCode, KeyEvent e)
        {
            if (keyCode == Keycode.VolumeDown)
            {
                CheckCameraPermission();
                return true;
            }
            return base.OnKeyDown(keyCode, e);
        }

        /// <summary>
        /// Because this is async void, the permission prompt and scan run after OnKeyDown has
        /// returned. The permission is requested on the topmost activity, and the scan starts only
        /// if it is granted.
        /// </summary>
        private async void CheckCameraPermission()
        {
            if (!await PermissionManager.TryGetPermissionAsync(new[]
            {
                Android.Manifest.Permission.Camera,
                
            }, BeaconMonitoringApplication.TopmostActivity))
            {
                return;
            }
            ScanBarcodeByCamera();
        }

        /// <summary>
        /// Initializes the scanner with the Application on every call, then waits for one scan. The
        /// text goes to OnBarcodeScanned only when a result comes back; a null result sends
        /// nothing.
        /// </summary>
        public async void ScanBarcodeByCamera()
        {
            try
            {
                MobileBarcodeScanner.Initialize(Application);

                var scanner = new MobileBarcodeScanner();

                var result =  await scanner.Scan();
                if (result != null)
                {
                    ViewModel.OnBarcodeScanned?.Invoke(result.Text);
                }
                
            }
            catch (Exception)
            {
            }
        }

        public void ShowCheckInPage(CheckInPageVM viewModel)
        {
            ShowActivity(typeof(CheckInActivity), viewModel);
        }

        /// <summary>
        /// Section headers reuse the visitor list item layout. A null or empty header text hides
        /// its text view, but the row view is still returned.
        /// </summary>
        private View CreateSectionHeaderViewFunc(String text)
        {
            var view = View.Inflate(this, Resource.Layout.view_visitor_list_item, null);
            var textView = view.FindViewById<TextView>(Resource.Id.text_name);
            textView.ApplyTypeface(Font.RobotoMedium);
            textView.Text = text;
            if (text.IsNullOrEmpty())
            {
                textView.Visibility = ViewStates.Gone;
            }
            return view;

        }
        /// <summary>
        /// Pulses the interval text twice through 18, 16, 18, 16, passing 250 as the second
        /// argument. Each step is awaited, so the resizes never overlap; callers do not wait for
        /// the animation.
        /// </summary>
        public async void AnimateTimer()
        {
            await _intervalDurationText.ResizeTextAsync(18, 250);
            await _intervalDurationText.ResizeTextAsync(16, 250);
            await _intervalDurationText.ResizeTextAsync(18, 250);
            await _intervalDurationText.ResizeTextAsync(16, 250);
        }

        /// <summary>
        /// Cancels any alert still showing before building the new one, so messages replace each
        /// other instead of stacking. SetCancelable(false) means only the Ok button closes it.
        /// </summary>
        public void ShowMessage(String message)
        {
            _dialog?.Cancel();
            var builder = new AlertDialog.Builder(this);
            builder.SetMessage(message);
            builder.SetCancelable(false);
            builder.SetPositiveButton("Ok", (sender, e) => { });
            _dialog = builder.Create();
            _dialog.Show();
        }

        
        /// <summary>
        /// Handles only the PermissionManager request id, and starts the camera scan when every
        /// result in grantResults is Granted.
        /// </summary>
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            if (requestCode == PermissionManager.RequestPermissionId)
            {
                if (grantResults.Select(result => (int) result).All(result => result == (int)Permission.Granted))
                {
                    ScanBarcodeByCamera();
                }
            }
        }

        public void Notify(string message)
        {
            Toast.MakeText(this, message, ToastLength.Long).Show();
        }

        /// <summary>
        /// The filters cover tag, NDEF and tech discovery. The PendingIntent reopens this activity
        /// with SingleTop, so a tag is delivered to OnNewIntent instead of starting a new instance.
        /// </summary>
        private void SetupForegroundDispatch()
        {
            var ndef = new IntentFilter(NfcAdapter.ActionTagDiscovered);
            var ndefDetected = new IntentFilter(NfcAdapter.ActionNdefDiscovered);
            var techDetected = new IntentFilter(NfcAdapter.ActionTechDiscovered);
            IntentFilter[] filters = { ndef, ndefDetected, techDetected };
            
            var intent = new Intent(this, GetType()).AddFlags(ActivityFlags.SingleTop);
            var pendingIntent = PendingIntent.GetActivity(this, 0, intent, 0);
            _nfcAdapter?.EnableForegroundDispatch(this, pendingIntent, filters, null);
        }

        protected override void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);

            if (intent == null)
            {
                return;
            }
            // Only intents carrying a Tag extra matter. The tag id bytes become a hex string that
            // completes the pending ScanNfcCard task. With no pending task, the tag is ignored,
            // and TrySetResult does nothing on a task that has already finished.
            var tag = intent.GetParcelableExtra(NfcAdapter.ExtraTag) as Tag;
            
            if (tag != null)
            {
                var id = tag.GetId().ByteArrayToHexString();
                _tcs?.TrySetResult(id);
            }
        }
        /// <summary>
        /// Cancels any earlier unfinished request, so its awaiter sees a cancellation, then returns
        /// a fresh task. That task ends only when OnNewIntent receives a tag or this method is
        /// called again.
        /// </summary>
        public Task<string> ScanNfcCard()
        {
            _tcs?.TrySetCanceled();
            _tcs = null;
            _tcs = new TaskCompletionSource<string>();
            return _tcs.Task;
        }

        public void ShowTerminalPage(TerminalPageVM viewModel)
        {
            ShowActivity(typeof(TerminalPageActivity), viewModel);
        }

        /// <summary>
        /// If dismissing the previous dialog throws, the exception is reported and the new dialog
        /// still replaces it.
        /// </summary>
        public void ShowTerminalPaperRollOut(TerminalPaperRollOutPageVM viewModel)
        {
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

        /// <summary>
        /// Follows the same replace-the-previous pattern as ShowTerminalPaperRollOut, but a failed
        /// dismiss is ignored without reporting. SetCancelable(true) lets the user close the
        /// confirmation.
        /// </summary>
        public void ShowConfirmation(ConfirmationPageVM viewModel)
        {
            try
            {
                _confirmationDialog?.Dismiss();
            }
            catch (Exception)
            {
                // ignored
            }
            _confirmationDialog = new ConfirmationDialog(this, viewModel);
            _confirmationDialog.SetCancelable(true);
            ShowDialog(_confirmationDialog);
        }
    }
}
