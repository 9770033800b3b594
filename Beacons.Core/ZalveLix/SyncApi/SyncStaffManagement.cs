/*
 * One staffing entry from a start date: open and close times as ints, an optional pause, a staff
 * count and a pause flag.
 */
using System;

namespace ZalveLix.SyncApi
{
    public class SyncStaffManagement
    {
        public DateTime StartDate { get; set; }
        public int OpenTime { get; set; }
        public int CloseTime { get; set; }
        public int? PauseStart { get; set; }
        public int? PauseEnd { get; set; }
        public int NumberOfStaff { get; set; }
        public bool ServiceWithPause { get; set; }
    }
}
