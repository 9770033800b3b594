/*
 * Marks the listed message ids as read at one shared ReadDateTime, converted with
 * UnixTimestampJsonConverter.
 */
using Beacons.Core.Common;
using Newtonsoft.Json;
using System;

namespace Beacons.Core.Models
{
    public class ReadChatMessagesRequest
    {
        public long[] ReadedMessages { get; set; }

        [JsonConverter(typeof(UnixTimestampJsonConverter))]
        public DateTime ReadDateTime { get; set; }
    }
}
