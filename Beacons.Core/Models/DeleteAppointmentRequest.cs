/*
 * Identifies the appointment to delete by its string id, the same kind of id
 * UpdateAppointmentRequest carries.
 */
namespace Beacons.Core.Models
{
    public class DeleteAppointmentRequest
    {
        public string Id { get; set; }
    }
}
