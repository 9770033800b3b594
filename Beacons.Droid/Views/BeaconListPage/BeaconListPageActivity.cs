/*
 * Shows the list of beacons for one shop. It binds the view model's item list to a list view,
 * building a BeaconListItemCell for each entry. It shows the beacon info page, or the Bluetooth
 * and beacon error dialogs, when the view model calls the IBeaconListPageView methods.
 */
using Android.App;
using Android.Content.PM;
using Android.Views;
using Beacons.Core.ViewModels.BeaconErrorPage;
using Beacons.Core.ViewModels.BeaconInfoPage;
using Beacons.Core.ViewModels.BeaconListPage;
using Beacons.Core.ViewModels.BluetoothBlockPage;
using Beacons.Droid.Views.BeaconErrorPage;
using Beacons.Droid.Views.BeaconInfoPage;
using Beacons.Droid.Views.BeaconListPage.Cells;
using Beacons.Droid.Views._base;
using System;
using EnCore.Presentation;
using Beacons.Droid.Views.BluetoothBlockPage;
using EnCore.Presentation.Frames;

namespace Beacons.Droid.Views.BeaconListPage
{
    [Activity(Theme = "@style/Theme.BeaconMonitor.Main",
        ScreenOrientation = ScreenOrientation.Portrait,
        ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize | ConfigChanges.KeyboardHidden)]
    public class BeaconListPageActivity : BindableActivity<BeaconListPageVM>, IBeaconListPageView
    {
        private View _dataLoading;
        public View DataLoading => _dataLoading;

        public override int LayoutResource => Resource.Layout.BeaconListPage;
        public override ConnectionLostNotificationView ConnectionLostNotification => FindViewById<ConnectionLostNotificationView>(Resource.Id.connectionLostNotification);

        public override void InitializeControls()
        {
            base.InitializeControls();
            // DataLoading stays null until this lookup runs, which happens after the base class
            // has set up its own controls.
            _dataLoading = FindViewById(Resource.Id.dataLoading);
        }

        public override void BindControls()
        {
            // The title is set once here from the shop name; TitleController in this document also
            // sets it from the same text whenever that text changes.
            Title = ViewModel.ShopName.Text;
            this.BindFrameToChildView(Resource.Id.listView, ViewModel.Items.WithAdapter<BeaconItemVM>(adapter =>
            {
                // Every item gets the same cell type, because the requested type is ignored.
                adapter.CreateCellViewFunc = type => new BeaconListItemCell(this);
            }));
        }


        public void ShowBeaconInfoPage(BeaconInfoPageVM viewModel)
        {
            ShowActivity(typeof(BeaconInfoPageActivity), viewModel);
        }
        /// <summary>
        /// The returned action dismisses this dialog so the caller can close it later; the beacon
        /// error dialog below returns no such handle.
        /// </summary>
        public Action ShowBluetoothErrorPage(BluetoothBlockPageVM viewModel)
        {
            var dialog = new BluetoothBlockDialog(this, viewModel);
            ShowDialog(dialog);
            return () => dialog.Dismiss();
        }

        public void ShowBeaconErrorPage(BeaconErrorPageVM viewModel)
        {
            var dialog = new BeaconErrorDialog(this, viewModel);
            ShowDialog(dialog);
        }
    }
}
