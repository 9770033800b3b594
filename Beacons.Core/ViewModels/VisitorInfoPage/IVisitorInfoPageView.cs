/*
 * Lets the visitor info view model close or open chat.
 */
namespace Beacons.Core.ViewModels.VisitorInfoPage
{
    public interface IVisitorInfoPageView
    {
        void Close();

        void ShowChat(Beacons.Core.ViewModels.ChatPage.ChatPageVM viewModel);
    }
}
