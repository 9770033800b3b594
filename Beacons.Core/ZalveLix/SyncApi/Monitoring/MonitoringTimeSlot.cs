/*
 * Counts the positions and persons in one time slot, split by how they joined: smartphone, group
 * reservation, paper ticket, NFC card and SMS. TotalPositions and TotalPersons are computed from
 * those five fields on each read and are not stored.
 */
using System;

namespace ZalveLix.SyncApi.Monitoring
{
    public class MonitoringTimeSlot
    {
        public int Id {get;set;}
        public DateTime? IntervalStartTime {get;set;}
        public DateTime? IntervalStopTime {get;set;}
        public int Capacity {get;set;}
        public string State { get; set; }
        public int PositionsWithSmartphone { get; set; }
        public int  PositionsWithGroupReservation { get; set; }
        public int PositionsWithPaperTicket { get; set; }
        public int PositionsWithNfcCard { get; set; }
        public int PositionsWithSms { get; set; }

        /// <summary>
        /// No setter, so this value can't be set directly and follows the five Positions fields.
        /// </summary>
        public int TotalPositions
        {
            get
            {
               // Sums all five channel counts: 3 smartphone, 2 paper ticket, 1 SMS and 0 for the
               // rest gives 6. A new channel must be added here as well.
               return PositionsWithSmartphone + PositionsWithPaperTicket + PositionsWithNfcCard + PositionsWithSms + PositionsWithGroupReservation;
            }
        }
        public int PersonsWithSmartphone { get; set; }
        public int PersonsWithGroupReservation { get; set; }
        public int PersonsWithPaperTicket { get; set; }
        public int PersonsWithNfcCard { get; set; }
        public int PersonsWithSms { get; set; }
        public int TotalPersons
        {
            get
            {
                // The same five-way sum as TotalPositions, taken over the Persons fields.
                return PersonsWithSmartphone + PersonsWithPaperTicket + PersonsWithNfcCard + PersonsWithSms + PersonsWithGroupReservation;
            }
        }
    }
}
