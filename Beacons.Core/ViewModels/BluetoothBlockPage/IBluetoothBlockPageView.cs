/*
 * Lets the Bluetooth block view model request turning Bluetooth on or cancelling.
 */
namespace Beacons.Core.ViewModels.BluetoothBlockPage
{
    public interface IBluetoothBlockPageView
    {
        void TurnOnBluetooth();

        void Cansel();
    }
}
