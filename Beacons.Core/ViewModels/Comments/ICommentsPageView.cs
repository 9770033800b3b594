/*
 * Lets the comments view model continue to phone or email entry, close the page, and show or hide
 * a progress message.
 */
namespace Beacons.Core.ViewModels.Comments
{
    public interface ICommentsPageView
    {
        void OpenEnterPhoneNumberPage(EnterPhoneNumber.EnterPhoneNumberPageVM viewModel);

        void Close();

        void ShowInProgressMessage(string message);

        void HideInProgressMessage();

        void OpenEnterEmailPage(EnterEmailPage.EnterEmailPageVM viewModel);
    }
}
