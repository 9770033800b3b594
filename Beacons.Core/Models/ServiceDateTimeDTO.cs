/*
 * Lists the time choices for one date; each ServiceTimeDTO is the type that create and update
 * requests carry as Time.
 */
using Beacons.Core.Common;
using Newtonsoft.Json;
using System;

namespace Beacons.Core.Models
{
    public class ServiceDateTimeDTO
    {
        [JsonConverter(typeof(UnixTimestampJsonConverter))]
        public DateTime Date { get; set; }
        public ServiceTimeDTO[] Times { get; set; }
    }
}
