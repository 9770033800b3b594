/*
 * Connects the Bluetooth block page's two buttons to the view's own turn-on and cancel actions,
 * and does nothing if the view is absent.
 */
namespace Beacons.Core.ViewModels.BluetoothBlockPage.Controllers
{
    public class BindingController : EnCore.Presentation.BindingController<IBluetoothBlockPageView, BluetoothBlockPageVM>
    {
        protected override void Bind()
        {
            Frame.TurnOnButton.Execute = () =>
            {
                View?.TurnOnBluetooth();
            };

            Frame.CanselButton.Execute = () =>
            {
                View?.Cansel();
            };

        }
    }
}
