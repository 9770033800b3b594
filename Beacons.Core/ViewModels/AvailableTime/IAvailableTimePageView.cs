/*
 * Lets the available-time view model move on to comments, phone or email entry, close the page,
 * and show or hide an in-progress message while work runs.
 */
namespace Beacons.Core.ViewModels.AvailableTime
{
    public interface IAvailableTimePageView
    {
        void OpenCommentsPage(Beacons.Core.ViewModels.Comments.CommentsPageVM viewModel);

        void OpenEnterPhoneNumberPage(Beacons.Core.ViewModels.EnterPhoneNumber.EnterPhoneNumberPageVM viewModel);

        void Close();

        void ShowInProgressMessage(string message);

        void HideInProgressMessage();

        void OpenEnterEmailPage(EnterEmailPage.EnterEmailPageVM viewModel);
    }
}
