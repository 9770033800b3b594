/*
 * Activity for picking an appointment's date, time and crew size and entering its customer and
 * internal comments. InitializeControls caches the two comment fields and their hints;
 * BindControls binds view-model frames to the child views, with dates and times each bound to both
 * a label list and a picker list. The loading state shows a separate progress bar in place of the
 * content container. Its view-interface methods open the customer-selection page and close this
 * screen.
 */
using Android.App;
using Android.Content.PM;
using AndroidX.AppCompat.Widget;
using Beacons.Core.ViewModels.SelectAppointmentDateTimePage;
using Beacons.Core.ViewModels.SelectAppointmentCustomerPage;
using Beacons.Droid.Views._base;
using Beacons.Droid.Views.SelectAppointmentCustomerPage;
using EnCore.Presentation.Bindings;
using EnCore.Presentation;
using Android.Widget;

namespace Beacons.Droid.Views.SelectAppointmentDateTimePage
{
    /// <summary>
    /// Fixed to portrait; the listed configuration changes are handled in place instead of
    /// recreating the activity.
    /// </summary>
    [Activity(
      Theme = "@style/Theme.BeaconMonitor.Main",
      ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait,
      ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize | ConfigChanges.KeyboardHidden)]
	
    public class SelectAppointmentDateTimeActivity : BindableActivity<SelectAppointmentDateTimePageVM>, ISelectAppointmentDateTimePageView
    {
        #region Properties

        /// <summary>
        /// Set in InitializeControls and read in BindControls, so InitializeControls must run
        /// first.
        /// </summary>
        public AppCompatEditText CommentField { get; private set; }
        public TextView CommentFieldHint { get; private set; }
        public AppCompatEditText InternalCommentField { get; private set; }
        public TextView InternalCommentFieldHint { get; private set; }
        public override int LayoutResource => Resource.Layout.SelectAppointmentDateTime;

        public override ConnectionLostNotificationView ConnectionLostNotification => FindViewById<ConnectionLostNotificationView>(Resource.Id.connectionLostNotification);

        #endregion

        #region Overrideds
        public override void InitializeControls()
        {
            base.InitializeControls();
            CommentField = FindViewById<AppCompatEditText>(Resource.Id.CommentField);
            InternalCommentField = FindViewById<AppCompatEditText>(Resource.Id.InternalCommentField);
            CommentFieldHint = FindViewById<TextView>(Resource.Id.CommentFieldHint);
            InternalCommentFieldHint = FindViewById<TextView>(Resource.Id.InternalCommentFieldHint);
        }

        public override void BindControls()
        {
            Title = ViewModel.Title.Text;

            // The same LoadingIndicator frame drives this progress bar and the loadingIndicator
            // container below.
            var progressBar = FindViewById<ProgressBar>(Resource.Id.ProgressBar);

            progressBar.BindFrame(ViewModel.LoadingIndicator);

            // Visibility is handled by the callback instead of the binding's default. Example:
            // visible = true hides the container (Gone) and shows the progress bar; visible =
            // false does the reverse, so the two are never shown together.
            this.BindFrameToChildView(Resource.Id.loadingIndicator, ViewModel.LoadingIndicator.InjectManualControlledVisibility((containterView, visible) => 
            {
                if(visible)
                {
                    containterView.Visibility = Android.Views.ViewStates.Gone;
                    progressBar.Visibility = Android.Views.ViewStates.Visible;
                }
                else
                {
                    containterView.Visibility = Android.Views.ViewStates.Visible;
                    progressBar.Visibility = Android.Views.ViewStates.Gone;
                }
            }));
            
            this.BindFrameToChildView(Resource.Id.datePickerLabel, ViewModel.DateText);
            // Dates is bound to two views, dateList and datePickerList, and Times likewise to
            // timeList and timePickerList.
            this.BindFrameToChildView(Resource.Id.dateList, ViewModel.Dates);
            this.BindFrameToChildView(Resource.Id.datePickerList, ViewModel.Dates);

            this.BindFrameToChildView(Resource.Id.timePickerLabel, ViewModel.TimeText);
            this.BindFrameToChildView(Resource.Id.timeList, ViewModel.Times);
            this.BindFrameToChildView(Resource.Id.timePickerList, ViewModel.Times);


            this.BindFrameToChildView(Resource.Id.nextButton, ViewModel.NextButton);

            // Each comment field edits its frame's text.
            CommentField.BindFrame(ViewModel.Comments);
            InternalCommentField.BindFrame(ViewModel.InternalComments);

            // The containers around the comment fields are bound to the same frames as the fields
            // inside them.
            this.BindFrameToChildView(Resource.Id.fullInformationView, ViewModel.Comments);
            this.BindFrameToChildView(Resource.Id.internalInformationView, ViewModel.InternalComments);

            // The manPowerLabel takes its text from Group, and the crew-size choices come from
            // Numbers.
            this.BindFrameToChildView(Resource.Id.manPowerLabel, ViewModel.Group);
            this.BindFrameToChildView(Resource.Id.manPowerList, ViewModel.Numbers);

            SetupTypefaces();
        }  

        void SetupTypefaces()
        {
             // Fonts are applied by view id to the three section labels; the comment fields keep
             // their layout font.
             this.ApplyTypeface(Resource.Id.manPowerLabel, Font.RobotoRegular);
             this.ApplyTypeface(Resource.Id.datePickerLabel, Font.RobotoRegular);
             this.ApplyTypeface(Resource.Id.timePickerLabel, Font.RobotoRegular);
        }


        public void ShowSelectAppointmentCustomerPage(SelectAppointmentCustomerPageVM viewModel)
        {
            ShowActivity(typeof(SelectAppoitmentCustomerActivity), viewModel);
        }

        /// <summary>
        /// Finishing the activity returns to whatever screen lies below it.
        /// </summary>
        public void Close()
        {
            this.Finish();
        }
        #endregion

    }
}
