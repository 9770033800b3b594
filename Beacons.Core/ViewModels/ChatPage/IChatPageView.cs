/*
 * An interface for the chat page view that declares no members.
 */
namespace Beacons.Core.ViewModels.ChatPage
{
    public interface IChatPageView
    {
    }
}
