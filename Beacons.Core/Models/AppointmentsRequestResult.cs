/*
 * Wraps the array of appointments returned by a request; Data is null unless set.
 */
namespace Beacons.Core.Models
{
    public class AppointmentsRequestResult
    {
        public AppointmentDTO[] Data { get; set; }
    }
}
