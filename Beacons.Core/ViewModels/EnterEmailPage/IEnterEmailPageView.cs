/*
 * Lets the email entry view model close its page and show or hide a progress message.
 */
namespace Beacons.Core.ViewModels.EnterEmailPage
{
    public interface IEnterEmailPageView
    {
        void Close();

        void ShowInProgressMessage(string message);

        void HideInProgressMessage();
    }
}
