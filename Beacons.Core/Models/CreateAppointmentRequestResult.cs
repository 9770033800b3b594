/*
 * Plain data for a created appointment: its token and code, the chosen service and time slot, the
 * customer's contact details, and the line and shop it belongs to. The line and shop ids are
 * numbers here, while the service id is a string.
 */
namespace Beacons.Core.Models
{
    // The client's view of ZalveLix.SyncApi.Management.Appointment, with the client's id and time slot types
    public class CreateAppointmentRequestResult
    {
        public string Token { get; set; }
        public string ServiceId { get; set; }
        public string ServiceName { get; set; }
        public AppoitmentTimeSlotDTO TimeSlot { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Gender { get; set; }
        public string Email { get; set; }
        public string Phone { get; set; }
        public long LineId { get; set; }
        public long ShopId { get; set; }
        public string Code { get; set; }
    }
}
