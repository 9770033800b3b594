/*
 * Lets the appointment date-time view model move on to customer selection or close.
 */
namespace Beacons.Core.ViewModels.SelectAppointmentDateTimePage
{
    public interface ISelectAppointmentDateTimePageView
    {
        void ShowSelectAppointmentCustomerPage(SelectAppointmentCustomerPage.SelectAppointmentCustomerPageVM viewModel);

        void Close();
    }
}
