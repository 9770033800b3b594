/*
 * Represents one chat message tied to a position, with sender and recipient ids and times passed
 * through UnixTimestampJsonConverter. Update lets an existing instance take over another message's
 * contents.
 */
using Beacons.Core.Common;
using Newtonsoft.Json;
using System;

namespace Beacons.Core.Models
{
    public class ChatMessageDTO
    {
        public long Id { get; set; }

        public long PositionId { get; set; }

        public Guid From { get; set; }

        public Guid To { get; set; }

        public string Text { get; set; }

        public string Name { get; set; }

        [JsonConverter(typeof(UnixTimestampJsonConverter))]
        public DateTime SendDateTime { get; set; }

        [JsonConverter(typeof(UnixTimestampJsonConverter))]
        public DateTime? ReadDateTime { get; set; }

        /// <summary>
        /// Copies every property except Id from data, so this instance keeps its own identity; a
        /// null data throws NullReferenceException.
        /// </summary>
        public void Update(ChatMessageDTO data)
        {
            PositionId = data.PositionId;
            From = data.From;
            To = data.To;
            Text = data.Text;
            Name = data.Name;
            SendDateTime = data.SendDateTime;
            ReadDateTime = data.ReadDateTime;
        }
    }
}
