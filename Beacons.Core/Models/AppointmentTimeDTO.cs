/*
 * Holds an appointment time as an id and its display text, the same shape as ServiceTimeDTO.
 */
namespace Beacons.Core.Models
{
    public class AppointmentTimeDTO
    {
        public string Id { get; set; }
        public string Text { get; set; }
    }
}
