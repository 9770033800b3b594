/*
 * Wraps an array of Appointment objects as a single result.
 */
namespace ZalveLix.SyncApi.Management
{
    public class AppointmentsRequestResult
    {
        public Appointment[] Appointments { get; set; }
    }
}
