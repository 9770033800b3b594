/*
 * Lets the services choice view model continue to comments, phone, email, checkout-time,
 * available-time or appointment date-time pages, close the page, and show or hide a progress
 * message during slow work.
 */
namespace Beacons.Core.ViewModels.ServicesChoice
{
    public interface IServicesChoicePageView
    {
        void OpenCommentsPage(Beacons.Core.ViewModels.Comments.CommentsPageVM viewModel);

        void OpenEnterPhoneNumberPage(EnterPhoneNumber.EnterPhoneNumberPageVM viewModel);

        void Close();

        void ShowInProgressMessage(string message);

        void HideInProgressMessage();

        void OpenEnterEmailPage(EnterEmailPage.EnterEmailPageVM viewModel);

        void OpenCheckoutTimePage(CheckoutTime.CheckpoutTimePageVM viewModel);

        void OpenAvailableTimePage(AvailableTime.AvailableTimePageVM viewModel);

        void ShowSelectAppoinmentDateTimePage(SelectAppointmentDateTimePage.SelectAppointmentDateTimePageVM viewModel);
    }
}
