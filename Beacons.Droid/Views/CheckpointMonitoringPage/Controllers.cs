/*
 * Supplies the row view for the monitoring list and two binding controllers for the monitoring
 * screen. CustomerCell inflates the row layout in CreateContentView, keeps references to its
 * views, and Bind links each view to a frame of the item view model; several frames are bound to
 * both a text view and its surrounding layout. EmptyViewVisiblityController shows the activity's
 * empty view only when the item list has no entries, and CustomerCellNearStateController colors a
 * row's name by whether its IsNear frame exists.
 */
using Android.Views;
using Android.Widget;
using Beacons.Core;
using Beacons.Core.ViewModels.CheckpointMonitoringPage;
using EnCore.Presentation;
using Android.Content;
using Beacons.Droid.Views._base;

namespace Beacons.Droid.Views.CheckpointMonitoringPage
{
    /// <summary>
    /// One list row. CreateContentView must have set the view fields before Bind runs, since Bind
    /// dereferences each of them.
    /// </summary>
    public class CustomerCell : BindableCell<CustomerItemVM>
    {
        #region UI elements
        /// <summary>
        /// Public so that CustomerCellNearStateController can recolor the name text.
        /// </summary>
        public TextView Name { get; private set; }
        TextView _waitingMode;
        TextView _beaconName;
        TextView _service;
        RelativeLayout _serviceLayout;
        TextView _visitorsCount;
        RelativeLayout _visitorsLayout;
        TextView _comments;
        TextView _staffComments;
        TextView _addInfoName;
        TextView _addInfoValue;
        TextView _distance;
        RelativeLayout _distanceLayout;
        TextView _statusAndCalledTime;
        TextView _offline;
        TextView _waitingTime;
        RelativeLayout _messagesContainer;
        TextView _messages;
        RelativeLayout _offlineLayout;
        Button _suggestedAction;

        public RelativeLayout TopDivider { get; private set; }
        public RelativeLayout BottomDivider { get; private set; }
        public RelativeLayout MainContent { get; private set; }
        public VisitorLayout VisitorLayout { get; private set; }
        #endregion

        #region BindableCell implementation

        /// <summary>
        /// Overwritten on every Bind, so it reflects the position from the most recent bind.
        /// </summary>
        public ItemPositionEnum ItemPosition { get; private set; }
        public CustomerCell(Context context) : base(context)
        {
        }
        /// <summary>
        /// Each call links the row's views to the frames of the given item, and it records that
        /// item's position.
        /// </summary>
        public override void Bind(CustomerItemVM viewModel, ItemPositionEnum itemPosition)
        {
            ItemPosition = itemPosition;

            Name.BindFrame(viewModel.Name);
            _statusAndCalledTime.BindFrame(viewModel.PositionAndCalledTime);
            _waitingMode.BindFrame(viewModel.WaitingMode);
            _beaconName.BindFrame(viewModel.RangedBeaconName);
            _service.BindFrame(viewModel.Service);
            // The same Service frame is bound to the text and to its container layout, so both
            // follow that frame; visitors count, distance, offline and unread messages use the
            // same pairing.
            _serviceLayout.BindFrame(viewModel.Service);
            _comments.BindFrame(viewModel.Comments);
            _staffComments.BindFrame(viewModel.StaffComments);
            _visitorsCount.BindFrame(viewModel.VisitorsCount);
            _visitorsLayout.BindFrame(viewModel.VisitorsCount);
            _distance.BindFrame(viewModel.Distance);
            _distanceLayout.BindFrame(viewModel.Distance);
            _offline.BindFrame(viewModel.OfflineSince);
            _offlineLayout.BindFrame(viewModel.OfflineSince);
            _waitingTime.BindFrame(viewModel.WaitingTime);
            _suggestedAction.BindFrame(viewModel.SuggestedActionButton);
            _messages.BindFrame(viewModel.UnreadMessages);
            _messagesContainer.BindFrame(viewModel.UnreadMessages);
            _addInfoName.BindFrame(viewModel.AdditionalInfoName);
            _addInfoValue.BindFrame(viewModel.AdditionalInfoValue);
        }

