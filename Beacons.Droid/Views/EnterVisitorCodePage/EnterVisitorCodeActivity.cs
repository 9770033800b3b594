/*
 * Collects a visitor code from several sources and passes it to EnterVisitorCodePageVM. The
 * sources are a numeric keypad with a list of suggested codes, broadcast barcode/RFID readers, NFC
 * tags, and the camera. The list header holds the four code digit views, which are created inside
 * the adapter callback and then styled and bound. The broadcast receiver and NFC foreground
 * dispatch are switched on in OnResume and off in OnPause, so they only deliver input while the
 * page is in front. NFC reads are handed out through a TaskCompletionSource that ScanNfcCard
 * creates and OnNewIntent completes. Check-in, position-info and already-in-service results are
 * shown as further activities or a dialog.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Nfc;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Beacons.Core.ViewModels.CheckInPage;
using Beacons.Core.ViewModels.EnterVisitorCodePage;
using Beacons.Core.ViewModels.PositionInfo;
using Beacons.Droid.DroidServices.Receivers;
using Beacons.Droid.Extension;
using Beacons.Droid.Others;
using Beacons.Droid.Views.CheckInPage;
using Beacons.Droid.Views.PositionInfo;
using Beacons.Droid.Views.Controllers;
using EnCore.Presentation;
using EnCore.Presentation.Bindings;
using System;
using System.Extentions;
using AndroidX.Core.Content;
using AndroidX.RecyclerView.Widget;
using System.Threading.Tasks;
using System.Linq;
using Beacons.Core.Extentions;
using ZXing.Mobile;
using ZXing;
using Beacons.Droid.Views._base;

namespace Beacons.Droid.Views.EnterVisitorCodePage
{
    /// <summary>
    /// SingleTask plus the SingleTop pending intent used for NFC dispatch make tag scans arrive in
    /// this same instance through OnNewIntent.
    /// </summary>
    [Activity(ScreenOrientation = ScreenOrientation.Portrait,
        Theme = "@style/Theme.BeaconMonitor.Main",
        ConfigurationChanges = ConfigChanges.KeyboardHidden | ConfigChanges.Orientation | ConfigChanges.ScreenSize,
        LaunchMode = LaunchMode.SingleTask)]
    public class EnterVisitorCodeActivity : BindableActivity<EnterVisitorCodePageVM>, IEnterCodeVisitorPageView
    {
        /// <summary>
        /// Null when the device has no NFC adapter or when OnCreate's setup threw; every use is
        /// guarded.
        /// </summary>
        NfcAdapter _nfcAdapter;
        /// <summary>
        /// The header views below are assigned only inside the adapter's header callback in
        /// InitializeControls, not by FindViewById on the activity.
        /// </summary>
        public TextView FirstTextView { get; private set; }
        public TextView SecondTextView { get; private set; }
        public TextView ThirdTextView { get; private set; }
        public TextView FourthTextView { get; private set; }

        public RelativeLayout FirstDivider { get; private set; }
        public RelativeLayout SecondDivider { get; private set; }
        public RelativeLayout ThirdDivider { get; private set; }
        public RelativeLayout FourthDivider { get; private set; }

        public View HeaderView { get; private set; }
        public RelativeLayout ContainerLayout { get; private set; }


        public RelativeLayout FirstLayout { get; private set; }
        public RelativeLayout SecondLayout { get; private set; }
        public RelativeLayout ThirdLayout { get; private set; }
        public RelativeLayout FourthLayout { get; private set; }

        public NumericLayout NumericLayout { get; private set; }

        public RecyclerView CodesRecyclerView { get; private set; }

        public TextView CodeHint { get; private set; }

        ProgressBar _loadBar;
        TextView _wrongCode;
        AlertDialog _dialog;

        BarcodeReceiver _receiver;

        /// <summary>
        /// Holds the one pending NFC read. It is null until ScanNfcCard is called and stays
        /// completed after a tag arrives until the next ScanNfcCard call replaces it.
        /// </summary>
        TaskCompletionSource<string> _tcs;

        public override int LayoutResource => Resource.Layout.activity_enter_visitor_code;

        public override ConnectionLostNotificationView ConnectionLostNotification => FindViewById<ConnectionLostNotificationView>(Resource.Id.connectionLostNotificationView);

        public override void InitializeControls()
        {
            base.InitializeControls();

            _loadBar = FindViewById<ProgressBar>(Resource.Id.progressBar);
            NumericLayout = FindViewById<NumericLayout>(Resource.Id.layout_numeric);
            CodesRecyclerView = FindViewById<RecyclerView>(Resource.Id.recycler_codes);
            // The list shows PossibleCodesItems in sections. Its header carries the code entry
            // digits, each section gets a CodesSectionHeaderView, and each item gets a CodeCell.
            CodesRecyclerView.WithAdapter(ViewModel.PossibleCodesItems, x =>
            {
                x.CreateCellViewFunc = (type) =>
                {
                    return new CodeCell(this);
                };
                x.CreateTableHeaderViewFunc = () =>
                {
                    // The header view is inflated here and its child views are kept in the public
                    // properties, so the rest of the activity can reach the digit views through
                    // the list header.
                    HeaderView = View.Inflate(this, Resource.Layout.first_code_cell, null);
                    ContainerLayout = HeaderView.FindViewById<RelativeLayout>(Resource.Id.container_layout);
                    CodeHint = HeaderView.FindViewById<TextView>(Resource.Id.code_hint);
                    FirstTextView = HeaderView.FindViewById<TextView>(Resource.Id.first_text_view);
                    SecondTextView = HeaderView.FindViewById<TextView>(Resource.Id.second_text_view);
                    ThirdTextView = HeaderView.FindViewById<TextView>(Resource.Id.third_text_view);
                    FourthTextView = HeaderView.FindViewById<TextView>(Resource.Id.fourth_text_view);

                    FirstDivider = HeaderView.FindViewById<RelativeLayout>(Resource.Id.first_divider);
                    SecondDivider = HeaderView.FindViewById<RelativeLayout>(Resource.Id.second_divider);
                    ThirdDivider = HeaderView.FindViewById<RelativeLayout>(Resource.Id.third_divider);
                    FourthDivider = HeaderView.FindViewById<RelativeLayout>(Resource.Id.fourth_divider);

                    FirstLayout = HeaderView.FindViewById<RelativeLayout>(Resource.Id.layout_first);
                    SecondLayout = HeaderView.FindViewById<RelativeLayout>(Resource.Id.layout_second);
                    ThirdLayout = HeaderView.FindViewById<RelativeLayout>(Resource.Id.layout_third);
                    FourthLayout = HeaderView.FindViewById<RelativeLayout>(Resource.Id.layout_fourth);

                    _wrongCode = HeaderView.FindViewById<TextView>(Resource.Id.wrong_code);

                    return HeaderView;
                };
                x.CreateSectionHeaderViewFunc = (category) =>
                {
                    return new CodesSectionHeaderView(this);
                };
                x.BindSectionHeaderViewAction = (view, category) =>
                {
                    (view as CodesSectionHeaderView).Text = category;
                };
                // A footer with blank text adds a short empty row after the last code.
                x.CreateTableFooterViewFunc = () =>
                {
                    return new TextView(this)
                    {
                        Text = "    "
                    };
                };
            });
            // Dereferences header fields, so it needs the header callback above to have produced
            // the header by this point.
            SetupTypefaces();
        }

        private void SetupTypefaces()
        {
            FirstTextView.ApplyTypeface(Font.RobotoMedium);
            SecondTextView.ApplyTypeface(Font.RobotoMedium);
            ThirdTextView.ApplyTypeface(Font.RobotoMedium);
            FourthTextView.ApplyTypeface(Font.RobotoMedium);
            CodeHint.ApplyTypeface(Font.RobotoMedium);
            _wrongCode.ApplyTypeface(Font.RobotoMedium);
        }

        public override void BindControls()
        {
            _loadBar.BindFrame(ViewModel.LoadingIndicator);
            FirstTextView.BindFrame(ViewModel.FirstTextFrame);
            SecondTextView.BindFrame(ViewModel.SecondTextFrame);
            ThirdTextView.BindFrame(ViewModel.ThirdTextFrame);
            FourthTextView.BindFrame(ViewModel.FourthTextFrame);
            CodeHint.BindFrame(ViewModel.CodeHint);
            NumericLayout.BindFrame(ViewModel.NumericFrameWithTips);
            _wrongCode.BindFrame(ViewModel.WrongCode);
            // The title is copied once as plain text, not bound, so later changes to
            // ViewModel.Title.Text do not reach it.
            Title = ViewModel.Title.Text;
        }

        public void Close()
        {
            Finish();
        }

        #region Lifecycle
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // If either step throws, the error is reported and the activity carries on without
            // that input source; the null checks in OnResume and OnPause cover a receiver that was
            // never created.
            try
            {
                _receiver = new BarcodeReceiver(ViewModel.OnBarcodeScanned);

                // Returns null on devices without NFC hardware.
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
                // Listens for both broadcast actions so barcode and RFID readers both reach the
                // same receiver built around ViewModel.OnBarcodeScanned.
                var intent = new IntentFilter();
                intent.AddAction("com.barcode.sendBroadcast");
                intent.AddAction("android.rfid.INPUT");
                // Registration here is paired with UnregisterReceiver in OnPause, so the receiver
                // is live only while the activity is resumed.
                RegisterReceiver(_receiver, intent);
            }

            // Foreground dispatch is only set up when the NFC permission is granted; OnPause
            // checks the same condition before disabling it.
            if (PermissionChecker.CheckSelfPermission(this, Android.Manifest.Permission.Nfc) == (int)Permission.Granted)
            {
                SetupForegroundDispatch();
            }
        }

        protected override void OnPause()
        {
            // Unregisters the receiver that OnResume registered under the same null check.
            if (_receiver != null)
            {
                UnregisterReceiver(_receiver);
            }

            if (_nfcAdapter != null &&
                PermissionChecker.CheckSelfPermission(this, Android.Manifest.Permission.Nfc) == (int)Permission.Granted)
            {
                _nfcAdapter.DisableForegroundDispatch(this);
            }

            base.OnPause();
        }
        #endregion

        #region NFC

        /// <summary>
        /// While resumed, routes tag, NDEF and tech discoveries to this activity ahead of other
        /// apps. The pending intent reopens this activity class with SingleTop, so a scanned tag
        /// comes back through OnNewIntent instead of starting a new instance. Passing null tech
        /// lists applies no tech-list filtering.
        /// </summary>
        private void SetupForegroundDispatch()
        {
            var tagDetected = new IntentFilter(NfcAdapter.ActionTagDiscovered);
            var ndefDetected = new IntentFilter(NfcAdapter.ActionNdefDiscovered);
            var techDetected = new IntentFilter(NfcAdapter.ActionTechDiscovered);

            var intentFiltersArray = new IntentFilter[] { tagDetected, ndefDetected, techDetected };

            var intent = new Intent(this, GetType()).AddFlags(ActivityFlags.SingleTop);
            var pendingIntent = PendingIntent.GetActivity(this, 0, intent, 0);
            _nfcAdapter?.EnableForegroundDispatch(this, pendingIntent, intentFiltersArray, null);
        }

        protected override void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);

            if (intent == null)
            {
                return;
            }

            // Intents without a tag extra, such as other relaunches of this activity, fall through
            // and are ignored.
            var tag = intent.GetParcelableExtra("android.nfc.extra.TAG") as Tag;

            if (tag != null)
            {
                // The tag's id bytes become a hex string, which is what the pending ScanNfcCard
                // task receives.
                var id = tag.GetId().ByteArrayToHexString();

                // With no pending request the tag is dropped. TrySetResult on an already completed
                // task returns false, so a second tap for the same request is also ignored.
                _tcs?.TrySetResult(id);
            }
        }

        /// <summary>
        /// Only one NFC read can be pending. A previous unfinished one is cancelled, so its awaiter
        /// sees a cancelled task, and the returned task completes when OnNewIntent reads the next
        /// tag.
        /// </summary>
        public Task<string> ScanNfcCard()
        {
            _tcs?.TrySetCanceled();
            _tcs = null;
            _tcs = new TaskCompletionSource<string>();
            return _tcs.Task;
        }

        #endregion

        public void ShowCheckInPage(CheckInPageVM viewModel)
        {
            // The check-in result opens as a separate activity that receives this view model.
            ShowActivity(typeof(CheckInActivity), viewModel);
        }

        public void ShowAlreadyInService(string message, Action onOkClick)
        {
            // Drops any earlier dialog so at most one is on screen. If the activity is finishing,
            // nothing new is shown.
            _dialog?.Cancel();

            if (IsFinishing)
            {
                return;
            }

            var builder = new AlertDialog.Builder(this);
            builder.SetMessage(message);
            // The dialog can't be dismissed by back or by tapping outside; the Ok button is the
            // only way out, and it runs onOkClick.
            builder.SetCancelable(false);
            builder.SetPositiveButton("Ok", (sender, e) =>
            {
                onOkClick();
            });

            _dialog = builder.Create();

            _dialog.Show();
        }

        #region Barcode Scanning

        /// <summary>
        /// Phone volume down button starts camera scanning
        /// </summary>
        public override bool OnKeyDown([GeneratedEnum] Keycode keyCode, KeyEvent e)
        {
            if (keyCode == Keycode.VolumeDown)
            {
                // Starts the permission check and camera scan asynchronously without waiting here.
                CheckCameraPermission();

                return true; // We handled this event, don't send it along to the system
            }

            return base.OnKeyDown(keyCode, e);
        }

        private async void CheckCameraPermission()
        {
            // When this yields false nothing happens in this method; OnRequestPermissionsResult
            // starts the scan if the request for PermissionManager.RequestPermissionId later comes
            // back granted.
            var result = await PermissionManager.TryGetPermissionAsync(new[] { Android.Manifest.Permission.Camera }, this);

            if (result)
            {
                ScanBarcodeByCamera();
            }
        }

        public async void ScanBarcodeByCamera()
        {
            try
            {
                // The scanner is initialised with the application each time a scan starts.
                MobileBarcodeScanner.Initialize(this.Application);

                MobileBarcodeScanner scanner = new MobileBarcodeScanner();

                ZXing.Result scanResult = await scanner.Scan();

                // A null result leaves the page open. A scanned text goes to the same view-model
                // handler as the hardware readers, and then the page closes.
                if (scanResult != null)
                {
                    ViewModel.OnBarcodeScanned?.Invoke(scanResult.Text);
                    Finish();
                }
            }
            catch (Exception)
            {
            }
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            switch (requestCode)
            {
                case PermissionManager.RequestPermissionId:
                    {
                        // Starts the camera scan when every entry in grantResults is Granted.
                        if (grantResults.Select(x => (int)x).All(result => result == (int)Permission.Granted))
                        {
                            ScanBarcodeByCamera();
                        }
                    }
                    break;
            }
        }

        #endregion

        public void OpenPositionInfoPage(PositionInfoPageVM viewModel)
        {
            ShowActivity(typeof(PositionInfoActivity), viewModel);
        }
    }

    /// <summary>
    /// List cell for one suggested code. CreateContentView must run before Bind, because Bind uses
    /// the button that CreateContentView looks up.
    /// </summary>
    public class CodeCell : BindableCell<CodeItemVM>
    {
        Button _selectCodeButton;

        public CodeCell(Context context) : base(context) { }

        public override void Bind(CodeItemVM viewModel, ItemPositionEnum itemPosition)
        {
            // Each call rebinds the same button to the frame of the item now shown in this cell.
            _selectCodeButton.BindFrame(viewModel.SelectCodeButton);
        }

        public override View CreateContentView()
        {
            var contentView = View.Inflate(Context, Resource.Layout.cell_code, null);
            _selectCodeButton = contentView.FindViewById<Button>(Resource.Id.selectCodeButton);
            SetupTypefaces();
            return contentView;
        }

        private void SetupTypefaces()
        {
            _selectCodeButton.ApplyTypeface(Font.RobotoRegular);
        }
    }

    /// <summary>
    /// Section header for the code list: the category text on the left, followed by a thin line
    /// that fills the rest of the row.
    /// </summary>
    public sealed class CodesSectionHeaderView : LinearLayout
    {
        TextView _headerTextView;
        View _separator;

        /// <summary>
        /// All three constructors call Initialize, so a header built in code and one inflated from
        /// XML look the same.
        /// </summary>
        public CodesSectionHeaderView(Context context) : base(context)
        {
            Initialize(context);
        }

        public CodesSectionHeaderView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize(context);
        }

        public CodesSectionHeaderView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Initialize(context);
        }

        private void Initialize(Context context)
        {
            // Padding is 16dp left, 10dp top and bottom, and none on the right. The int cast drops
            // any fractional pixel; for example, 27.5 becomes 27.
            SetPadding((int)16f.DpToPx(), (int)10f.DpToPx(), 0, (int)10f.DpToPx());

            Orientation = Orientation.Horizontal;
            LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
            SetBackgroundResource(Resource.Color.blueFont);

            var textViewLayoutParams = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            _headerTextView = new TextView(context)
            {
                LayoutParameters = textViewLayoutParams
            };
            _headerTextView.SetTextSize(ComplexUnitType.Sp, (float)14);
            _headerTextView.SetTextColor(Context.GetColorSafety(Resource.Color.headerTextColor));
            _headerTextView.ApplyTypeface(Font.RobotoRegular);

            AddView(_headerTextView);

            // The separator is 1dp tall. Weight 1 makes it take the width left over after the
            // text, and it sits 10dp to the right of the text, centred vertically.
            var separatorLayoutParams = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, (int)1f.DpToPx());
            separatorLayoutParams.Weight = 1;
            separatorLayoutParams.Gravity = GravityFlags.CenterVertical;
            separatorLayoutParams.LeftMargin = (int)10f.DpToPx();

            _separator = new View(context)
            {
                LayoutParameters = separatorLayoutParams
            };

            _separator.SetBackgroundColor(Context.GetColorSafety(Resource.Color.separatorLabelColor));

            AddView(_separator);
        }

        public string Text
        {
            get
            {
                // Returns an empty string rather than null when the text view is missing or has no
                // text. The setter ignores writes in the same case.
                return _headerTextView?.Text ?? string.Empty;
            }
            set
            {
                if (_headerTextView == null)
                {
                    return;
                }
                _headerTextView.Text = value;
            }
        }
    }
}
