/*
 * Shows a searchable list of services with a confirm button, bound to ServicesChoicePageVM.
 * InitializeControls finds the search field and its hint and exposes them, because
 * HintAnimationController reads them through this activity. BindControls sets up the list with
 * ServiceChoiceItemCell rows, and binds the confirm button and the search frame. Through
 * IServicesChoicePageView the view model opens follow-up pages, each of which starts a new
 * activity with the given view model. It can also show and hide a blocking progress message, and
 * close the flow by unwinding the activity stack. ServiceChoiceItemCell inflates one row and binds
 * the service name and the selection image.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using Beacons.Core.Extentions;
using Beacons.Core.ViewModels._common;
using Beacons.Core.ViewModels.AvailableTime;
using Beacons.Core.ViewModels.CheckoutTime;
using Beacons.Core.ViewModels.Comments;
using Beacons.Core.ViewModels.EnterEmailPage;
using Beacons.Core.ViewModels.EnterPhoneNumber;
using Beacons.Core.ViewModels.SelectAppointmentDateTimePage;
using Beacons.Core.ViewModels.ServicesChoice;
using Beacons.Droid.Views._base;
using Beacons.Droid.Views.AvailableTime;
using Beacons.Droid.Views.CheckoutTime;
using Beacons.Droid.Views.Comments;
using Beacons.Droid.Views.EnterEmail;
using Beacons.Droid.Views.EnterPhoneNumber;
using Beacons.Droid.Views.NightClubCheckpoint;
using Beacons.Droid.Views.SelectAppointmentDateTimePage;
using EnCore.Presentation;
using EnCore.Presentation.Bindings;
using AndroidX.Core.Content;

namespace Beacons.Droid.Views.ServicesChoice
{
    [Activity(Theme = "@style/Theme.BeaconMonitor.Main", ScreenOrientation = ScreenOrientation.Portrait, ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.KeyboardHidden)]
    public class ServicesChoiceActivity : BindableActivity<ServicesChoicePageVM>, IServicesChoicePageView
    {
        #region Fields

        /// <summary>
        /// Holds only the most recently shown progress dialog; a second ShowInProgressMessage call
        /// overwrites it, and HideInProgressMessage can dismiss only that one.
        /// </summary>
        AlertDialog _joinInProgressDialog;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Null until InitializeControls runs. HintAnimationController skips its work while the
        /// field or the hint is null.
        /// </summary>
        public AppCompatEditText SearchField { get; private set; }
        public TextView SearchHint { get; private set; }
        public override int LayoutResource { get { return Resource.Layout.services_choice_page_layout; } }
        public override ConnectionLostNotificationView ConnectionLostNotification => FindViewById<ConnectionLostNotificationView>(Resource.Id.connectionLostView);

        #endregion Properties

        #region Methods

        public override void InitializeControls()
        {
            // The base initialisation runs first, and the two lookups follow it.
            base.InitializeControls();

            SearchField = FindViewById<AppCompatEditText>(Resource.Id.searchField);
            SearchHint = FindViewById<TextView>(Resource.Id.searchHintTextView);
        }

        public override void BindControls()
        {
            // Copied once at bind time, so later changes to the title are not shown.
            Title = ViewModel.Title.Text;
            this.BindFrameToChildView(Resource.Id.servicesList, ViewModel.Services.WithAdapter(adapter =>
            {
                // Every row, whatever cell type is requested, gets a new ServiceChoiceItemCell on
                // this activity.
                adapter.CreateCellViewFunc = type => new ServiceChoiceItemCell(this);
            }));
            this.BindFrameToChildView(Resource.Id.confirmButton, ViewModel.Confirm);
            // The search frame is bound twice: to the edit text itself, and to its container on
            // the next line.
            SearchField.BindFrame(ViewModel.Search);
            this.BindFrameToChildView(Resource.Id.searchFieldContainer, ViewModel.Search);
        }

        public void Close()
        {
            // Goes from the top of the stack down, finishing each activity, this one included,
            // until it meets a night club, checkpoint monitoring or line monitoring activity,
            // which stays open along with everything below it. For example, [Main,
            // CheckpointMonitoring, ServicesChoice] finishes only ServicesChoice. If none is
            // found, every activity in the stack is finished.
            for (int i = BeaconMonitoringApplication.ActivityStack.Count - 1; i >= 0; i--)
            {
                if ((BeaconMonitoringApplication.ActivityStack[i] is NightClubCheckpointActivity) ||
                    (BeaconMonitoringApplication.ActivityStack[i] is Views.CheckpointMonitoringPage.CheckpointMonitoringActivity) ||
                    (BeaconMonitoringApplication.ActivityStack[i] is Views.LineMonitoringPage.LineMonitoringPageActivity))
                {
                    break;
                }
                else
                {
                    BeaconMonitoringApplication.ActivityStack[i].Finish();
                }
            }
        }

        public void HideInProgressMessage()
        {
            try
            {
                // Handles both cases where there is nothing to do: no dialog was ever shown, or it
                // is already hidden.
                if (_joinInProgressDialog != null && _joinInProgressDialog.IsShowing)
                {
                    _joinInProgressDialog.Dismiss();
                }
            }
            catch (Exception ex) 
            {
                // Failures are reported through ReportIfNeededAndContinue and not passed on to the
                // caller.
                ex.ReportIfNeededAndContinue();
            }
        }

        public void OpenAvailableTimePage(AvailableTimePageVM viewModel)
        {
            ShowActivity(typeof(AvailableTimeActivity), viewModel);
        }

        public void OpenCheckoutTimePage(CheckpoutTimePageVM viewModel)
        {
            ShowActivity(typeof(CheckoutTimeActivity), viewModel);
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
            // Not cancelable, so only HideInProgressMessage removes it.
            builder.SetCancelable(false);

            _joinInProgressDialog = builder.Show();
        }

        public void ShowSelectAppoinmentDateTimePage(SelectAppointmentDateTimePageVM viewModel)
        {
            ShowActivity(typeof(SelectAppointmentDateTimeActivity), viewModel);
        }

        #endregion Methods
    }

    /// <summary>
    /// One row of the services list. CreateContentView must run before Bind, because Bind uses the
    /// _name and SelectedImage views found there.
    /// </summary>
    public class ServiceChoiceItemCell : BindableCell<ServiceItemVM>
    {
        #region Fields

        TextView _name;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Public so ServiceChoiceItemCellController can swap its icon when the item's IsSelected
        /// changes.
        /// </summary>
        public ImageView SelectedImage { get; private set; }

        #endregion Properties

        #region Constructor

        public ServiceChoiceItemCell(Android.Content.Context context)
            : base(context)
        {
        }

        #endregion Constructor

        #region Methods

        public override void Bind(ServiceItemVM viewModel, ItemPositionEnum itemPosition)
        {
            _name.BindFrame(viewModel.Name);
            // The image is bound to the Selectable frame, while its icon is set separately from
            // IsSelected.
            SelectedImage.BindFrame(viewModel.Selectable);
            // The typeface is applied again each time the cell is bound to an item.
            SetupTypefaces();
        }

        void SetupTypefaces()
        {
            _name.ApplyTypeface(Font.RobotoRegular, TypefaceStyle.Normal);
        }

        public override View CreateContentView()
        {
            // Inflated without a parent, and the inflated root is returned as the cell's content.
            var view = View.Inflate(Context, Resource.Layout.service_item_cell_layout, null);

            _name = view.FindViewById<TextView>(Resource.Id.nameTextView);
            SelectedImage = view.FindViewById<ImageView>(Resource.Id.isSelectedImageView);

            return view;
        }

        #endregion Methods
    }
}
