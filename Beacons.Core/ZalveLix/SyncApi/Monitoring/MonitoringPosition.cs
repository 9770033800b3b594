/*
 * Snapshot of one customer's position in a line. It records who the customer is, the state as a
 * string, how many people are ahead, the waits, the assigned checkpoint and the time of each stage
 * from joining to the start of service. It also carries postponement, reservation, service and
 * contact details.
 */
using System;

namespace ZalveLix.SyncApi.Monitoring
{
    public class MonitoringPosition
    {
        
        public long PositionId {get;set;}
        public long CustomerId {get;set;}
        public string Customer {get;set;}
        public bool Mixed { get; set; }
        public string PositionState {get;set;}
        public int PersonsAhead {get;set;}
        public int WaitingTime {get;set;}
        public int WaitingTimeToCall { get; set; }
        /// <summary>
        /// AssignedCheckpointId is nullable, so a position can be unassigned; AssignedCheckPoint is
        /// a separate string.
        /// </summary>
        public long? AssignedCheckpointId {get;set;}
        public string AssignedCheckPoint {get;set;}
        public DateTime JoinTime {get;set;}
        public DateTime? CallTime {get;set;}
        public DateTime? CheckPointZoneEnterTime {get;set;}
        public DateTime? CheckPointZoneLeftTime {get;set;}
        public DateTime? ServiceStartedTime {get;set;}
        /// <summary>
        /// Marked Obsolete.
        /// </summary>
        [Obsolete] public string BasketSize {get;set;}
        public int ExpectedServiceTime {get;set;}
        public int ServiceTime {get;set;}
        /// <summary>
        /// LastCustomerRequestTime and MovingToCheckpointTime are not nullable, unlike the stage
        /// times above, so when unset they hold DateTime.MinValue.
        /// </summary>
        public DateTime LastCustomerRequestTime {get;set;}
        public string RangedBeacons {get;set;}
        public DateTime MovingToCheckpointTime {get;set;}
        public bool PostponedCall {get;set;}
        /// <summary>
        /// The postponed-call interval bounds are nullable beside the PostponedCall flag.
        /// </summary>
        public DateTime? PostponedCallIntervalBegin {get;set;}
        public DateTime? PostponedCallIntervalEnd {get;set;}
        public string Identity {get;set;}
        public int PersonsQuantity { get; set; }
        public int RegisteredPersonsQuantity { get; set; }
        public string ReservationCode { get; set; }
        /// <summary>
        /// TimeSlotId is a long? here, while MonitoringTimeSlot.Id is an int.
        /// </summary>
        public long? TimeSlotId { get; set; }
        public long? ServiceId { get; set; }
        public string ServiceName { get; set; }
        public string PhoneNumber { get; set; }
        public string Comment { get; set; }
        public string StaffComment { get; set; }
        public int? LastDistanceToStore { get; set; }

        public string Language { get; set; }
    }
}
