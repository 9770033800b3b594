/*
 * Renders one customer row of the line monitoring list. CreateContentView inflates the customer
 * layout and caches every child view in fields. Bind then attaches each of the item's frames to
 * those views and reapplies fonts, so Bind depends on CreateContentView having run first. Several
 * frames drive two views at once, a text and the layout around it, so both follow the same frame.
 * The name view, top divider and last item position are exposed as properties for code outside the
 * cell.
 */
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using EnCore.Presentation;
using Java.Lang;
using Beacons.Core.Models;
using Beacons.Core.ViewModels.LineMonitoringPage;
using System;
using Object = Java.Lang.Object;

namespace Beacons.Droid.Views.LineMonitoringPage
{
	public class CustomerCell : BindableCell<CustomerItemVM>
	{
		/// <summary>
		/// Public so other code can reach the name view; it is set only in CreateContentView.
		/// </summary>
		public TextView Name { get; private set; }
		private TextView _waitingMode;
		private TextView _beaconName;
		private TextView _service;
		private RelativeLayout _serviceLayout;
		private TextView _visitorsCount;
		private RelativeLayout _visitorsLayout;
		private TextView _comments;
		private TextView _staffComments;
		private TextView _addInfoName;
		private TextView _addInfoValue;
		private TextView _distance;
		private RelativeLayout _distanceLayout;
        private TextView _statusAndCalledTime;
		private TextView _offline;
        private TextView _waitingTime;
        private RelativeLayout _messagesContainer;
        private TextView _messages;
		private RelativeLayout _offlineLayout;
		private Button _suggestedAction;
        public RelativeLayout TopDivider { get; private set; }
		/// <summary>
		/// Holds the position passed to the most recent Bind and keeps its default value until Bind
		/// is first called.
		/// </summary>
		public ItemPositionEnum ItemPosition { get; private set; }

		public CustomerCell(Context context) : base(context)
		{
		}

		public override void Bind(CustomerItemVM viewModel, ItemPositionEnum itemPosition)
		{
			ItemPosition = itemPosition;
			this.Name.BindFrame(viewModel.Name);
			_statusAndCalledTime.BindFrame(viewModel.PositionAndCalledTime);
			_waitingMode.BindFrame(viewModel.WaitingMode);
			_beaconName.BindFrame(viewModel.RangedBeaconName);
			_service.BindFrame(viewModel.Service);
			// The service layout binds to the same frame as the service text, so both react to one
			// frame. The visitors, distance, offline and messages pairs below follow the same
			// pattern.
			_serviceLayout.BindFrame(viewModel.Service);
			_comments.BindFrame(viewModel.Comments);
			_staffComments.BindFrame(viewModel.StaffComments);
			_visitorsCount.BindFrame(viewModel.VisitorsCount);
			_visitorsLayout.BindFrame(viewModel.VisitorsCount);

			// Any exception thrown while binding the distance text or its layout is discarded, and
			// binding carries on with the remaining views. If the text binding throws, the layout
			// is left unbound for this call.
			try
			{
				_distance.BindFrame(viewModel.Distance);
				_distanceLayout.BindFrame(viewModel.Distance);
			}
			catch (System.Exception)
			{
			}

			_offline.BindFrame(viewModel.OfflineSince);
			_offlineLayout.BindFrame(viewModel.OfflineSince);
			_waitingTime.BindFrame(viewModel.WaitingTime);
			this._suggestedAction.BindFrame(viewModel.SuggestedActionButton);
            this._messages.BindFrame(viewModel.UnreadMessages);
			this._messagesContainer.BindFrame(viewModel.UnreadMessages);
			this._addInfoName.BindFrame(viewModel.AdditionalInfoName);
			this._addInfoValue.BindFrame(viewModel.AdditionalInfoValue);
			SetupTypefaces();
		}

		/// <summary>
		/// Runs on every Bind, so fonts are reapplied each time a cell is reused. Only the messages
		/// count gets the medium weight; every other view set here gets regular.
		/// </summary>
		private void SetupTypefaces()
		{
			this.Name.ApplyTypeface(Font.RobotoRegular);
			this._statusAndCalledTime.ApplyTypeface(Font.RobotoRegular);
			this._beaconName.ApplyTypeface(Font.RobotoRegular);
			this._waitingMode.ApplyTypeface(Font.RobotoRegular);
			this._service.ApplyTypeface(Font.RobotoRegular);
			this._comments.ApplyTypeface(Font.RobotoRegular);
			this._staffComments.ApplyTypeface(Font.RobotoRegular);
			this._visitorsCount.ApplyTypeface(Font.RobotoRegular);
			_distance.ApplyTypeface(Font.RobotoRegular);
			_offline.ApplyTypeface(Font.RobotoRegular);
			this._waitingTime.ApplyTypeface(Font.RobotoRegular);
			this._messages.ApplyTypeface(Font.RobotoMedium);
			this._addInfoName.ApplyTypeface(Font.RobotoRegular);
			this._addInfoValue.ApplyTypeface(Font.RobotoRegular);
		}

		/// <summary>
		/// Returns the inflated row, which is inflated without a parent, and fills all the view
		/// fields as a side effect.
		/// </summary>
		public override View CreateContentView()
		{
			var cell = View.Inflate(this.Context, Resource.Layout.customer_item_cell2, null);
			Name = cell.FindViewById<TextView>(Resource.Id.customer_title);
			_statusAndCalledTime = cell.FindViewById<TextView>(Resource.Id.customer_statut);
			TopDivider = cell.FindViewById<RelativeLayout>(Resource.Id.top_divider);
			_beaconName = cell.FindViewById<TextView>(Resource.Id.beacon_name);
			this._waitingMode = cell.FindViewById<TextView>(Resource.Id.waiting_mode);
			this._service = cell.FindViewById<TextView>(Resource.Id.service);
			this._serviceLayout = cell.FindViewById<RelativeLayout>(Resource.Id.service_layout);
			this._comments = cell.FindViewById<TextView>(Resource.Id.comments);
			_staffComments = cell.FindViewById<TextView>(Resource.Id.staff_comments);
			this._visitorsCount= cell.FindViewById<TextView>(Resource.Id.visitors_count);
			this._visitorsLayout = cell.FindViewById<RelativeLayout>(Resource.Id.visitors_layout);
			this._distance = cell.FindViewById<TextView>(Resource.Id.distance);
			this._distanceLayout = cell.FindViewById<RelativeLayout>(Resource.Id.distance_layout);
			this._offline = cell.FindViewById<TextView>(Resource.Id.offline);
			this._offlineLayout = cell.FindViewById<RelativeLayout>(Resource.Id.offline_layout);
			_waitingTime = cell.FindViewById<TextView>(Resource.Id.customer_waiting_time);
			_suggestedAction = cell.FindViewById<Button>(Resource.Id.suggested_action2);
            _messagesContainer = cell.FindViewById<RelativeLayout>(Resource.Id.messages_container);
            _messages = cell.FindViewById<TextView>(Resource.Id.messages);
			this._addInfoName = cell.FindViewById<TextView>(Resource.Id.additional_info_name);
			this._addInfoValue = cell.FindViewById<TextView>(Resource.Id.additional_info_value);
			return cell;
		}
	}
}
