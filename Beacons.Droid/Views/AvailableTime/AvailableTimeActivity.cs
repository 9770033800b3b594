/*
 * Presents the available-time page, where each hour interval is one page of a ViewPager. The
 * activity binds the view model's title, hour-interval list, empty message and disabled-buttons
 * indicator. It also carries out the page view's navigation: it opens the comments, email and
 * phone pages by passing a view model to ShowActivity, and shows or hides a progress dialog the
 * user cannot cancel. Close finishes activities down to the nearest monitoring page. The pager
 * adapter inflates and binds each hour-interval page once and keeps it by position, so the same
 * view is re-added whenever the pager asks for that position again.
 */
using Android.App;
using Android.Content.PM;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.ViewPager.Widget;
using Beacons.Core.Extentions;
using Beacons.Core.ViewModels.AvailableTime;
using Beacons.Core.ViewModels.Comments;
using Beacons.Core.ViewModels.EnterEmailPage;
using Beacons.Core.ViewModels.EnterPhoneNumber;
using Beacons.Droid.Views._base;
using Beacons.Droid.Views.Comments;
using Beacons.Droid.Views.EnterEmail;
using Beacons.Droid.Views.EnterPhoneNumber;
using EnCore.Presentation;
using EnCore.Presentation.Bindings;
using EnCore.Presentation.Frames;
using System.Collections.Generic;
using Android.OS;
using Android.Content;
using System;
using AlertDialog = Android.App.AlertDialog;

namespace Beacons.Droid.Views.AvailableTime
{
    [Activity(Theme = "@style/Theme.BeaconMonitor.Main",
        ScreenOrientation = ScreenOrientation.Portrait,
        ConfigurationChanges = global::Android.Content.PM.ConfigChanges.Orientation | global::Android.Content.PM.ConfigChanges.KeyboardHidden | global::Android.Content.PM.ConfigChanges.ScreenSize)]
    public class AvailableTimeActivity : BindableActivity<AvailableTimePageVM>, IAvailableTimePageView
    {
        /// <summary>
        /// Only the dialog from the most recent ShowInProgressMessage call is kept here, and it is
        /// the only one HideInProgressMessage can dismiss.
        /// </summary>
        private AlertDialog _joinInProgressDialog;

        public override int LayoutResource => Resource.Layout.activity_available_ime;
        public override ConnectionLostNotificationView ConnectionLostNotification => FindViewById<ConnectionLostNotificationView>(Resource.Id.ConnectionLostNotification);

        public override void BindControls()
        {
            Title = ViewModel.Title.Text;

            var viewPager = FindViewById<ViewPager>(Resource.Id.ListView);

            viewPager.BindFrame(ViewModel.HoursIntervalsItems);

            this.BindFrameToChildView(Resource.Id.Label, ViewModel.EmptyMessage);
            this.BindFrameToChildView(Resource.Id.ErrorMessages, ViewModel.ButtonsDisabledIndicator);

        }

        public void Close()
        {
            // Walks the activity stack from the top (last index) down and finishes each activity
            // until it meets a night-club checkpoint, checkpoint monitoring or line monitoring
            // activity, which stays open. For example, with the stack [ShopList,
            // CheckpointMonitoring, CheckoutTime, AvailableTime] it finishes AvailableTime and
            // CheckoutTime, then stops at index 1. If no such page is on the stack, every activity
            // in it is finished.
            for (int i = BeaconMonitoringApplication.ActivityStack.Count - 1; i >= 0; i--)
            {
                if (BeaconMonitoringApplication.ActivityStack[i] is Beacons.Droid.Views.NightClubCheckpoint.NightClubCheckpointActivity ||
                    BeaconMonitoringApplication.ActivityStack[i] is Beacons.Droid.Views.CheckpointMonitoringPage.CheckpointMonitoringActivity ||
                    BeaconMonitoringApplication.ActivityStack[i] is Beacons.Droid.Views.LineMonitoringPage.LineMonitoringPageActivity)
                {
                    break;
                }

                BeaconMonitoringApplication.ActivityStack[i].Finish();
            }
        }

        public void HideInProgressMessage()
        {
            // A failure while dismissing is reported through ReportIfNeededAndContinue and
            // swallowed, so hiding the message never throws to the caller.
            try
            {
                if (_joinInProgressDialog != null && _joinInProgressDialog.IsShowing)
                {
                    _joinInProgressDialog.Dismiss();
                }
            }
            catch (Exception exc)
            {
                exc.ReportIfNeededAndContinue();
            }
        }

        public void OpenCommentsPage(CommentsPageVM viewModel)
        {
            ShowActivity(typeof(CommentsActivity), viewModel);
        }

        public void OpenEnterEmailPage(EnterEmailPageVM viewModel)
        {
            ShowActivity(typeof(EnterEmailActivity), viewModel);
        }

        public void OpenEnterPhoneNumberPage(EnterPhoneNumberPageVM viewModel)
        {
            ShowActivity(typeof(EnterPhoneNumberActivity), viewModel);
        }

        public void ShowInProgressMessage(string message)
        {
            var builder = new AlertDialog.Builder(this);
            builder.SetMessage(message);
            // The dialog cannot be cancelled, so back presses and outside taps leave it open; only
            // HideInProgressMessage closes it.
            builder.SetCancelable(false);
            _joinInProgressDialog = builder.Show();
        }
    }

    /// <summary>
    /// Serves the ViewPager one inflated page per hour interval in the list frame's data source.
    /// </summary>
    public class AvailableTimePageAdapter : PagerAdapter
    {
        ListFrame<HourIntervalItemVM> _listFrame;
        /// <summary>
        /// Cache of inflated page views keyed by position; the adapter never clears it.
        /// </summary>
        Dictionary<int, View> _views;
        Context _context;

        public AvailableTimePageAdapter(Context context, ListFrame<HourIntervalItemVM> viewModel)
        {
            _listFrame = viewModel;
            _views = new Dictionary<int, View>();
            _context = context;
        }

        /// <summary>
        /// Reads the live data source count; ViewPagerWithIntervalListFrameBinder replaces the
        /// whole adapter when the data source changes, so cached positions are not reused across
        /// changes.
        /// </summary>
        public override int Count => _listFrame.DataSource.Count; 
       
        public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        {
            // A position is inflated and bound only on its first request; later requests reuse the
            // cached view.
            if (!_views.ContainsKey(position))
            {
                var item = _listFrame.DataSource[position];

                // Inflated with no parent because the view is attached to the pager's container
                // below, and again each time the position is instantiated.
                var inflatedView = LayoutInflater.From(_context).Inflate(Resource.Layout.layout_hour_interval, null);

                inflatedView.BindFrame(item);

                _views[position] = inflatedView;
            }

            // The view is added on every call; DestroyItem removes it, so a cached view is only
            // ever attached once at a time.
            container.AddView(_views[position]);

            // The view itself is the page key object, which is why IsViewFromObject compares the
            // view with the object directly.
            return _views[position];
        }

        public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object)
        {
            container.RemoveView((View)@object);
        }

        public override bool IsViewFromObject(View view, Java.Lang.Object @object)
        {
            return view.Equals(@object);
        }

        public override Java.Lang.ICharSequence GetPageTitleFormatted(int position)
        {
            // The tab title for a page is the text of that interval's Time frame.
            return new Java.Lang.String(_listFrame.DataSource[position].Time.Text);
        }
    }
}
