/*
 * Beacon info page activity. It binds the list view to the page's items, with each row built as a
 * BeaconInfoItemCell, and binds the empty label to the view model's empty text. When the view
 * model asks, it opens the bluetooth block dialog.
 */
using Android.App;
using Android.Content.PM;
using Android.Widget;
using Beacons.Core.ViewModels.BeaconInfoPage;
using Beacons.Core.ViewModels.BluetoothBlockPage;
using Beacons.Droid.Views.BluetoothBlockPage;
using Beacons.Droid.Views._base;
using EnCore.Presentation;
using System;

namespace Beacons.Droid.Views.BeaconInfoPage
{
    [Activity(Theme = "@style/Theme.BeaconMonitor.Main",
        ScreenOrientation = ScreenOrientation.Portrait,
        ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize | ConfigChanges.KeyboardHidden)]
    public class BeaconInfoPageActivity : BindableActivity<BeaconInfoPageVM>, IBeaconInfoPageView
    {
        public override int LayoutResource => Resource.Layout.BeaconInfoPage;

        /// <summary>
        /// Looked up by id on every read, not cached.
        /// </summary>
        public override ConnectionLostNotificationView ConnectionLostNotification => FindViewById<ConnectionLostNotificationView>(Resource.Id.connectionLostNotification);

        public override void BindControls()
        {
            this.BindFrameToChildView(Resource.Id.listView, ViewModel.Items.WithAdapter(adapter =>
            {
                // The cell type argument is ignored, so every row uses the same cell class.
                adapter.CreateCellViewFunc = type => new BeaconInfoItemCell(this);
            }));
            this.BindFrameToChildView(Resource.Id.emptyLabel, ViewModel.EmptyText);
        }

        /// <summary>
        /// Returns a closer instead of the dialog; the caller invokes it later to dismiss this same
        /// dialog.
        /// </summary>
        public Action ShowBluetoothErrorPage(BluetoothBlockPageVM viewModel)
        {
            var dialog = new BluetoothBlockDialog(this, viewModel);
            ShowDialog(dialog);
            return () => dialog.Dismiss();
        }
    }
}
