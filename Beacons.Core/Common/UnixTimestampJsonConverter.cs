using Newtonsoft.Json;
using System;

namespace Beacons.Core.Common
{
    /// <summary>
    /// DateTime and DateTime? as Unix time in seconds (UTC), the unit the API uses for its other times
    /// (time slot ids, delays); the client adds the line's TimeZoneOffset itself.
    /// </summary>
    public class UnixTimestampJsonConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType) => objectType == typeof(DateTime) || objectType == typeof(DateTime?);

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
                return objectType == typeof(DateTime) ? (object)default(DateTime) : null;

            var seconds = Convert.ToDouble(reader.Value, System.Globalization.CultureInfo.InvariantCulture);
            // Fractional seconds are kept, e.g. 1.5 adds 1.5 s; the result has Kind Utc because
            // UnixEpoch does.
            return DateTime.UnixEpoch.AddSeconds(seconds);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            if (value == null)
            {
                writer.WriteNull();
                return;
            }

            var time = (DateTime)value;
            // Utc and Unspecified values are taken as UTC already; only Local is converted.
            if (time.Kind == DateTimeKind.Local)
                time = time.ToUniversalTime();
            // The fraction of a second is truncated: 1.9 s past the epoch writes 1.
            writer.WriteValue((long)(time - DateTime.UnixEpoch).TotalSeconds);
        }
    }
}