        /// <summary>
        /// Inflates the row layout without a parent, collects each child view by ID, and applies
        /// fonts last, because SetupTypefaces dereferences the fields set here.
        /// </summary>
        public override View CreateContentView()
        {
            var v = View.Inflate(Context, Resource.Layout.list_item_customer, null);
            Name = v.FindViewById<TextView>(Resource.Id.textViewUserList);
            _statusAndCalledTime = v.FindViewById<TextView>(Resource.Id.textViewStatus);
            TopDivider = v.FindViewById<RelativeLayout>(Resource.Id.layoutListItemDivider);
            BottomDivider = v.FindViewById<RelativeLayout>(Resource.Id.layoutListItemDividerBottom);
            _beaconName = v.FindViewById<TextView>(Resource.Id.textViewBeaconName);
            _waitingMode = v.FindViewById<TextView>(Resource.Id.textViewWaitingMode);
            _service = v.FindViewById<TextView>(Resource.Id.textViewService);
            _serviceLayout = v.FindViewById<RelativeLayout>(Resource.Id.layoutService);
            _comments = v.FindViewById<TextView>(Resource.Id.textViewComments);
            _staffComments = v.FindViewById<TextView>(Resource.Id.textViewStaffComments);
            _visitorsCount = v.FindViewById<TextView>(Resource.Id.textViewVisitorsCount);
            _visitorsLayout = v.FindViewById<RelativeLayout>(Resource.Id.layoutVisitorsCount);
            _distance = v.FindViewById<TextView>(Resource.Id.textViewDistance);
            _distanceLayout = v.FindViewById<RelativeLayout>(Resource.Id.layoutDistance);
            _offline = v.FindViewById<TextView>(Resource.Id.textViewOffline);
            _offlineLayout = v.FindViewById<RelativeLayout>(Resource.Id.layoutOffline);
            _waitingTime = v.FindViewById<TextView>(Resource.Id.textViewWaitingTime);
            _suggestedAction = v.FindViewById<Button>(Resource.Id.buttonSuggestedAction);
            _messagesContainer = v.FindViewById<RelativeLayout>(Resource.Id.textViewMessagesContainer);
            _messages = v.FindViewById<TextView>(Resource.Id.textViewMessages);
            _addInfoName = v.FindViewById<TextView>(Resource.Id.textViewAdditionalInfo);
            _addInfoValue = v.FindViewById<TextView>(Resource.Id.textViewAdditionalInfoValue);
            MainContent = v.FindViewById<RelativeLayout>(Resource.Id.listItemContent);
            VisitorLayout = v.FindViewById<VisitorLayout>(Resource.Id.visitorLayout);

            SetupTypefaces();

            return v;
        }
        #endregion

        /// <summary>
        /// Regular weight for the informational text; medium for the suggested-action button and
        /// the messages count.
        /// </summary>
        private void SetupTypefaces()
        {
            Name.ApplyTypeface(Font.RobotoRegular);
            _statusAndCalledTime.ApplyTypeface(Font.RobotoRegular);
            _beaconName.ApplyTypeface(Font.RobotoRegular);
            _waitingMode.ApplyTypeface(Font.RobotoRegular);
            _service.ApplyTypeface(Font.RobotoRegular);
            _comments.ApplyTypeface(Font.RobotoRegular);
            _staffComments.ApplyTypeface(Font.RobotoRegular);
            _visitorsCount.ApplyTypeface(Font.RobotoRegular);
            _distance.ApplyTypeface(Font.RobotoRegular);
            _offline.ApplyTypeface(Font.RobotoRegular);
            _waitingTime.ApplyTypeface(Font.RobotoRegular);
            _addInfoName.ApplyTypeface(Font.RobotoRegular);
            _addInfoValue.ApplyTypeface(Font.RobotoRegular);

            _suggestedAction.ApplyTypeface(Font.RobotoMedium);
            _messages.ApplyTypeface(Font.RobotoMedium);
        }
    }

    /// <summary>
    /// Keeps the activity's empty view in step with the item list.
    /// </summary>
    public class EmptyViewVisiblityController : BindingController<CheckpointMonitoringActivity, CheckpointMonitoringPageVM>
    {
        /// <summary>
        /// Null when the controller has no view, in which case OnDataSourceChanged does nothing.
        /// </summary>
        View EmptyView { get { return View?.EmptyView; } }

        /// <summary>
        /// Subscribes first and then applies the current state once, so visibility is correct
        /// before any change arrives.
        /// </summary>
        protected override void Bind()
        {
            SubscribeOnDataSourceChanged(Frame.Items, OnDataSourceChanged);
            OnDataSourceChanged();
        }

        void OnDataSourceChanged()
        {
            if (EmptyView == null)
            {
                return;
            }
            // Example: with 0 items the empty view is Visible; with 3 items it is Gone.
            EmptyView.Visibility = Frame.Items.DataSource.Count > 0 ? ViewStates.Gone : ViewStates.Visible;
        }
    }

    /// <summary>
    /// Recolors a row's name whenever the row's IsNear frame changes its Exists value.
    /// </summary>
    public class CustomerCellNearStateController : BindingController<CustomerCell, CustomerItemVM>
    {
        TextView Name { get { return View?.Name; } }

        protected override void Bind()
        {
            // Listens only to the Exists property of IsNear, and runs once immediately to set the
            // initial color.
            SubscribeOnPropertyChanged(Frame.IsNear, "Exists", OnStateChanged);
            OnStateChanged();
        }

        void OnStateChanged()
        {
            // With no cell or context there is nothing to color, so the update is skipped.
            var context = View?.Context;

            if (context == null)
            {
                return;
            }
            // Exists true gives the primary text color, and false gives the secondary one.
            Name.SetTextColor(context.GetColorSafety(Frame.IsNear.Exists ? Resource.Color.textColorPrimary : Resource.Color.textColorSecondary));
        }
    }
}
