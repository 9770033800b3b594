/*
 * Converts DateTime values that Json.NET finds in a time-of-day form. A null token reads as
 * default(DateTime). Strings are parsed with TimeSpan.Parse under the invariant culture and added
 * to today's date, so "08:30:00" reads as today at 08:30. Writing drops the date and any fraction
 * of a second, so 08:30:15.5 becomes "08:30:15".
 */
using Newtonsoft.Json;
using System;
using System.Globalization;

namespace Beacons.Core.Common
{
    /// <summary> A time of day as "HH:mm:ss", read as that time today. </summary>
    public class TimeJsonConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType) => objectType == typeof(DateTime);

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
                return default(DateTime);
            // When the reader has already turned the token into a DateTime, its date is dropped
            // and today's date is used instead.
            if (reader.Value is DateTime dateTime)
                return DateTime.Today + dateTime.TimeOfDay;

            return DateTime.Today + TimeSpan.Parse((string)reader.Value, CultureInfo.InvariantCulture);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            writer.WriteValue(((DateTime)value).ToString("HH:mm:ss", CultureInfo.InvariantCulture));
        }
    }
}
