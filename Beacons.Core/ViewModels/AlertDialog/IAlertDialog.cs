/*
 * Lets the alert dialog view model open the availability-duration page or close.
 */
namespace Beacons.Core.ViewModels.AlertDialog
{
    public interface IAlertDialog
    {
        void ShowAvailabilityDurationPage(Beacons.Core.ViewModels.SelectAvailabilityDuration.SelectAvailabilityDurationPageVM viewModel);

        void Close();
    }
}
