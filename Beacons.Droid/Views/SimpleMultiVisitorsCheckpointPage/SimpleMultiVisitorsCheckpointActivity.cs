/*
 * Hosts a checkpoint screen whose controls are bound to a SimpleMultiVisitorsCheckpointPageVM,
 * which another page hands over through ViewModelTransactionManager under a transitionId extra.
 * While resumed, codes reach the view model from a barcode broadcast receiver or from the camera.
 * Depending on ContiniousScanIsEnabled, the camera runs either as an embedded continuous scanner
 * or as a one-shot scan started with volume-down. NFC tags arrive through foreground dispatch and
 * complete the task handed out by ScanNfcCard. OnPause undoes the receiver, dispatch and scanner
 * that OnResume set up, and OnDestroy unbinds and removes the stored view model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Nfc;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using AndroidX.Core.Content;
using AndroidX.Fragment.App;
using Beacons.Core.Extentions;
using Beacons.Core.ViewModels.SimpleMultiVisitorsCheckpointPage;
using Beacons.Droid.DroidServices.Receivers;
using Beacons.Droid.Extension;
using Beacons.Droid.Views.CheckpointMonitoringSettings;
using Beacons.Droid.Views.TerminalPaperRollOutPage;
using EnCore.Presentation;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using ZXing.Mobile;
using static Android.Nfc.NfcAdapter;

namespace Beacons.Droid.Views.SimpleMultiVisitorsCheckpointPage
{
    [Activity(Theme = "@style/Theme.BeaconMonitor.Main", ScreenOrientation = ScreenOrientation.Portrait, ConfigurationChanges = ConfigChanges.KeyboardHidden | ConfigChanges.Orientation | ConfigChanges.ScreenSize, LaunchMode = LaunchMode.SingleTop)]
    public class SimpleMultiVisitorsCheckpointActivity : AppCompatActivity, ISimpleMultiVisitorsCheckpointPageView
    {

        /// <summary>
        /// Filled in InitializeControls and null until then, so SetupTypefaces and BindControls
        /// must run after it.
        /// </summary>
        TextView _startedAtText,
                 _startTime,
                 _runningForText,
                 _addVisitorText,
                 _endServiceText;

        FrameLayout _scannerLayout;
        RelativeLayout _errorLayoutContainer;
        BarcodeReceiver _barcodeReceiver;
        NfcAdapter _nfcAdapter;
        /// <summary>
        /// The latest already-in-service alert; it is cancelled before a new one is shown, so only
        /// one stays open.
        /// </summary>
        AndroidX.AppCompat.App.AlertDialog _dialog;
        /// <summary>
        /// Embedded continuous scanner created in ShowScanning; OnPause stops it and removes its
        /// fragment.
        /// </summary>
        ZXingScannerFragment _scannerFragment;
        /// <summary>
        /// Key under which this activity's view model is kept in ViewModelTransactionManager;
        /// OnDestroy removes that entry.
        /// </summary>
        Guid _uniqueTransitionId;
        SimpleMultiVisitorsCheckpointPageVM _viewModel;
        TerminalPaperRollOutPageDialog _terminalPaperRollOutDialog;
        Confirmation.ConfirmationDialog _confirmationDialog;
        /// <summary>
        /// Pending NFC read created by ScanNfcCard and completed with the tag id in OnNewIntent.
        /// </summary>
        System.Threading.Tasks.TaskCompletionSource<string> _tcs;


        /// <summary>
        /// Returns the field set by UpdateViewModel, which stays null when the launching intent
        /// carries no transitionId.
        /// </summary>
        public virtual SimpleMultiVisitorsCheckpointPageVM ViewModel
        {
            get
            {
                return _viewModel;
            }
        }

        public TextView IntervalDurationText { get; private set; }

        /// <summary>
        /// Layout inflated into the guessed-visitor container in OnCreate, nested inside the page
        /// layout.
        /// </summary>
        public int LayoutResource
        {
            get
            {
                return Resource.Layout.multiple_service_guessed_visitor_arrived;
            }
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.multiple_service_page_layout);

            var guessedLayout = FindViewById<LinearLayout>(Resource.Id.guessed_visitor_container); 
            AndroidX.Core.View.ViewCompat.SetElevation(FindViewById<View>(Resource.Id.view_shadow), 4f.DpToPx());
            // Inflated with a null root, so the layout's own root layout attributes are not
            // applied; explicit match-parent params are given here instead.
            guessedLayout.AddView(this.LayoutInflater.Inflate(LayoutResource, null), new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent));

            Window.SetSoftInputMode(SoftInput.AdjustUnspecified);

            if((int)Build.VERSION.SdkInt >= 21)
            {
                // The window must draw system bar backgrounds for the status bar color to take
                // effect.
                Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);
                Window.SetStatusBarColor(this.GetColorSafety(Resource.Color.arrivalStatusBarColor));
            }

            InitSupportActionBar();

            // Must run before the binding check, which is skipped when no view model was found.
            UpdateViewModel();

            // Order matters: controls are looked up before FrameBinder.Bind and bound to frames
            // after it, and all of this happens only once per activity instance.
            if (!FrameBinder.IsViewBinded(this) && ViewModel != null)
            {
                InitializeControls();

                FrameBinder.Bind(this, ViewModel);

                BindControls();
            }

            // Any exception from getting the adapter is reported and leaves _nfcAdapter null;
            // OnPause and SetupForegroundDispatch check for null before using it.
            try
            {
                _nfcAdapter = GetDefaultAdapter(this);
            }
            catch(Exception ex)
            {
                Crashes.TrackError(ex);
            }
        }

        private void InitSupportActionBar()
        {
            var toolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar);
            // With no toolbar in the layout, no support action bar or up button is set up.
            if (toolbar == null)
            {
                return;
            }
            SetSupportActionBar(toolbar);

            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetHomeButtonEnabled(true);
        }

        protected override void OnResume()
        {
            base.OnResume();

            // The laser receiver is registered only when continuous camera scanning is off. A new
            // receiver is made on each resume and unregistered in OnPause.
            if (!ViewModel.ContiniousScanIsEnabled.Exists)
            {
                _barcodeReceiver = new BarcodeReceiver(ViewModel.OnBarcodeScannedByLaser);
                if (_barcodeReceiver != null)
                {
                    // Broadcasts with either action go through BarcodeReceiver to the view model's
                    // OnBarcodeScannedByLaser.
                    var intentFilter = new IntentFilter();
                    intentFilter.AddAction("com.barcode.sendBroadcast");
                    intentFilter.AddAction("android.rfid.INPUT");
                    RegisterReceiver(_barcodeReceiver, intentFilter);
                }
                else
                {
                    Microsoft.AppCenter.Analytics.Analytics.TrackEvent("OnResume _barcodeReceiver == null");
                }
            }

            // Foreground dispatch is enabled only when the NFC permission is granted; OnPause
            // checks the same permission before disabling it.
            if (PermissionChecker.CheckSelfPermission(this, Android.Manifest.Permission.Nfc) == (int)Permission.Granted)
            {
                SetupForegroundDispatch();
            }

            // In continuous mode this asks for camera permission and starts a fresh embedded
            // scanner on each resume, since OnPause removed the previous one.
            ShowScanningIfNeeded();
        }

        protected override void OnPause()
        {
            base.OnPause();

            // A missing receiver, as happens when continuous mode was on at resume, is only logged
            // as an analytics event.
            if(_barcodeReceiver != null)
            {
                UnregisterReceiver(_barcodeReceiver);
                _barcodeReceiver = null;
            }
            else
            {
                Microsoft.AppCenter.Analytics.Analytics.TrackEvent("OnPause _barcodeReceiver == null");
            }
            
            if(_nfcAdapter != null && PermissionChecker.CheckSelfPermission(this, Android.Manifest.Permission.Nfc) == (int)Permission.Granted)
            {
                _nfcAdapter.DisableForegroundDispatch(this);
            }

            // The scanner is stopped and its fragment removed; a failing removal commit is
            // reported instead of thrown.
            if (_scannerFragment != null)
            {
                _scannerFragment.StopScanning();
                try 
                {
                    SupportFragmentManager.BeginTransaction().Remove(_scannerFragment).Commit();
                }
                catch(Exception ex)
                {
                    Crashes.TrackError(ex);
                }
            }
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Detaches the click handler added in BindControls; the field is null if binding never
            // ran.
            if(_errorLayoutContainer != null)
            {
                _errorLayoutContainer.Click -= _scannerLayout_Click;
            }
            FrameBinder.Unbind(this);
            // Removes the view model stored under this activity's transition id, whether the id
            // came from the intent or was created in UpdateViewModel.
            ViewModelTransactionManager.Remove(_uniqueTransitionId);
        }

        private void ShowScanningIfNeeded()
        {
            if(ViewModel.ContiniousScanIsEnabled.Exists)
            {
               CheckCameraPermission();
            }
        }

        private void ShowScanning()
        {
            try
            {
                _scannerFragment = new ZXingScannerFragment();
                // The fragment replaces whatever sits in scanner_layout under the ZXINGFRAGMENT
                // tag, and scanning starts right after the commit; each decoded text goes to
                // OnBarcodeScannedByCamera.
                SupportFragmentManager.BeginTransaction().Replace(Resource.Id.scanner_layout, _scannerFragment, "ZXINGFRAGMENT").Commit();
                _scannerFragment.StartScanning((result) =>
                {
                    // Notify Activity User Interface Thread
                    RunOnUiThread(() =>
                    {
                        ViewModel?.OnBarcodeScannedByCamera?.Invoke(result.Text);
                    });
                });
            }
            catch(Exception ex)
            {
                Crashes.TrackError(ex);
            }
           
        }

        public override bool OnKeyDown([GeneratedEnum] Keycode keyCode, KeyEvent e)
        {
            // Volume-down starts a one-shot camera scan only outside continuous mode, and
            // returning true consumes the key; all other keys go to the base handler.
            if (!ViewModel.ContiniousScanIsEnabled.Exists)
            {
                if (keyCode == Keycode.VolumeDown)
                {
                    CheckCameraPermission();
                    return true;
                }
            }
            return base.OnKeyDown(keyCode, e);
        }

        /// <summary>
        /// This is async void, so exceptions are caught here, because nothing awaits the method.
        /// Once permission is granted, the mode picks between the embedded scanner and a one-shot
        /// scan. OnRequestPermissionsResult makes the same choice when a request with
        /// PermissionManager.RequestPermissionId completes.
        /// </summary>
        private async void CheckCameraPermission()
        {
            try
            {
                var permissions = new string[] { Android.Manifest.Permission.Camera };

                if (await PermissionManager.TryGetPermissionAsync(permissions, this))
                {
                    if (ViewModel.ContiniousScanIsEnabled.Exists)
                    {
                        ShowScanning();
                    }
                    else
                    {
                        ScanBarcodeByCamera();
                    }
                }
            }
            catch(Exception ex)
            {
                Crashes.TrackError(ex);
            }
        }

        public async void ScanBarcodeByCamera()
        {
            try
            {
                var result = await new MobileBarcodeScanner().Scan();
                // A null result ends the scan without notifying the view model.
                if (result != null)
                {
                    ViewModel?.OnBarcodeScannedByCamera?.Invoke(result.Text);
                }
            }
            catch(Exception ex)
            {
                Crashes.TrackError(ex);
            }
           
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            // Only answers to PermissionManager's request id are handled, and every requested
            // permission must be granted; an empty grantResults counts as granted because All is
            // true on an empty sequence.
            if (requestCode == PermissionManager.RequestPermissionId)
            {
                var results = grantResults.Select(result => (int)result);

                bool granted = results.All(result => result == (int)Permission.Granted);

                if (granted)
                {
                    if (ViewModel.ContiniousScanIsEnabled.Exists)
                    {
                        ShowScanning();
                    }
                    else
                    {
                        ScanBarcodeByCamera();
                    }
                }
            }
        }

        /// <summary>
        /// Pulses the interval text twice: four resizes (26, 24, 26, 24) run one after another,
        /// each awaited before the next starts.
        /// </summary>
        public async void AnimateTimer()
        {
            await IntervalDurationText.ResizeTextAsync(26, 250);
            await IntervalDurationText.ResizeTextAsync(24, 250);


            await IntervalDurationText.ResizeTextAsync(26, 250);
            await IntervalDurationText.ResizeTextAsync(24, 250);
        }

        public void OpenAddVisitorPage(Core.ViewModels.EnterVisitorCodePage.EnterVisitorCodePageVM viewModel)
        {
            ShowActivity(typeof(EnterVisitorCodePage.EnterVisitorCodeActivity), viewModel);
        }

        public void ShowAlreadyInServiceMessage(string message)
        {
            // Any earlier alert is cancelled first, and no new dialog is built while the activity
            // is finishing.
            _dialog?.Cancel();

            if (!this.IsFinishing)
            {
                var builder = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
                builder.SetMessage(message);
                builder.SetCancelable(false);

                // The Ok button only closes the alert; SetCancelable(false) blocks closing it with
                // back or an outside touch.
                builder.SetPositiveButton("Ok", (sender, e) =>
                {
                });
                _dialog = builder.Create();
                _dialog.Show();
            }
        }

        public void ShowTerminalPage(Core.ViewModels.TerminalPage.TerminalPageVM viewModel)
        {
            ShowActivity(typeof(TerminalPage.TerminalPageActivity), viewModel);
        }

        public void ShowTerminalPaperRollOut(Core.ViewModels.TerminalPaperRollOutPage.TerminalPaperRollOutPageVM viewModel)
        {

            // A failure dismissing the old dialog is reported and does not stop the new one from
            // being shown.
            try
            {
                _terminalPaperRollOutDialog?.Dismiss();
            }
            catch (Exception ex)
            {
                ex.ReportIfNeededAndContinue();
            }

            _terminalPaperRollOutDialog = new TerminalPaperRollOutPageDialog(this, viewModel);
            ShowDialog(_terminalPaperRollOutDialog);
        }

        public void ShowConfirmation(Core.ViewModels.Confirmation.ConfirmationPageVM viewModel)
        {
            // Unlike the paper roll-out dialog, a failing dismiss here is swallowed without a
            // report.
            try
            {
                _confirmationDialog?.Dismiss();
            }
            catch(Exception)
            {
                //do nothing
            }
            _confirmationDialog = new Confirmation.ConfirmationDialog(this, viewModel);
            _confirmationDialog.SetCancelable(true);
            ShowDialog(_confirmationDialog);
        }

        public void ShowDialog(Android.App.Dialog dialog)
        {
            // A null dialog is ignored.
            if(dialog is null)
            {
                return;
            }

            dialog.Show();
        }

        public void ShowChat(Core.ViewModels.ChatPage.ChatPageVM viewModel)
        {
            ShowActivity(typeof(ChatPage.ChatActivity), viewModel);
        }

        public void ShowSettings(Core.ViewModels.CheckpointMonitoringSettings.CheckpointMonitoringSettingsPageVM viewModel)
        {
            ShowActivity(typeof(CheckpointMonitoringSettings.CheckpointMonitoringSettingsActivity), viewModel);
        }

        public void ShowActivity(Type activityType, IPageVM viewModel)
        {
            // With a view model, a new Guid goes into the intent as transitionId and the view
            // model is stored under it with the target type, so the started activity can fetch it
            // the way UpdateViewModel does here. Without one, the target starts with no
            // transitionId.
            Intent intent = new Intent(this, activityType);

            if (viewModel != null)
            {
                var uniqueId = Guid.NewGuid();
                intent.PutExtra("transitionId", uniqueId.ToString());
                ViewModelTransactionManager.Add(uniqueId, activityType, viewModel);
            }

            StartActivity(intent);
        }

        /// <summary>
        /// Sets up the foreground dispatch.
        /// </summary>
        private void SetupForegroundDispatch()
        {
            // Intercepts tag, NDEF and technology discoveries while this activity is in front; no
            // tech lists are passed.
            var tagDetected = new IntentFilter("android.nfc.action.TAG_DISCOVERED");
            var ndefDetected = new IntentFilter("android.nfc.action.NDEF_DISCOVERED");
            var techDetected = new IntentFilter("android.nfc.action.TECH_DISCOVERED");
            var intentFilters = new IntentFilter[] { tagDetected, ndefDetected, techDetected };

            // SingleTop, together with the activity's SingleTop launch mode, delivers the tag to
            // this instance's OnNewIntent instead of starting a new activity.
            var intent = new Intent(this, GetType()).AddFlags(ActivityFlags.SingleTop);
            var pendingIntent = PendingIntent.GetActivity(this, 0, intent, 0);

            if(_nfcAdapter != null)
            {
                _nfcAdapter.EnableForegroundDispatch(this, pendingIntent, intentFilters, null);
            }
        }

        protected override void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);

            if (intent == null)
            {
                return;
            }


            // Only intents carrying an NFC tag are handled. The tag id is turned into a hex string
            // and completes the pending ScanNfcCard task; tags that arrive with no pending or
            // already completed request are dropped.
            if (intent.GetParcelableExtra(NfcAdapter.ExtraTag) is Android.Nfc.Tag nfcTag)
            {
                var ident = nfcTag.GetId().ByteArrayToHexString();
                _tcs?.TrySetResult(ident);
            }
        }

        public System.Threading.Tasks.Task<string> ScanNfcCard()
        {
            // A new read cancels any still-pending one, so an earlier awaiter sees a cancellation;
            // the returned task completes with the next tag that reaches OnNewIntent.
            _tcs?.TrySetCanceled();
            _tcs = null;
            _tcs = new System.Threading.Tasks.TaskCompletionSource<string>();
            return _tcs.Task;
        }

        #region ActionBar
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.menu_action_bar_with_back_and_settings, menu);

            return true;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {

                // Home, the up arrow enabled in InitSupportActionBar, acts like the back button.
                case Android.Resource.Id.Home:
                    {
                        OnBackPressed();
                        return true;
                    }
                case Resource.Id.settings:
                    {
                        // Runs the view model's ShowSettings command only if it has an Execute
                        // action.
                        ViewModel.ShowSettings.Execute?.Invoke();
                        return true;
                    }

            }
            return base.OnOptionsItemSelected(item);
        }
        #endregion


        private void UpdateViewModel()
        {
            // A transitionId extra means another page stored the view model under that id, and a
            // malformed id makes Guid.Parse throw. Without the extra, an existing view model is
            // registered under a new id so OnDestroy has an entry to remove.
            if(Intent != null && Intent.Extras != null && !Intent.Extras.IsEmpty && Intent.Extras.ContainsKey("transitionId"))
            {
                _uniqueTransitionId = Guid.Parse(Intent.Extras.GetString("transitionId"));
                _viewModel = ViewModelTransactionManager.Get<SimpleMultiVisitorsCheckpointPageVM>(_uniqueTransitionId);
            }else
            {
                if (ViewModel != null)
                {
                    _uniqueTransitionId = Guid.NewGuid();
                    ViewModelTransactionManager.Add(_uniqueTransitionId, this.GetType(), ViewModel);
                }
                return;
            }
        }

        /// <summary>
        /// Must run before BindControls and SetupTypefaces, which read the fields filled here.
        /// </summary>
        public void InitializeControls()
        {
            _startedAtText = FindViewById<TextView>(Resource.Id.service_started_at_text);
            _startTime = FindViewById<TextView>(Resource.Id.start_at_time);
            _runningForText = FindViewById<TextView>(Resource.Id.running_for_text);
            IntervalDurationText = FindViewById<TextView>(Resource.Id.running_for_time);
            _addVisitorText = FindViewById<TextView>(Resource.Id.add_visitor_text);
            _endServiceText = FindViewById<TextView>(Resource.Id.end_service_text);
            _scannerLayout = FindViewById<FrameLayout>(Resource.Id.scanner_layout);

            SetupTypefaces();
           
        }

        public void BindControls()
        {

            // The title text is copied once, not bound.
            Title = ViewModel.Title.Text;

            _startedAtText.BindFrame(ViewModel.StartedAtText);
           
            _startTime.BindFrame(ViewModel.StartTime);

            _runningForText.BindFrame(ViewModel.RunningForText);
            
            IntervalDurationText.BindFrame(ViewModel.IntervalDuration);
            
            this.FindViewById(Resource.Id.add_visitor_button)?.BindFrame(ViewModel.SearchVisitorButton);
           
            this.FindViewById(Resource.Id.end_service_button)?.BindFrame(ViewModel.StopServiceButton);

            // Button captions are copied once from the frames' Text, while the buttons themselves
            // are bound to the frames.
            _addVisitorText.Text = ViewModel.SearchVisitorButton.Text;
            _endServiceText.Text = ViewModel.StopServiceButton.Text;

            this.FindViewById(Resource.Id.no_visitor_text)?.BindFrame(ViewModel.NobodyComingText);


            this.FindViewById(Resource.Id.visitor_arrived_csv)?.BindFrame(ViewModel.NewVisitor);


            this.FindViewById(Resource.Id.visitor_time)?.BindFrame(ViewModel.NewVisitor.TimeMessage);
            this.FindViewById(Resource.Id.persons_count)?.BindFrame(ViewModel.NewVisitor.PersonsCount);
            this.FindViewById(Resource.Id.reserved_time_slot)?.BindFrame(ViewModel.NewVisitor.ReservedTimeSlot);


            this.FindViewById(Resource.Id.value_text)?.BindFrame(ViewModel.NewVisitor.Code);

            this.FindViewById(Resource.Id.accept_button)?.BindFrame(ViewModel.NewVisitor.AcceptButton);
            this.FindViewById(Resource.Id.decline_button)?.BindFrame(ViewModel.NewVisitor.DeclineButton);

            // These captions are also copied once; FindViewById's result is used without a null
            // check, unlike the bound views above.
            FindViewById<TextView>(Resource.Id.accept_text).Text = ViewModel.NewVisitor.AcceptButton.Text;
            FindViewById<TextView>(Resource.Id.decline_text).Text = ViewModel.NewVisitor.DeclineButton.Text;

            this.FindViewById(Resource.Id.error_panel)?.BindFrame(ViewModel.ErrorPanel);

            this.FindViewById(Resource.Id.error_title_text)?.BindFrame(ViewModel.ErrorPanel.ErrorTitle);

            this.FindViewById(Resource.Id.error_text)?.BindFrame(ViewModel.ErrorPanel.ErrorText);

            this.FindViewById(Resource.Id.server_error_text)?.BindFrame(ViewModel.ErrorPanel.ServerErrorText);

            this.FindViewById(Resource.Id.chat_button)?.BindFrame(ViewModel.NewVisitor.ChatButton);

            FindViewById<TextView>(Resource.Id.chat_text).Text = ViewModel.NewVisitor.ChatButton.Text;

            // The scanner container is bound to the continuous-scan frame that also decides the
            // scanning mode.
            _scannerLayout.BindFrame(ViewModel.ContiniousScanIsEnabled);
            
            this.FindViewById(Resource.Id.loading_indicator)?.BindFrame(ViewModel.LoadingIndicator);

            _errorLayoutContainer = FindViewById<RelativeLayout>(Resource.Id.error_layout);
            // Clicks on the error layout invoke the view model's ClickOutside; OnDestroy detaches
            // this handler.
            _errorLayoutContainer.Click += _scannerLayout_Click;

            this.FindViewById(Resource.Id.textPhone)?.BindFrame(ViewModel.NewVisitor.Name);

            this.FindViewById(Resource.Id.textBirthday)?.BindFrame(ViewModel.NewVisitor.Name);

            this.FindViewById(Resource.Id.cardLanguage)?.BindFrame(ViewModel.NewVisitor.Language);
        }

        private void _scannerLayout_Click(object sender, EventArgs e)
        {
            ViewModel.ClickOutside?.Invoke();
        }

        /// <summary>
        /// Sets fonts on the fields filled by InitializeControls and on other views by id, so it
        /// must run after those lookups.
        /// </summary>
        void SetupTypefaces()
        {
            _startedAtText.ApplyTypeface(Font.RobotoMedium);

            IntervalDurationText.ApplyTypeface(Font.RobotoRegular);

            _runningForText.ApplyTypeface(Font.RobotoMedium);

            _startTime.ApplyTypeface(Font.RobotoRegular);

            _addVisitorText.ApplyTypeface(Font.RobotoBold);

            _endServiceText.ApplyTypeface(Font.RobotoBold);

            this.ApplyTypeface(Resource.Id.no_visitor_text, Font.RobotoMedium);

            this.ApplyTypeface(Resource.Id.visitor_time, Font.RobotoBold);

            this.ApplyTypeface(Resource.Id.persons_count, Font.RobotoRegular);

            this.ApplyTypeface(Resource.Id.reserved_time_slot, Font.RobotoRegular);


            this.ApplyTypeface(Resource.Id.value_text, Font.RobotoRegular);

            this.ApplyTypeface(Resource.Id.textPhone, Font.RobotoRegular);

            this.ApplyTypeface(Resource.Id.accept_text, Font.RobotoBold);

            this.ApplyTypeface(Resource.Id.decline_text, Font.RobotoBold);

            this.ApplyTypeface(Resource.Id.chat_text, Font.RobotoBold);

            this.ApplyTypeface(Resource.Id.error_title_text, Font.RobotoBold);

            this.ApplyTypeface(Resource.Id.error_text, Font.RobotoMedium);

            this.ApplyTypeface(Resource.Id.server_error_text, Font.RobotoMedium);


        }
    }
}
