/*
 * Lets the reports view model open the appointments page.
 */
namespace Beacons.Core.ViewModels.ReportsPage
{
    public interface IReportsPage
    {
        void ShowAppoitmentsPage(Beacons.Core.ViewModels.AppointmentsPage.AppointmentsPageVM viewModel);
    }
}
