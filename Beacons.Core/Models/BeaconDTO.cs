/*
 * Holds one beacon record as settable properties for JSON exchange: identifier, name, Major/Minor
 * pair, battery level and three optional dates that pass through UnixTimestampJsonConverter. The
 * nullable fields let absent values stay null.
 */
using System;
using Newtonsoft.Json;
using Beacons.Core.Common;
using Beacons.Core.Servicies;

namespace Models
{
    public class BeaconDTO
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public int? Major { get; set; }
        public int? Minor { get; set; }
        [JsonConverter(typeof(UnixTimestampJsonConverter))]
        public DateTime? InstallDate { get; set; }
        [JsonConverter(typeof(UnixTimestampJsonConverter))]
        public DateTime? LastChargeDate { get; set; }
        [JsonConverter(typeof(UnixTimestampJsonConverter))]
        public DateTime? LastSignalDate { get; set; }
        public int? Battery { get; set; }

        public BeaconDTO()
        {
            InstallDate = null;
            LastSignalDate = null;
        }
    }
}
