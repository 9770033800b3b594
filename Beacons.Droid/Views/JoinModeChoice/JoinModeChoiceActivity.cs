/*
 * Lets the user pick a join mode from a list bound to JoinModeChoicePageVM.JoinModes, and opens
 * the pages that follow that choice. Each Open method starts the matching activity through
 * ShowActivity, passing the view model it is given. Close finishes activities from the top of the
 * stack until it reaches a monitoring activity. The in-progress dialog can only be closed through
 * HideInProgressMessage.
 */
using Android.App;
using Android.Content.PM;
using Beacons.Core.Entities.Location;
using Beacons.Core.Extentions;
using Beacons.Core.Utilities;
using Beacons.Core.ViewModels.JoinModeChoice;
using Beacons.Droid.Data;
using Beacons.Droid.Infrastructure;
using Beacons.Droid.Views._base;
using EnCore.Presentation;
using EnCore.Presentation.Bindings;
using EnCore.Presentation.Frames;
using System;
using static Beacons.Core.Extentions.AppCenterManager;
using Beacons.Droid.Views.NightClubCheckpoint;
using Beacons.Droid.Views.CheckpointMonitoringPage;
using Beacons.Droid.Views.LineMonitoringPage;
using Beacons.Droid.Views.Comments;
using Beacons.Core.ViewModels.Comments;
using Beacons.Droid.Views.EnterEmail;
using Beacons.Core.ViewModels.EnterEmailPage;
using Beacons.Droid.Views.EnterPhoneNumber;
using Beacons.Core.ViewModels.EnterPhoneNumber;
using Beacons.Core.ViewModels.ServicesChoice;
using EnCore.Presentation.Bindings.Views;
using Beacons.Droid.Views.ServicesChoice;
using Beacons.Droid.Views.CheckoutTime;
using Beacons.Core.ViewModels.CheckoutTime;
using Beacons.Droid.Views.AvailableTime;
using Beacons.Core.ViewModels.AvailableTime;

namespace Beacons.Droid.Views.JoinModeChoice
{
    [Activity(Theme = "@style/Theme.BeaconMonitor.Main", ScreenOrientation = ScreenOrientation.Portrait, ConfigurationChanges = Android.Content.PM.ConfigChanges.ScreenSize | Android.Content.PM.ConfigChanges.Orientation)]
    public class JoinModeChoiceActivity : BindableActivity<JoinModeChoicePageVM>, IJoinModeChoicePageView
    {
        public override int LayoutResource => Resource.Layout.join_mode_choice;

        public override ConnectionLostNotificationView ConnectionLostNotification => FindViewById<ConnectionLostNotificationView>(Resource.Id.connectionLostNotification);

        public override void BindControls()
        {
            Title = ViewModel.Title.Text;

            this.BindFrameToChildView(Resource.Id.join_mode_list, ViewModel.JoinModes.WithAdapter(adapter =>
            {
                // Every row uses JoinModeChoiceItemCell, and the cell type argument is ignored.
                adapter.CreateCellViewFunc = type => new JoinModeChoiceItemCell(this);
            }));
        }

        public void Close()
        {

	        // Counting down from the top, the loop stops at the first NightClubCheckpoint,
	        // CheckpointMonitoring or LineMonitoringPage activity, which stays running along with
	        // everything beneath it. If none of these is present, the whole stack is finished,
	        // this activity included.
	        for (int i = BeaconMonitoringApplication.ActivityStack.Count - 1; i >= 0; i--)
	        {
		        if (
			        BeaconMonitoringApplication.ActivityStack[i] is NightClubCheckpointActivity
			        || BeaconMonitoringApplication.ActivityStack[i] is CheckpointMonitoringActivity
			        || BeaconMonitoringApplication.ActivityStack[i] is LineMonitoringPageActivity
			        )
		        {
			        break;
		        }
		        BeaconMonitoringApplication.ActivityStack[i].Finish();
	        }
        }


        AlertDialog _joinInProgressDialog;


        public void ShowInProgressMessage(string message)
        {
            var dialogBuilder = new AlertDialog.Builder(this);
            dialogBuilder.SetMessage(message);
            dialogBuilder.SetCancelable(false);
            // The dialog is kept so that HideInProgressMessage can dismiss it, and
            // SetCancelable(false) leaves that method as the only way to close it.
            _joinInProgressDialog = dialogBuilder.Show();
        }

        public void HideInProgressMessage()
        {
            try
            {
                // Does nothing when no dialog was shown or it is already closed. Errors are
                // reported and not rethrown.
                if (_joinInProgressDialog != null && _joinInProgressDialog.IsShowing)
                    _joinInProgressDialog.Dismiss();
            }
            catch (Exception e)
            {
                e.ReportIfNeededAndContinue();
            }
        }

        /// <summary>
        /// Each Open method passes its view model to ShowActivity along with the type of the
        /// activity that displays it.
        /// </summary>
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

        public void OpenServicesChoicePage(ServicesChoicePageVM viewModel)
        {
            ShowActivity(typeof(ServicesChoiceActivity), viewModel);
        }

        public void OpenCheckoutTimePage(CheckpoutTimePageVM viewModel)
        {
            ShowActivity(typeof(CheckoutTimeActivity), viewModel);
        }

        public void OpenAvailableTimePage(AvailableTimePageVM viewModel)
        {
            ShowActivity(typeof(AvailableTimeActivity), viewModel);
        }
    }
}
