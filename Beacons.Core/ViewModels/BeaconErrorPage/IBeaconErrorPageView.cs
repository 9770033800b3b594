/*
 * Lets the beacon error view model ask its view to cancel.
 */
namespace Beacons.Core.ViewModels.BeaconErrorPage
{
    public interface IBeaconErrorPageView
    {
        void Cancel();
    }
}
