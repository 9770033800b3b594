/*
 * Wraps an array of TimeSlot values as a single result.
 */
namespace ZalveLix.SyncApi.Management
{
    public class AppointmentTimeSlotsRequestResult
    {
        public TimeSlot[] TimeSlots { get; set; }
    }
}
