/*
 * Carries what a customer supplies to join a line in a store: visitor count, contact details,
 * language, an optional service and time slot, comments and a mode string.
 */
namespace ZalveLix.SyncApi.Management
{
    public class JoinLineRequest
    {
        public long StoreId { get; set; }
        public long LineId { get; set; }
        public int VisitorsCount { get; set; }
        public string PhoneNumber { get; set; }
        public string Language { get; set; }
        public string CustomerFirstName { get; set; }
        public string CustomerLastName { get; set; }
        public long? ServiceId { get; set; }
        public string Comments { get; set; }
        public string Email { get; set; }
        public string Mode { get; set; }
        /// <summary>
        /// TimeSlotId is a nullable long, so a join may name no time slot.
        /// </summary>
        public long? TimeSlotId { get; set; }
        
    }
}
