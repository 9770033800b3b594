/*
 * Lets the checkout-time view model continue to comments, phone, email or available-time pages,
 * close itself, and show or hide a progress message around slow steps.
 */
namespace Beacons.Core.ViewModels.CheckoutTime
{
    public interface ICheckoutTimePageView
    {
        void OpenCommentsPage(Beacons.Core.ViewModels.Comments.CommentsPageVM viewModel);

        void OpenEnterPhoneNumberPage(EnterPhoneNumber.EnterPhoneNumberPageVM viewModel);

        void Close();

        void ShowInProgressMessage(string message);

        void HideInProgressMessage();

        void OpenEnterEmailPage(EnterEmailPage.EnterEmailPageVM viewModel);

        void OpenAvailableTimePage(Beacons.Core.ViewModels.AvailableTime.AvailableTimePageVM viewModel);
    }
}
