/*
 * Lets the appointments view model open date-time selection, a confirmation message or the
 * services choice page.
 */
namespace Beacons.Core.ViewModels.AppointmentsPage
{
    public interface IAppointmentsPage
    {
        void ShowSelectAppoinmentDateTimePage(SelectAppointmentDateTimePage.SelectAppointmentDateTimePageVM viewModel);

        void ShowConfirmationMessage(Confirmation.ConfirmationPageVM viewModel);

        void OpenServicesChoicePage(ServicesChoice.ServicesChoicePageVM viewModel);
    }
}
