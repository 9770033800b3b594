/*
 * Describes a line and the options a client needs to join or manage it. These include time slots,
 * services, join modes, participant limits, time zone offset and chat support. Most members are
 * settable so Json.NET can fill them.
 */
using Beacons.Core.Servicies;

namespace Beacons.Core.Models
{
    public class LineDTO
    {
        public string Id { get; set; }
        public string ShopId { get; set; }
        public string Name { get; set; }
        public int Persons { get; set; }
        public TimeSlotDTO[] TimeSlots { get; set; }
        /// <summary>
        /// Getter-only with an initializer and no constructor, so every instance reports true.
        /// </summary>
        public bool MutipleServicesSelection { get; } = true;
        public string MonitoringMode { get; set; }
        public int MinTimeToFreePlaceAfterEarlyAcceptance { get; set; }
        public LineServiceDTO[] Services { get; set; }
        public bool AppointmentAllowUserComment { get; set; }
        public bool AllowAppointmentsForFutureDate { get; set; }
        public bool ManageParticipantsNumber { get; set; }
        public bool CalculatePositionByGPS { get; set; }
        public string[] SupportedLineTypes { get; set; }
        public bool HasFreeTimeSlots { get; set; }
        public int WaitingTime { get; set; }
        public LineJoinMode[] Modes { get; set; }
        public bool Finishing { get; set; }
        public bool NotActive { get; set; }
        public bool Overcharged { get; set; }
        public int MaxParticipantsNumber { get; set; }
        /// <summary>
        /// Stored as a double, so fractional offsets such as 5.5 fit.
        /// </summary>
        public double TimeZoneOffset { get; set; }
        public bool SupportsChat { get; set; }
        public string LineServicesMode { get; }
        public string AdditionalFieldName { get; set; }
        public string LineParticipantsCaptionTemplate { get; set; }
    }
}
