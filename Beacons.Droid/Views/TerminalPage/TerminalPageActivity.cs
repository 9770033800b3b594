/*
 * Shows one terminal's detail page: tickets, cards and coins rows, each with a title, amount,
 * state and edit area, plus a switch that changes the terminal's state. InitializeControls looks
 * the views up and BindControls binds them to the info frames of the TerminalPageVM.
 * StateColorController later recolors the public state views. Through ITerminalPageView,
 * ShowSetAmountPage opens a set-amount dialog anchored at the bottom of the window.
 * ShowConfirmationMessage dismisses the confirmation it still holds before showing a new one.
 */
using System;

using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using Beacons.Core.Data;
using Beacons.Core.ViewModels.Confirmation;
using Beacons.Core.ViewModels.SetAmountPage;
using Beacons.Core.ViewModels.TerminalPage;
using Beacons.Droid.Views.Confirmation;
using Beacons.Droid.Views.SetAmountPage;
using Beacons.Droid.Views._base;
using EnCore.Presentation.Frames;

namespace Beacons.Droid.Views.TerminalPage
{
    /// <summary>
    /// The activity handles screen-size, orientation and keyboard changes itself instead of being
    /// recreated, and it stays in portrait.
    /// </summary>
    [Activity(
        Theme = "@style/Theme.BeaconMonitor.Main",
        ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation | ConfigChanges.KeyboardHidden,
        ScreenOrientation = ScreenOrientation.Portrait)]
    public class TerminalPageActivity : BindableActivity<TerminalPageVM>, ITerminalPageView
    {
        TextView _stateText;
        SwitchCompat _switch;
        TextView _paperTitle;
        TextView _ticketsAmount;
        TextView _cardsTitle;
        TextView _cardsAmount;
        TextView _coinsTitle;
        TextView _coinsAmount;

        /// <summary>
        /// Public, with private setters, so that StateColorController can change their text color;
        /// they are null until InitializeControls runs.
        /// </summary>
        public TextView TicketsState { get; private set; }
        public TextView CardsState { get; private set; }
        public TextView CoinsState { get; private set; }

        public override int LayoutResource { get => Resource.Layout.terminalManagementPage; }

        public override ConnectionLostNotificationView ConnectionLostNotification => FindViewById<ConnectionLostNotificationView>(Resource.Id.connectionLostNotification_View);

        /// <summary>
        /// Holds the most recently shown confirmation so the next ShowConfirmationMessage can
        /// dismiss it first.
        /// </summary>
        ConfirmationDialog _confirmationDialog;

        public override void InitializeControls()
        {
            base.InitializeControls();

            _stateText = FindViewById<TextView>(Resource.Id.terminalStateText_TextView);
            _paperTitle = FindViewById<TextView>(Resource.Id.terminalTicketsTitle_TextView);
            _ticketsAmount = FindViewById<TextView>(Resource.Id.ticketsInfoAmount_TextView);
            TicketsState = FindViewById<TextView>(Resource.Id.terminalTicketsCountState_TextView);
            _cardsTitle = FindViewById<TextView>(Resource.Id.terminalCardsCountTitle_TextView);
            _cardsAmount = FindViewById<TextView>(Resource.Id.cardsCount_TextView);
            CardsState = FindViewById<TextView>(Resource.Id.terminalCardsCountState_TextView);
            _coinsTitle = FindViewById<TextView>(Resource.Id.terminalCoinsTitle_TextView);
            _coinsAmount = FindViewById<TextView>(Resource.Id.coinsCount_TextView);
            CoinsState = FindViewById<TextView>(Resource.Id.terminalCoinsCountState_TextView);
            _switch = FindViewById<SwitchCompat>(Resource.Id.terminalState_SwitchCompat);
            // The click handler is attached only when the switch is found in the layout.
            if (_switch != null)
                _switch.Click += _switch_Click;
        }

        private void _switch_Click(object sender, EventArgs e)
        {
            // The view model and its ChangeTerminalState delegate may both be null, and then the
            // click does nothing.
            ViewModel?.ChangeTerminalState?.Invoke();
        }

