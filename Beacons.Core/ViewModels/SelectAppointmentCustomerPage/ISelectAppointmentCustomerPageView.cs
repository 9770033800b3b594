/*
 * Lets the appointment customer view model open new-customer creation or call
 * CloseAllAfterAppoitments on its view.
 */
namespace Beacons.Core.ViewModels.SelectAppointmentCustomerPage
{
    public interface ISelectAppointmentCustomerPageView
    {
        void ShowCreateNewCustomerPage(Beacons.Core.ViewModels.CreateNewCustomerPage.CreateNewCustomerPageVM viewModel);

        void CloseAllAfterAppoitments();
    }
}
