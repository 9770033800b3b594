/*
 * Holds one appointment: the customer's contact fields, the chosen service and time slot, the line
 * and shop it belongs to, staff comments and a code.
 */
namespace ZalveLix.SyncApi.Management
{
    public class Appointment
    {
        public string Token { get; set; }
        /// <summary>
        /// ServiceId is a nullable long, so an appointment may carry no service.
        /// </summary>
        public long? ServiceId { get; set; }
        public string ServiceName { get; set; }
        public TimeSlot TimeSlot { get; set; }
        public string Comment { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Gender { get; set; }
        public string Email { get; set; }
        public string Phone { get; set; }
        public long LineId { get; set; }
        public long ShopId { get; set; }
        public string StaffComments { get; set; }
        public string Code { get; set; }
        
    }
}
