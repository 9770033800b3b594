/*
 * Asks for the chat messages of a single position, identified by PositionId.
 */
namespace Beacons.Core.Models
{
    public class ChatMessagesRequest
    {
        public long PositionId { get; set; }
    }
}
