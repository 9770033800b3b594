/*
 * Carries a line's full synced configuration: service, reach and alert times, opening, reservation
 * and pause times, group size, identity types, staff schedules and services. It also holds the
 * notification settings, automation flags, zip-code rules and weekday set. OpenTime, CloseTime,
 * ReservationStartTime and the pause times are nullable ints, not DateTime values.
 */
using System;
using ZalveLix.SyncApi.Management;

namespace ZalveLix.SyncApi
{
    public class SyncLine
    {
        /// <summary>
        /// Starts StaffManagements and Services as empty arrays, so a freshly built line has
        /// neither one null; the public setters still accept null later.
        /// </summary>
        public SyncLine()
        {
            StaffManagements = new SyncStaffManagement[0];
            Services = new SyncService[0];
        }
        public long Id {get;set;}
        public string Name {get;set;}
        public string Group { get; set; }
        public int MaxAlertTimeout { get; set; }
        public int MinAlertTimeout { get; set; }
        /// <summary>
        /// Obsolete; AverageServiceTime below replaces it.
        /// </summary>
        [Obsolete("Use AverageServiceTime")]  public int LargeBagServiceTime { get; set; }
        public int AverageServiceTime { get; set; }
        public int TimeToReachCheckPoint { get; set; }
        public int MaxTimeToReachCheckPoint { get; set; }
        public int OverchargedTime { get; set; }
        public bool SupportPostponedCall { get; set; }
        public int? OpenTime { get; set; }
        public int? CloseTime { get; set; }
        public int? ReservationStartTime { get; set; }
        public int? PauseStartTime { get; set; }
        public int? PauseStopTime { get; set; }
        public bool ASAPJoinDisabled  { get; set; }
        public int MaxPersonsInGroup { get; set; }
        public IdentityTypesSync IdentityTypes { get; set; }
        public SyncStaffManagement[] StaffManagements { get; set; }
        public bool AllowCommentsFomUser {get;set;}
        public bool AllowAppointmentsForFutureDate {get;set;}
        /// <summary>
        /// LimitInDaysForFutureDate is a plain int day count that sits beside the
        /// AllowAppointmentsForFutureDate flag.
        /// </summary>
        public int LimitInDaysForFutureDate {get;set;}
        public SyncService[] Services { get; set; }

        public string MonitoringMode { get; set; }
       
        public string SuggestSignUp { get; set; }
        /// <summary>
        /// ParallelServiceDuration is nullable, so a line may leave it unset.
        /// </summary>
        public int? ParallelServiceDuration { get; set; }
        
        public int MinTimeToFreePlaceAfterEarlyAcceptance { get; set; }
        public string BlindCopyEmails { get; set; }
        public bool AuthoriseAppointmentOnWebPortal { get; set; }
        public bool AttachIcsFile  { get; set; }

        public int FreeStockPlacesTimeout { get; set; }
        public bool CalculatePositionByGPS { get; set; }

        public int MinDistanceToNearCheckpoint { get; set; }

        public bool BluetoothRequired { get; set; }

        public bool AllowStartAndEndService { get; set; }

        public bool DisplayReservationQRCode { get; set; }

        public bool DiscreteMode { get; set; }

        public string LineCalculationAlgorithmMode { get; set; }

        public bool SendSMSWhenCalled { get; set; }
        public bool NotifyWhenCalled { get; set; }
        public bool NotifyBeforeTheCall { get; set; }
        /// <summary>
        /// NotifyBeforeTheCallTime is nullable and sits beside the NotifyBeforeTheCall flag.
        /// </summary>
        public int? NotifyBeforeTheCallTime { get; set; }
        public bool NotifyWhenServiceEndedByAgent { get; set; }
        public bool NotifyWhenServiceStartedByAgent { get; set; }
        /// <summary>
        /// ManagePersonsGroup is a nullable bool, so it has three states: true, false and unset.
        /// </summary>
        public bool? ManagePersonsGroup { get; set; }
        public string ShortName { get; set; }

        public string ReservationCodeGenerationStrategy { get; set; }

         public bool SupportsChat { get; set; }

         public bool SupportAutoStartPosition { get; set; }
         public bool SupportAutoFinishPosition { get; set; }

         public bool SupportAutoCall { get; set; }

         public bool  RequestZipCode { get; set; }
         /// <summary>
         /// IfZipCodeBeginsWith is a string that sits beside the RequestZipCode flag.
         /// </summary>
         public string IfZipCodeBeginsWith { get; set; }

         /// <summary>
         /// Weekdays is nullable, so a line may carry no weekday set; the property has the same
         /// name as its type.
         /// </summary>
         public Weekdays? Weekdays { get; set; } 
         /// <summary>
         /// ServiceWithPause also appears on each SyncStaffManagement entry, so the line and each
         /// schedule carry their own flag.
         /// </summary>
         public bool ServiceWithPause { get; set; } 
    }
}
