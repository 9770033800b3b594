/*
 * Hosts the line monitoring screen and carries out the navigation and service requests of its view
 * model. BindControls connects the customer list, loading indicator, monitoring switch and buttons
 * to view model frames. The list adapter builds rows through CreateCellViewFunc and section
 * headers through CreateSectionHeaderViewFunc. The Show methods either start another activity for
 * a given view model or replace one of three dialogs held in fields, dismissing the earlier one
 * first. StartBackgroundServices and FinishBackgroundServices start and stop
 * CheckpointBeaconDroidService, whose static state is also read here.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using AndroidX.Fragment.App;
using EnCore.Presentation;
using EnCore.Presentation.Bindings;
using Beacons.Core.Models;
using Beacons.Core.ViewModels.CheckpointManagement;
using Beacons.Core.ViewModels.CheckpointMonitoringPage;
using Beacons.Core.ViewModels.Confirmation;
using Beacons.Core.ViewModels.CreateNewVisitor;
using Beacons.Core.ViewModels.EnterVisitorCodePage;
using Beacons.Core.ViewModels.LineMonitoringPage;
using Beacons.Core.ViewModels.ChatPage;
using Beacons.Core.ViewModels.MultiVisitorsCheckpoint;
using Beacons.Core.ViewModels.NightClubCheckpoint;
using Beacons.Core.ViewModels.PositionActions;
using Beacons.Core.ViewModels.PositionInfo;
using Beacons.Core.ViewModels.SelectCheckpoint;
using Beacons.Core.ViewModels.SimpleMultiVisitorsCheckpointPage;
using Servicies.Implementation;
using Beacons.Droid.Views._base;
using Beacons.Droid.Views.CheckpointManagement;
using Beacons.Droid.Views.CheckpointMonitoringPage;
using Beacons.Droid.Views.ChatPage;
using Beacons.Droid.Views.Confirmation;
using Beacons.Droid.Views.CreateNewVisitor;
using Beacons.Droid.Views.EnterVisitorCodePage;
using Beacons.Droid.Views.MultiVisitorsCheckpointPage;
using Beacons.Droid.Views.NightClubCheckpoint;
using Beacons.Droid.Views.PositionActions;
using Beacons.Droid.Views.PositionInfo;
using Beacons.Droid.Views.SelectCheckpoint;
using Beacons.Droid.Views.SimpleMultiVisitorsCheckpointPage;
using Newtonsoft.Json;
using System;
using System.Diagnostics;
using static Android.Views.ViewGroup;
using Color = Android.Graphics.Color;
using Object = Java.Lang.Object;

namespace Beacons.Droid.Views.LineMonitoringPage
{
	/// <summary>
	/// Locked to portrait. The activity handles the listed configuration changes itself instead of
	/// being recreated, and SingleTask keeps a single instance, which is brought forward when
	/// launched again.
	/// </summary>
	[Activity(Theme = "@style/Theme.BeaconMonitor.Main", ScreenOrientation = ScreenOrientation.Portrait, ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.KeyboardHidden | ConfigChanges.ScreenSize, LaunchMode = LaunchMode.SingleTask)]
	public class LineMonitoringPageActivity : BindableActivity<LineMonitoringPageVM>, ILineMonitoringPageView, ILoadingActivity
	{
		public override int LayoutResource
		{
			get
			{
				return Resource.Layout.line_monitoring_page;
			}
		}

		/// <summary>
		/// These properties call FindViewById on every access instead of caching, so each read
		/// searches the view hierarchy again.
		/// </summary>
		public override ConnectionLostNotificationView ConnectionLostNotification => FindViewById<ConnectionLostNotificationView>(Resource.Id.connection_lost_notification);

		public RelativeLayout RetryLayout => FindViewById<RelativeLayout>(Resource.Id.retry_layout);

		public TextView RetryMessage => FindViewById<TextView>(Resource.Id.retry_message);

		public ImageButton RetryButton => FindViewById<ImageButton>(Resource.Id.retry_button);

		public RelativeLayout CheckBoxForeground => FindViewById<RelativeLayout>(Resource.Id.monitoring_switcher_foreground);

		/// <summary>
		/// Each dialog field holds the last dialog shown of its kind, so a new request can dismiss
		/// it before showing the replacement.
		/// </summary>
		private TextView _addVisitorText;
		private TextView _serchText;
		private PositionActionsDialog _positionActionsDialog;
		private ConfirmationDialog _confirmationDialog;
		private SelectCheckpointDialog _selectCheckpointDialog;

		public override void InitializeControls()
		{
			base.InitializeControls();
			this._addVisitorText = this.FindViewById<TextView>(Resource.Id.add_visitor_text);
			this._serchText = this.FindViewById<TextView>(Resource.Id.search_text);
		}

		public override void BindControls()
		{
			// The title is copied once here, not bound, and the two button labels below are copied
			// the same way.
			this.Title = ViewModel.Title.Text;
			this.BindFrameToChildView(Resource.Id.customers_list, ViewModel.Items.WithAdapter(adapter =>
			{
				adapter.CreateCellViewFunc = (type) => CreateCellViewFunc(type);
				adapter.CreateSectionHeaderViewFunc = CreateSectionHeaderViewFunc;
			}));
			// Visibility is set by hand, and the indicator becomes Gone rather than Invisible when
			// hidden, so it takes no layout space.
			this.BindFrameToChildView(Resource.Id.loading_indicator, ViewModel.LoadingIndicator.InjectManualControlledVisibility((view, visible) => view.Visibility = visible ? ViewStates.Visible : ViewStates.Gone));
			this.BindFrameToChildView(Resource.Id.monitoring_switcher, ViewModel.MonitoringCheckBox);
			this.BindFrameToChildView(Resource.Id.monitoring_text, ViewModel.MonitoringText);
			this.BindFrameToChildView(Resource.Id.search, ViewModel.SearchVisitor);
			this.BindFrameToChildView(Resource.Id.add_visitor, ViewModel.CreateVisitor);
			_addVisitorText.Text = ViewModel.CreateVisitor.Text;
			_serchText.Text = ViewModel.SearchVisitor.Text;
			this.SetupTypefaces();
		}

		private void SetupTypefaces()
		{
			this.ApplyTypeface(Resource.Id.monitoring_text, Font.RobotoRegular);
			this._addVisitorText.ApplyTypeface(Font.RobotoBold);
			this._serchText.ApplyTypeface(Font.RobotoBold);
		}

		private View CreateSectionHeaderViewFunc(string text)
		{
			var cell = View.Inflate(this, Resource.Layout.customer_header_cell, null);
			var textView = cell.FindViewById<TextView>(Resource.Id.header);
			textView.ApplyTypeface(Font.RobotoMedium);
			textView.Text = text;
			// When IsNullOrEmpty reports true, the header cell is still returned, with only its
			// text view hidden.
			if (text.IsNullOrEmpty())
			{
				textView.Visibility = ViewStates.Gone;
			}
			return cell;
		}

		/// <summary>
		/// Maps the adapter's type key to a cell. "checkpoint", "customer" and "nullCheckpoint"
		/// each get their own cell, and any other key falls through to NobodyCustomerCell.
		/// </summary>
		private View CreateCellViewFunc(string type)
		{
			if (type == "checkpoint")
			{
				return new CheckpointCell(this);
			}
			else if (type == "customer")
			{
				return new CustomerCell(this);
			}
			else if (type == "nullCheckpoint")
			{
				return new NullCheckpointCell(this);
			}
			return new NobodyCustomerCell(this);
		}

		public void ShowCheckpointMonitoringPage(CheckpointMonitoringPageVM viewModel)
		{
			this.ShowActivity(typeof(CheckpointMonitoringActivity), viewModel);
		}

		public void ShowMultiVisitorsCheckpointPage(MultiVisitorsCheckpointPageVM viewModel)
		{
			this.ShowActivity(typeof(MiltiVIsitorsCheckpointActivity), viewModel);
		}

		public void ShowSimpleMultiVisitorsCheckpointPage(SimpleMultiVisitorsCheckpointPageVM viewModel)
		{
			this.ShowActivity(typeof(SimpleMultiVisitorsCheckpointActivity), viewModel);
		}

		public void ShowErrorMessage(string message)
		{
			ShowError(message);
		}

		public void ShowCheckpointManagementPage(CheckpointManagementPageVM viewModel)
		{
			this.ShowActivity(typeof(CheckpointManagementActivity), viewModel);
		}

		public void ShowNightClubCheckpointPage(NightClubCheckpointPageVM viewModel)
		{
			this.ShowActivity(typeof(NightClubCheckpointActivity), viewModel);
		}

		public void ShowPositionActionsPage(PositionActionsPageVM viewModel)
		{
			try
			{
				// The dialog held in this field is replaced rather than stacked. Exceptions from
				// Dismiss are ignored, so a stale dialog cannot stop the new one.
				_positionActionsDialog?.Dismiss();
			}
			catch(Exception)
			{
			}

            // Checked after dismissing, so a closing activity still drops its old dialog but never
            // shows a new one.
            if (IsFinishing || IsDestroyed)
			{
				return;
			}

			this._positionActionsDialog = new PositionActionsDialog(this, viewModel);
			ShowDialog(_positionActionsDialog);
		}

		public void ShowAddVisitorPage(EnterVisitorCodePageVM viewModel)
		{
			ShowActivity(typeof(EnterVisitorCodeActivity), viewModel);
		}

		public void ShowCreateNewVisitorPage(CreateNewVisitorPageVM viewModel)
		{
			this.ShowActivity(typeof(CreateNewVisitorActivity), viewModel);
		}

        public void ShowPositionInfoPage(PositionInfoPageVM viewModel)
        {
            this.ShowActivity(typeof(PositionInfoActivity), viewModel);
        }

        public void StartBackgroundServices(LineDTO line)
        {
            var intent = new Intent(this, typeof(CheckpointBeaconDroidService));
            // The line reaches the service as a serialized string under the "line" extra.
            intent.PutExtra("line", new JsonStringSerializer().Serialize(line));
            // From API level 26, starting background services is restricted, so the service is
            // started as a foreground service there; older versions use a plain StartService.
            if ((int) Android.OS.Build.VERSION.SdkInt >= 26)
			{
                this.StartForegroundService(intent);
            }
            else
			{
                this.StartService(intent);
            }
        }

        public void FinishBackgroundServices()
        {
            var intent = new Intent(this, typeof(CheckpointBeaconDroidService));
            // Stops the service with an intent that names the same class; no extras are needed for
            // that.
            StopService(intent);
        }

        public bool IsBackgroundServicesStarted()
        {
            return CheckpointBeaconDroidService.IsStarted;
        }

        protected override void OnStart()
        {
            base.OnStart();
            // Runs each time the activity becomes visible, after base.OnStart, and hands over to
            // CheckpointBeaconDroidService.RestartDialogIfNeeded.
            CheckpointBeaconDroidService.RestartDialogIfNeeded();
        }

        public void ShowActivateMonitoringConfirmationMessage(ConfirmationPageVM viewModel)
		{
			try
			{
				_confirmationDialog?.Dismiss();
			}
			catch (Exception)
			{
			}

			_confirmationDialog = new ConfirmationDialog(this, viewModel);
			// Shown as cancelable. The previous confirmation dialog was dismissed above with any
			// exception ignored, as for the other two dialogs.
			_confirmationDialog.SetCancelable(true);
			ShowDialog(_confirmationDialog);
		}

		public void ShowChat(ChatPageVM viewModel)
		{
			this.ShowActivity(typeof(ChatActivity), viewModel);
		}

		public void ShowSelectCheckpointPage(SelectCheckpointPageVM viewModel)
        {
			try
			{
				_selectCheckpointDialog?.Dismiss();
			}
			catch (Exception)
			{
			}

			_selectCheckpointDialog = new SelectCheckpointDialog(this, viewModel);
			_selectCheckpointDialog.SetCancelable(true);
			ShowDialog(_selectCheckpointDialog);
		}
	}
}
