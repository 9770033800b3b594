/*
 * Carries changes to the appointment named by Id. It has the same time, services, line, comment
 * and participant fields as CreateAppointmentRequest but no customer.
 */
namespace Beacons.Core.Models
{
    public class UpdateAppointmentRequest
    {
        public string Id { get; set; }
        public ServiceTimeDTO Time { get; set; }
        public long[] ServicesIds { get; set; }
        public int LineId { get; set; }
        public string Comment { get; set; }
        public string StaffComment { get; set; }

        public int ParticipantsNumber { get; set; }
    }
}
