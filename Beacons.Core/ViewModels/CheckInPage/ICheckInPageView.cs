/*
 * Lets the check-in view model ask its view to navigate back.
 */
namespace Beacons.Core.ViewModels.CheckInPage
{
    public interface ICheckInPageView
    {
        void GoBack();
    }
}
