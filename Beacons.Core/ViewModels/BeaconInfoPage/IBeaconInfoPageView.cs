/*
 * Opening the Bluetooth error page returns an Action to the calling view model.
 */
using System;

namespace Beacons.Core.ViewModels.BeaconInfoPage
{
    public interface IBeaconInfoPageView
    {
        Action ShowBluetoothErrorPage(BluetoothBlockPage.BluetoothBlockPageVM viewModel);
    }
}
