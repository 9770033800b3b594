/*
 * Shows a dialog with a title, a message and two buttons, all bound to BluetoothBlockPageVM, and
 * implements IBluetoothBlockPageView so the view model can close it or ask it to turn Bluetooth
 * on. BindControls binds each text view and button to its frame, then sets the Roboto regular
 * typeface on all four. TurnOnBluetooth reads the beacons service state at the time of the call
 * and either asks the default Bluetooth adapter to enable or dismisses the dialog.
 */
using Android.Bluetooth;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content;
using AndroidX.AppCompat.App;

using Beacons.Core;
using Beacons.Core.ViewModels.BluetoothBlockPage;
using Beacons.Droid.CustomViews;
using Beacons.Droid.Views._base;
using EnCore.Presentation;

namespace Beacons.Droid.Views.BluetoothBlockPage
{	
	public class BluetoothBlockDialog : BindableDialog<BluetoothBlockPageVM>, IBluetoothBlockPageView
	{
        #region Properties

        public override int LayoutResource { get { return Resource.Layout.bluetooth_block_page_layout; } }

        private IBeaconsService BeaconsService
        {
            get
            {
                // Looked up through the service locator on every access; the dialog keeps no
                // reference of its own.
                return Service<IBeaconsService>.GetInstance();
            }
        }

        #endregion Properties

        #region Constructor

        public BluetoothBlockDialog(BaseActivity activity, BluetoothBlockPageVM viewModel)
            : base(activity, viewModel)
		{
		}

        #endregion Constructor

        #region Methods

        public void Cansel()
        {
            Dismiss();
        }

        public override void BindControls()
        {
            View.FindViewById<TextView>(Resource.Id.messageTitleTextView).BindFrame(ViewModel.Title);
            View.FindViewById<TextView>(Resource.Id.messageTextView).BindFrame(ViewModel.Message);
            View.FindViewById<Button>(Resource.Id.upperButton).BindFrame(ViewModel.TurnOnButton);
            View.FindViewById<Button>(Resource.Id.lowerButton).BindFrame(ViewModel.CanselButton);

            // Runs after binding, on the same four views that were just bound.
            SetupTypefaces();
        }

        void SetupTypefaces()
        {
            Activity.ApplyTypeface(Resource.Id.messageTitleTextView, Font.RobotoRegular, TypefaceStyle.Normal);
            Activity.ApplyTypeface(Resource.Id.messageTextView, Font.RobotoRegular, TypefaceStyle.Normal);
            View.FindViewById<Button>(Resource.Id.upperButton).ApplyTypeface(Font.RobotoRegular, TypefaceStyle.Normal);
            View.FindViewById<Button>(Resource.Id.lowerButton).ApplyTypeface(Font.RobotoRegular, TypefaceStyle.Normal);
        }

        public void TurnOnBluetooth()
        {
            // The adapter is enabled only when BluetoothOn is false and BluetoothEnabled is true.
            // In every other case the dialog closes, including when Bluetooth is already on.
            if (!BeaconsService.BluetoothOn && BeaconsService.BluetoothEnabled)
            {
                // The dialog is not dismissed on this branch, so it stays open after the request
                // to enable.
                BluetoothAdapter.DefaultAdapter.Enable();
            }
            else
            {
                this.Dismiss();
            }
        }

        #endregion Methods
    }
}
