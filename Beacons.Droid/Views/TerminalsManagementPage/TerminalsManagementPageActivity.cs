/*
 * Lists terminals in a ListView bound to the Items of the TerminalsManagementPageVM. Each row is
 * drawn by TerminalsManagementListItemCell with a name, a warning icon and a state switch.
 * EmptyViewController fills and fades the public EmptyText view, which is also the list's empty
 * view. ShowTerminalPage opens a terminal's detail page, and ShowConfirmationMessage replaces the
 * confirmation dialog this activity still holds.
 */
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using AndroidX.CoordinatorLayout.Widget;
using Beacons.Core.Data;
using Beacons.Core.ViewModels.Confirmation;
using Beacons.Core.ViewModels.TerminalPage;
using Beacons.Core.ViewModels.TerminalsManagementPage;
using Beacons.Droid.Views.Confirmation;
using Beacons.Droid.Views.TerminalPage;
using Beacons.Droid.Views._base;
using EnCore.Presentation;
using EnCore.Presentation.Bindings;
using EnCore.Presentation.Frames;
using System;

namespace Beacons.Droid.Views.TerminalsManagementPage
{
    [Activity(
        Theme = "@style/Theme.BeaconMonitor.Main",
        ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation | ConfigChanges.KeyboardHidden,
        ScreenOrientation = ScreenOrientation.Portrait)]
    public class TerminalsManagementPageActivity : BindableActivity<TerminalsManagementPageVM>, ITerminalManagementPageView
    {
        public TextView EmptyText { get; private set; }

        public override int LayoutResource
        {
            get => Resource.Layout.terminalsListPage;
        }

        public override ConnectionLostNotificationView ConnectionLostNotification => FindViewById<ConnectionLostNotificationView>(Resource.Id.connectionLostNotification_View);

        ConfirmationDialog _confirmationDialog;

        public override void InitializeControls()
        {
            base.InitializeControls();

            EmptyText = FindViewById<TextView>(Resource.Id.terminalsEmpty_TextView);
        }

        public override void BindControls()
        {
            // The activity title is copied once from the view model's Title frame.
            Title = ViewModel.Title.Text;

            ListView listView = FindViewById<ListView>(Resource.Id.terminalListPage_ListView);
            // ListView shows its empty view when the adapter has no items; EmptyViewController
            // separately sets that view's alpha.
            listView.EmptyView = EmptyText;

            listView.BindFrame(ViewModel.Items.WithAdapter<TerminalItemVM>(adapter =>
            {
                // Every cell type string gets the same cell class; the type argument is ignored.
                adapter.CreateCellViewFunc = (string type) => new TerminalsManagementListItemCell(this);
            }));

            this.BindFrameToChildView(Resource.Id.terminalListPageLoading_ProgressBar,
                ViewModel.LoadingIndicator.InjectManualControlledVisibility((view, visible) => 
                {
                    view.Alpha = visible ? 1 : 0;
                }));

            this.BindFrameToChildView(Resource.Id.terminalLoading_ProgressBar, ViewModel.CheckpointStateChangingLoadingIndicator);
        }

        public void ShowTerminalPage(TerminalPageVM viewModel)
        {
            ShowActivity(typeof(TerminalPageActivity), viewModel);
        }

        public void ShowConfirmationMessage(ConfirmationPageVM viewModel)
        {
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

    /// <summary>
    /// Row view for one TerminalItemVM. Bind replaces the stored view model, so the click handler
    /// attached in CreateContentView acts on whichever item was bound last.
    /// </summary>
    public class TerminalsManagementListItemCell : BindableCell<TerminalItemVM>
    {
        public TerminalsManagementListItemCell(Android.Content.Context context)
                : base(context)
        {

        }

        TextView _text;
        ImageView _warningIcon;
        SwitchCompat _switch;

        public override View CreateContentView()
        {
            View view = View.Inflate(Context, Resource.Layout.terminalsListItem, null);

            _text = view.FindViewById<TextView>(Resource.Id.terminalListItemName_TextView);
            _warningIcon = view.FindViewById<ImageView>(Resource.Id.terminalListItemWarningIcon_ImageView);
            _switch = view.FindViewById<SwitchCompat>(Resource.Id.terminalListItemState_SwitchCompat);

            // Subscribed here, once per content view, rather than in Bind, so that binding again
            // adds no further handlers.
            _switch.Click += _switch_Click;

            return view;
        }

        private TerminalItemVM viewModel;


        private void SetupTypefaces()
        {
            _text.ApplyTypeface(Font.RobotoRegular);
        }

        public override void Bind(TerminalItemVM viewModel, ItemPositionEnum itemPosition)
        {
            this.viewModel = viewModel;

            _text.BindFrame(this.viewModel.Name);
            _warningIcon.BindFrame(this.viewModel.HasWarning);
            _switch.BindFrame(this.viewModel.StateCheckBox);

            SetupTypefaces();
        }


        private void _switch_Click(object sender, EventArgs e)
        {
            // The stored view model is null before the first Bind, and then a click does nothing.
            viewModel?.ChangeTerminalState?.Invoke();
        }
    }
}
