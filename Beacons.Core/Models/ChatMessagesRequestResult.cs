/*
 * Holds the chat messages returned for a position request as ChatMessageDTO instances.
 */
namespace Beacons.Core.Models
{
    public class ChatMessagesRequestResult
    {
        public ChatMessageDTO[] Messages { get; set; }
    }
}
