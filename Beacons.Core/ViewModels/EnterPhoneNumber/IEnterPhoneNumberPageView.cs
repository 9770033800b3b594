/*
 * Lets the phone entry view model close its page and show or hide a progress message.
 */
namespace Beacons.Core.ViewModels.EnterPhoneNumber
{
    public interface IEnterPhoneNumberPageView
    {
        void Close();

        void ShowInProgressMessage(string message);

        void HideInProgressMessage();
    }
}
