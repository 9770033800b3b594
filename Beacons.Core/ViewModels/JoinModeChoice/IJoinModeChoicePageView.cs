/*
 * Lets the join-mode view model send the user on to phone, email, services, comments,
 * checkout-time or available-time pages, close the page, and show or hide a progress message
 * during work.
 */
namespace Beacons.Core.ViewModels.JoinModeChoice
{
    public interface IJoinModeChoicePageView
    {
        void OpenEnterPhoneNumberPage(EnterPhoneNumber.EnterPhoneNumberPageVM viewModel);

        void OpenServicesChoicePage(ServicesChoice.ServicesChoicePageVM viewModel);

        void OpenCommentsPage(Comments.CommentsPageVM viewModel);

        void Close();

        void ShowInProgressMessage(string message);

        void HideInProgressMessage();

        void OpenEnterEmailPage(EnterEmailPage.EnterEmailPageVM viewModel);

        void OpenCheckoutTimePage(CheckoutTime.CheckpoutTimePageVM viewModel);

        void OpenAvailableTimePage(AvailableTime.AvailableTimePageVM viewModel);
    }
}
