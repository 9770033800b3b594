/*
 * Snapshot of one checkout for monitoring: name and host name, active, finishing, closed and
 * paused flags, operating hours, people counts and capacity. It also holds optional timestamps for
 * the pause, opening, closing, the current time slot, the last finished service and a dinner
 * break.
 */
using System;

namespace ZalveLix.SyncApi.Monitoring
{
    public class MonitoringCheckout
    {
        public long CheckoutId {get;set;}
        public string Name {get;set;}
        public string HostName { get; set; }
        public bool Active {get;set;}
        public bool Finishing {get;set;}
        public int WaitingTime {get;set;}
        public DateTime OperatingFrom { get; set; }
        public DateTime OperatingTo { get; set; }
        public int PeopleServedLastSession { get; set; }
        public int PeopleMovingToCheckpoint { get; set; }
        public int PeopleServingAtCheckpoint { get; set; }
        public DateTime? PausedFrom { get; set; }
        public DateTime? OpenedTime { get; set; }
        public DateTime? ClosedTime { get; set; }
        public DateTime? CurrentTimeSlotStartTime { get; set; }
        public DateTime? ExpectedCurrentTimeSlotStopTime { get; set; }
        public DateTime? LastEndServiceTime { get; set; }
        /// <summary>
        /// Closed and Paused are separate booleans beside the nullable ClosedTime and PausedFrom,
        /// and nothing here keeps each flag in step with its time.
        /// </summary>
        public bool Closed { get; set; }
        public bool Paused { get; set; }


        public DateTime? FinishingFrom { get; set; }
        public int Capacity { get; set; }
        public DateTime? DinnerStartTime { get; set; }
        public DateTime? DinnerStopTime { get; set; }

    }
}
