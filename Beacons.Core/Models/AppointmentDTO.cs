/*
 * Plain data for one appointment: who booked it, the service, its time and the comments of the
 * customer and the staff.
 */
namespace Beacons.Core.Models
{
    public class AppointmentDTO
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Email { get; set; }
        public string PhoneNumber { get; set; }
        public string Service { get; set; }
        public AppointmentTimeDTO Time { get; set; }
        public string Comments { get; set; }
        public string StaffComments { get; set; }
    }
}
