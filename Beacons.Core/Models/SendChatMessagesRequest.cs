/*
 * Carries a new chat message with the same fields as ChatMessageDTO except Id and ReadDateTime.
 * SendDateTime goes through UnixTimestampJsonConverter.
 */
using Beacons.Core.Common;
using Newtonsoft.Json;
using System;

namespace Beacons.Core.Models
{
    public class SendChatMessagesRequest
    {
        public Guid From { get; set; }
        public Guid To { get; set; }
        public long PositionId { get; set; }
        public string Text { get; set; }
        public string Name { get; set; }

        [JsonConverter(typeof(UnixTimestampJsonConverter))]
        public DateTime SendDateTime { get; set; }
    }
}
