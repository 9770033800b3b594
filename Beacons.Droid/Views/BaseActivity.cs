/*
 * Base activity that places each subclass's layout inside a shared shell with a toolbar, and
 * carries out the interaction adapter's calls for dialogs, error alerts and the connection-lost
 * banner. OnCreate inflates the subclass's LayoutResource into the shell's ActivityContainer and
 * then sets up the action bar. An activity recreated from saved state, other than the shop list
 * page, restarts at the login page instead. Error alerts cannot be cancelled, and the latest one
 * is tracked so it can be dismissed when the activity is destroyed. OnActivityDestroy lets
 * subscribers react before base destruction.
 */
using System;
using Android.Content.PM;
using Android.OS;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Views;
using System.Linq;
using Android.Util;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using AndroidX.Core.View;
using Beacons.Core.Extentions;
using Beacons.Core.ViewModels;
using Beacons.Droid.Views._base;
using EnCore.Presentation;
using AlertDialog = Android.App.AlertDialog;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;

namespace Beacons.Droid.Views
{
    public abstract class BaseActivity : AppCompatActivity, IInteractionAdapter
    {
        private string _title;
        /// <summary>
        /// Only the alert from the most recent ShowError call is kept, so HideLastError can dismiss
        /// only that one.
        /// </summary>
        private AlertDialog _lastDialog;

        public abstract int LayoutResource { get; }
        public abstract ConnectionLostNotificationView ConnectionLostNotification { get; }

        public event Action OnActivityDestroy;

        public string Title
        {
            get
            {
                return _title;
            }
            set
            {
                _title = value;
                // Without an action bar the title is only stored, and the getter still returns it.
                if (SupportActionBar != null)
                {
                    SupportActionBar.Title = _title;
                }
            }
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // A non-null bundle means Android recreated this activity. Every activity except
            // ShopListPageActivity then starts the login page in a cleared new task and finishes
            // itself. The return skips building the layout for the finished activity.
            if (savedInstanceState != null && GetType() != typeof(Beacons.Droid.Views.ShopListPage.ShopListPageActivity))
            {
                var intent = new Intent(this, typeof(LoginPage.LoginPageActivity));
                intent.AddFlags(ActivityFlags.ClearTop);
                intent.AddFlags(ActivityFlags.NewTask);
                StartActivity(intent); 
                Finish();
                return;
            }

            SetContentView(Resource.Layout.activity_base);

            var activityContainer = FindViewById<LinearLayout>(Resource.Id.ActivityContainer);

            var block = FindViewById<View>(Resource.Id.RightBlock);
            // Elevation of 4 dp, converted to pixels, for the shell's RightBlock view.
            ViewCompat.SetElevation(block, 4f.DpToPx());

            //Create child view
            var inflatedActivityView = LayoutInflater.Inflate(LayoutResource, null);
            // MatchParent on both axes makes the subclass layout fill the container.
            activityContainer.AddView(inflatedActivityView, new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent));

            Window.SetSoftInputMode(SoftInput.AdjustUnspecified);

            // Status bar colouring needs API 21 or later, and the DrawsSystemBarBackgrounds flag
            // must be set before SetStatusBarColor takes effect.
            if ((int)Build.VERSION.SdkInt >= 21)
            {
                Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);
                Window.SetStatusBarColor(this.GetColorSafety(Resource.Color.primaryDark));
            }

            InitSupportActionBar();
        }

        protected override void OnDestroy()
        {
            // The tracked error alert is dismissed before destruction so it does not stay attached
            // to a window that is going away; subscribers are then notified before base.OnDestroy.
            HideLastError();
            OnActivityDestroy?.Invoke();
            base.OnDestroy();
        }

        public virtual void InitSupportActionBar()
        {
            var toolbar = FindViewById<Toolbar>(Resource.Id.toolbar_actionbar);
            // Layouts without a toolbar_actionbar view skip action bar setup, which leaves
            // SupportActionBar null.
            if (toolbar == null)
            {
                return;
            }
            SetSupportActionBar(toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetHomeButtonEnabled(true);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // The toolbar's up arrow behaves exactly like the back button, so OnBackPressed
            // overrides also run for it.
            if (item.ItemId == Android.Resource.Id.Home)
            {
                OnBackPressed();
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }

        public void ShowDialog(Dialog dialog)
        {
            // A null dialog is ignored.
            if (dialog == null)
            {
                return;
            }

            dialog.Show();
        }

        public void GoBackToRootPageMethod()
        {
            // Finishes every activity on the stack except ShopListPageActivity instances, which
            // leaves the shop list as the root.
            BeaconMonitoringApplication.ActivityStack
                .Where(activity => !(activity is Beacons.Droid.Views.ShopListPage.ShopListPageActivity))
                .Foreach(activity => activity.Finish());
        }

        public void ShowError(string message)
        {
            var builder = new AlertDialog.Builder(this);
            builder.SetMessage(message);
            builder.SetCancelable(false);
            // The OK handler is empty; the button only closes the alert.
            builder.SetPositiveButton("Ok", (object sender, DialogClickEventArgs e) =>
            {
                // OK
            });
            _lastDialog = builder.Show();
        }

        public void ShowError(string message, Action onDismiss)
        {
            var builder = new AlertDialog.Builder(this);
            builder.SetMessage(message);
            builder.SetCancelable(false);
            builder.SetPositiveButton("Ok", (object sender, DialogClickEventArgs e) =>
            {
                onDismiss?.Invoke();
            });
            _lastDialog = builder.Show();
        }

        /// <summary>
        /// The caller supplies both labels: the positive button runs onRetry and the negative
        /// button runs onDismiss.
        /// </summary>
        public void ShowError(string message, Action onDismiss, Action onRetry, string positiveMessage, string negativeMessage)
        {
            var builder = new AlertDialog.Builder(this);
            builder.SetMessage(message);
            builder.SetCancelable(false);
            builder.SetPositiveButton(positiveMessage, (object sender, DialogClickEventArgs e) =>
            {
                onRetry?.Invoke();
            });
            builder.SetNegativeButton(negativeMessage, (object sender, DialogClickEventArgs e) =>
            {
                onDismiss?.Invoke();
            });
            _lastDialog = builder.Show();
        }

        public void HideLastError()
        {
            // A failure while dismissing is reported and swallowed, so OnDestroy goes on to notify
            // subscribers.
            try
            {
                if (_lastDialog != null && _lastDialog.IsShowing)
                {
                    _lastDialog.Dismiss();
                }
            }
            catch (Exception exc)
            {
                exc.ReportIfNeededAndContinue();
            }
        }

        public void ShowConnectionLostNotification(string message)
        {
            // Layouts without a connection-lost view make showing and hiding the banner do
            // nothing.
            if (ConnectionLostNotification != null)
            {
                ConnectionLostNotification.FindViewById<TextView>(Resource.Id.Info).Text = message;
                ConnectionLostNotification.Visibility = ViewStates.Visible;
            }
        }

        public void HideConnectionLostNotification()
        {
            if (ConnectionLostNotification != null)
            {
                ConnectionLostNotification.Visibility = ViewStates.Gone;
            }
        }
    }
}
