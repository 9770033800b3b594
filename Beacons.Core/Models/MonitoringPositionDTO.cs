/*
 * Carries one queue position for the checkpoint monitoring screen, filled from JSON. It holds who
 * the customer is, which store, line and checkout the position belongs to, and its current state
 * with the times each stage began. It also holds the postponed-call window, reservation and
 * service details, and counters such as waiting times and unread messages. Each DateTime marked
 * with the converter attribute is read and written through UnixTimestampJsonConverter, and the
 * rest use Newtonsoft's defaults. Only PositionIdentity is computed rather than stored.
 */
using Beacons.Core.Common;
using Beacons.Core.Servicies;
using Beacons.Core.ViewModels.CheckpointMonitoringPage;
using Newtonsoft.Json;
using System;

namespace Models
{
    public class MonitoringPositionDTO
    {
        public long PositionId { get; set; }
        public string CustomerId { get; set; }
        public string Customer { get; set; }
        public PositionState PositionState { get; set; }
        /// <summary>
        /// JoinTime is non-nullable, unlike the other stage times, which stay null when the JSON
        /// leaves them out.
        /// </summary>
        [JsonConverter(typeof(UnixTimestampJsonConverter))]
        public DateTime JoinTime { get; set; }
        [JsonConverter(typeof(UnixTimestampJsonConverter))]
        public DateTime? CallTime { get; set; }
        [JsonConverter(typeof(UnixTimestampJsonConverter))]
        public DateTime? CheckPointZoneEnterTime { get; set; }
        [JsonConverter(typeof(UnixTimestampJsonConverter))]
        public DateTime? ServiceStartedTime { get; set; }
        public long StoreId { get; set; }
        public long LineId { get; set; }
        public long CheckoutId { get; set; }
        public string RangedBeacons { get; set; }
        public bool PostponedCall { get; set; }
        [JsonConverter(typeof(UnixTimestampJsonConverter))]
        public DateTime? PostponedCallIntervalBegin { get; set; }
        [JsonConverter(typeof(UnixTimestampJsonConverter))]
        public DateTime? PostponedCallIntervalEnd { get; set; }
        public string Identity { get; set; }
        public int RegisteredPersonsQuantity { get; set; }
        public string ReservationCode { get; set; }
        public long? TimeSlotId { get; set; }
        public long? ServiceId { get; set; }
        public long[] ServicesIds { get; set; }
        public string ServiceName { get; set; }
        public string[] ServicesNames { get; set; }
        public string Comment { get; set; }
        public string StaffComment { get; set; }

        public string AdditionalFieldValue { get; set; }

        public string NfcTagId { get; set; }
        
        [JsonConverter(typeof(UnixTimestampJsonConverter))]
        public DateTime? OfflineSince { get; set; }

        public int? DistanceToStore { get; set; }

        public string PhoneNumber { get; set; }

        public string Language { get; set; }

        public int WaitingTime { get; set; }

        public int WaitingTimeToCall { get; set; }

        public int UnreadMessages { get; set; }

        /// <summary>
        /// Recomputed from the Identity string on every read, ignoring case; a null or unrecognized
        /// value yields PositionIdentity.Unknown.
        /// </summary>
        public PositionIdentity PositionIdentity => Identity.ConvertToPositionIdentity();

    }
}
