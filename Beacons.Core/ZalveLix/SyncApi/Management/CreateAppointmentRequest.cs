/*
 * Gathers what is needed to create an appointment: user, store monitoring id, line, optional
 * service, time slot, customer contact details, comments, language, participant count and a sync
 * flag.
 */
namespace ZalveLix.SyncApi.Management
{
    public class CreateAppointmentRequest
    {
        public long UserId { get; set; }
        public string StoreMonitoringId { get; set; }
        public long LineId { get; set; }
        /// <summary>
        /// ServiceId is an int? here, while Appointment and JoinLineRequest use long?.
        /// </summary>
        public int? ServiceId { get; set; }
        /// <summary>
        /// TimeSlot is an int here, not a TimeSlot object.
        /// </summary>
        public int TimeSlot { get; set; }
        public string Comment { get; set; }
        public string StaffComment { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Gender { get; set; }
        public string Email { get; set; }
        public string Phone { get; set; }
        public string Language { get; set; }
        public bool NeedSyncRdv { get; set; }
        public int ParticipantsNumber { get; set; }
    }
}