        public override void BindControls()
        {
            // Each whole row is bound to its info frame first; the row's child views are then
            // bound to that frame's Title, Amount and TerminalState sub-frames.
            this.BindFrameToChildView(Resource.Id.terminalCards_RelativeLayout, ViewModel.CardsInfo);
            this.BindFrameToChildView(Resource.Id.terminalCoins_RelativeLayout, ViewModel.CoinsInfo);
            this.BindFrameToChildView(Resource.Id.terminalTickets_RelativeLayout, ViewModel.TicketsInfo);

            _paperTitle.BindFrame(ViewModel.TicketsInfo.Title);
            _ticketsAmount.BindFrame(ViewModel.TicketsInfo.Amount);
            TicketsState.BindFrame(ViewModel.TicketsInfo.TerminalState);

            _cardsTitle.BindFrame(ViewModel.CardsInfo.Title);
            _cardsAmount.BindFrame(ViewModel.CardsInfo.Amount);
            CardsState.BindFrame(ViewModel.CardsInfo.TerminalState);

            _coinsTitle.BindFrame(ViewModel.CoinsInfo.Title);
            _coinsAmount.BindFrame(ViewModel.CoinsInfo.Amount);
            CoinsState.BindFrame(ViewModel.CoinsInfo.TerminalState);

            this.BindFrameToChildView(Resource.Id.cardsFillingState_LinearLayout, ViewModel.CardsInfo.Edit);
            this.BindFrameToChildView(Resource.Id.coinsFillingState_LinearLayout, ViewModel.CoinsInfo.Edit);
            this.BindFrameToChildView(Resource.Id.ticketsFillingState_LinearLayout, ViewModel.TicketsInfo.Edit);

            this.BindFrameToChildView(Resource.Id.terminalLoading_ProgressBar, ViewModel.StateLoadingIndicatorFrame);

            _switch.BindFrame(ViewModel.StateCheckBox);

            // The switch label is copied once from StateCheckBox.Text rather than bound, so it
            // shows the text as it was at this call.
            _stateText.Text = ViewModel.StateCheckBox.Text;

            SetupTypefaces();
        }

        public override void InitSupportActionBar()
        {
            base.InitSupportActionBar();
            // The up arrow is shown unless this is the only activity on ActivityStack: with a
            // count of 1 it is hidden, and with 2 or more it is shown.
            SupportActionBar?.SetDisplayHomeAsUpEnabled(BeaconMonitoringApplication.ActivityStack.Count != 1);
        }

        /// <summary>
        /// Titles use the medium Roboto weight; amounts and states use the regular weight, as does
        /// the switch label.
        /// </summary>
        private void SetupTypefaces()
        {
            _stateText.ApplyTypeface(Font.RobotoRegular);
            _paperTitle.ApplyTypeface(Font.RobotoMedium);
            _ticketsAmount.ApplyTypeface(Font.RobotoRegular);
            TicketsState.ApplyTypeface(Font.RobotoRegular);
            _cardsTitle.ApplyTypeface(Font.RobotoMedium);
            _cardsAmount.ApplyTypeface(Font.RobotoRegular);
            CardsState.ApplyTypeface(Font.RobotoRegular);
            _coinsTitle.ApplyTypeface(Font.RobotoMedium);
            _coinsAmount.ApplyTypeface(Font.RobotoRegular);
            CoinsState.ApplyTypeface(Font.RobotoRegular);
        }

        public void ShowSetAmountPage(SetAmountPageVM viewModel)
        {
            // The dialog window's gravity is set to the bottom before it is shown, so the dialog
            // sits at the bottom of the screen, and a touch outside it cancels it.
            var setAmountDialog = new SetAmountDialog(this, Resource.Style.AppTheme_Dialog_SetAmount, viewModel);
            var dialogWindow = setAmountDialog.Window;
            WindowManagerLayoutParams wlp = dialogWindow.Attributes;
            wlp.Gravity = GravityFlags.Bottom;
            dialogWindow.Attributes = wlp;
            setAmountDialog.SetCanceledOnTouchOutside(true);
            
            ShowDialog(setAmountDialog);
        }

        public void ShowConfirmationMessage(ConfirmationPageVM viewModel)
        {
            // Any exception from dismissing the previous dialog is swallowed, so the new
            // confirmation is still created and shown.
            try
            {
                _confirmationDialog?.Dismiss();
            }
            catch (Exception)
            {
            }

            _confirmationDialog = new ConfirmationDialog(this, viewModel);
            _confirmationDialog.SetCancelable(true);
            ShowDialog(_confirmationDialog);
        }
    }
}
