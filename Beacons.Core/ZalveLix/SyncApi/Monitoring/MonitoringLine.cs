/*
 * Snapshot of one line for monitoring. It holds the line's settings, live counts and alert
 * thresholds, along with nested arrays of its checkouts, positions and time slots.
 * MonitoringStore.Lines holds these, so a full snapshot nests store, then lines, then checkouts,
 * positions and time slots.
 */
using System;

namespace ZalveLix.SyncApi.Monitoring
{
    public class MonitoringLine
    {
        
        public int MaxPersonsInLine { get; set; }
        public int ServiceDelay { get; set; }
        public long LineId {get;set;}
        public string LineName {get;set;}
        public bool SupportPostponedCall {get;set;}
        public bool IsDiscrete {get;set;}
        public int PeopleCount {get;set;}
        public int WaitingTime {get;set;}
        public int AverageApproachTime {get;set;}
        public int AverageLargeBagServiceTime { get; set; }
        /// <summary>
        /// Marked Obsolete, beside the still-current AverageLargeBagServiceTime.
        /// </summary>
        [Obsolete] public int AverageSmallBagServiceTime {get;set;}
        public int PeopleServedToday {get;set;}
        public bool Overcharged { get; set; }
        public bool IsDelayed {get;set;}
        public int LowerAlertTime {get;set;}
        public int UpperAlertTime {get;set;}
        public int OverchargedAlertTime {get;set;}
         public int MaxPersonsInGroup { get; set; }
         public long SmsCredits { get; set; }
         public DateTime OperatingFrom { get; set; }
         public DateTime OperatingTo { get; set; }
         public DateTime ReservationStartTime { get; set; }
         /// <summary>
         /// MonitoringMode, SuggestSignUp and State are free strings; nothing here limits their
         /// values.
         /// </summary>
         public string MonitoringMode { get; set; }
        public string SuggestSignUp { get; set; }
        public MonitoringCheckout[] Checkouts { get; set; }
        public MonitoringPosition[] Positions { get; set; }
        public MonitoringTimeSlot[] TimeSlots { get; set; }

        public long Delay { get; set; }
        public string State { get; set; }

        /// <summary>
        /// FullCapacity and OccupiedCapacity are longs, unlike the int people counts above.
        /// </summary>
        public long FullCapacity { get; set; }
        public long OccupiedCapacity { get; set; }
        /// <summary>
        /// HasFreeTimeSlots is a stored flag and is not computed from the TimeSlots array.
        /// </summary>
        public bool HasFreeTimeSlots { get; set; }
        public bool Finishing { get; set; }
        public bool NotActive { get; set; }
        public bool SupportsChat { get; set; }

    }
}
