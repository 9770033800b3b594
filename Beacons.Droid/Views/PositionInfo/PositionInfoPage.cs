/*
 * Detail screen for one position, binding each of its fields to a view-model frame: persons count,
 * name, reservation code, state with time, telephone, language, reservation mode, and the join,
 * call, arrive and service-start times. A further frame exposes the actions button.
 * OpenPositionActionsPage shows those actions as a dialog and replaces any earlier one. Close
 * simply finishes this activity and does not unwind the shared stack.
 */
using System;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Beacons.Core.ViewModels.EnterPhoneNumber;
using EnCore.Presentation;
using Beacons.Core.ViewModels.PositionInfo;
using Beacons.Core.Extentions;
using Beacons.Droid.Presenters.PositionInfo;
using Beacons.Droid.Views._base;
using Beacons.Droid.Views.PositionActions;
using Beacons.Core.ViewModels.PositionActions;

namespace Beacons.Droid.Views.PositionInfo
{
    /// <summary>
    /// SingleTask launch mode delivers a second launch to the existing instance instead of creating
    /// another. The listed configuration changes do not recreate the activity.
    /// </summary>
    [Activity(ScreenOrientation = ScreenOrientation.Portrait, Theme = "@style/Theme.BeaconMonitor.Main", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize | ConfigChanges.KeyboardHidden, LaunchMode = LaunchMode.SingleTask)]
    public class PositionInfoActivity : BindableActivity<PositionInfoPageVM>, IPositionInfoPageView
    {
        public override int LayoutResource => Resource.Layout.PositionInfoLayout;
        public override ConnectionLostNotificationView ConnectionLostNotification => FindViewById<ConnectionLostNotificationView>(Resource.Id.ConnectionLostNotificationView);

        /// <summary>
        /// Most recent actions dialog, kept so that a new request can dismiss the old one first. It
        /// is null until the page is first opened.
        /// </summary>
        PositionActionsDialog _positionActionsDialog;

        #region Binding
        // ##############################
        // Binding
        // ##############################

        public override void InitializeControls()
        {
            base.InitializeControls();
        }

        /// <summary>
        /// Binds eleven information frames in order, then the actions frame.
        /// </summary>
        public override void BindControls()
        {
            Title = ViewModel.Title.Text;

            this.BindFrameToChildView(Resource.Id.PositionPersonsCountFrame, ViewModel.PersonsCount);
            this.BindFrameToChildView(Resource.Id.PositionNameFrame, ViewModel.Name);
            this.BindFrameToChildView(Resource.Id.PositionReservationCodeFrame, ViewModel.ReservationCode);
            this.BindFrameToChildView(Resource.Id.PositionStateWithTimeFrame, ViewModel.StateWithTime);
            this.BindFrameToChildView(Resource.Id.PositionTelephoneCodeFrame, ViewModel.Telephone);
            this.BindFrameToChildView(Resource.Id.PositionLanguageFrame, ViewModel.Language);
            this.BindFrameToChildView(Resource.Id.PositionReservationModeFrame, ViewModel.ReservationMode);
            this.BindFrameToChildView(Resource.Id.PositionJoinTimeFrame, ViewModel.JoinTime);
            this.BindFrameToChildView(Resource.Id.PositionCallTimeFrame, ViewModel.CallTime);
            this.BindFrameToChildView(Resource.Id.PositionArriveTimeFrame, ViewModel.ArriveTime);
            this.BindFrameToChildView(Resource.Id.PositionServiceStartedTimeFrame, ViewModel.ServiceStartedTime);
          
            this.BindFrameToChildView(Resource.Id.PositActionsFrame, ViewModel.ShowPositioActions);
         
            SetupTypefaces();
        }

        /// <summary>
        /// Applies the regular Roboto face to the eleven information frames. The actions frame is
        /// not changed here.
        /// </summary>
        void SetupTypefaces()
        {
            this.ApplyTypeface(Resource.Id.PositionPersonsCountFrame, Font.RobotoRegular, TypefaceStyle.Normal);
            this.ApplyTypeface(Resource.Id.PositionNameFrame, Font.RobotoRegular, TypefaceStyle.Normal);
            this.ApplyTypeface(Resource.Id.PositionReservationCodeFrame, Font.RobotoRegular, TypefaceStyle.Normal);
            this.ApplyTypeface(Resource.Id.PositionStateWithTimeFrame, Font.RobotoRegular, TypefaceStyle.Normal);
            this.ApplyTypeface(Resource.Id.PositionTelephoneCodeFrame, Font.RobotoRegular, TypefaceStyle.Normal);
            this.ApplyTypeface(Resource.Id.PositionLanguageFrame, Font.RobotoRegular, TypefaceStyle.Normal);
            this.ApplyTypeface(Resource.Id.PositionReservationModeFrame, Font.RobotoRegular, TypefaceStyle.Normal);
            this.ApplyTypeface(Resource.Id.PositionJoinTimeFrame, Font.RobotoRegular, TypefaceStyle.Normal);
            this.ApplyTypeface(Resource.Id.PositionCallTimeFrame, Font.RobotoRegular, TypefaceStyle.Normal);
            this.ApplyTypeface(Resource.Id.PositionArriveTimeFrame, Font.RobotoRegular, TypefaceStyle.Normal);
            this.ApplyTypeface(Resource.Id.PositionServiceStartedTimeFrame, Font.RobotoRegular, TypefaceStyle.Normal);
        }

        /// <summary>
        /// Finishes only this activity. Unlike the other pages, it does not walk the shared
        /// activity stack.
        /// </summary>
        public void Close()
        {
            Finish();
        }

        /// <summary>
        /// Dismisses any earlier dialog and ignores errors from that dismissal. It then creates a
        /// new cancelable dialog for the given view model and hands it to ShowDialog, so only the
        /// latest dialog is tracked.
        /// </summary>
        public void OpenPositionActionsPage(PositionActionsPageVM viewModel)
        {
            try
            {
                if (_positionActionsDialog != null)
                {
                    _positionActionsDialog.Dismiss();
                }
            }
            catch (Exception) { }

            _positionActionsDialog = new PositionActionsDialog(this, viewModel);
            _positionActionsDialog.SetCancelable(true);
            ShowDialog(_positionActionsDialog);
        }
        #endregion
    }
}
