/*
 * Turns a list of free time intervals into a flat list of fixed-length TimeSlot values. The public
 * GetFreeTimeSlots chooses a cutoff date from DaysLength and passes it to the private overload.
 * That overload walks each interval in TimeSlotLength-second steps and numbers each slot by its
 * offset in seconds from TimeSlotIdBase.
 */
using System;
using System.Linq;
using System.Collections.Generic;

namespace ZalveLix.SyncApi.Management
{
    public struct TimeInterval
    {
        public DateTime Start { get; set; }
        public DateTime Stop { get; set; }
    }
    public class TimeSlotsRequestResult
    {
        /// <summary>
        /// Reference time for slot ids: a slot that starts 3600 seconds after it gets Id 3600.
        /// </summary>
        public DateTime TimeSlotIdBase { get; set; }
        public int? DaysLength { get; set; }
        /// <summary>
        /// Slot length in seconds, used both as each slot's duration and as the step between slot
        /// starts.
        /// </summary>
        public int TimeSlotLength { get; set; }
        public TimeInterval[] FreeIntervals { get; set; }

        public List<TimeSlot> GetFreeTimeSlots()
        {
            var now = DateTime.Now.Date;
            // Without DaysLength the cutoff is today plus two days. Only dates are compared, so
            // slots falling on the cutoff day itself are still included.
            var stopDate = !this.DaysLength.HasValue? now.AddDays(2):now.AddDays(this.DaysLength.Value);
            return GetFreeTimeSlots(stopDate);
            
        }

        private List<TimeSlot> GetFreeTimeSlots(DateTime stopDate)
        {
            var retval = new List<TimeSlot>();
            // A null interval array gives an empty list, not null.
            if (FreeIntervals == null) return retval;
            foreach (var freeInterval in FreeIntervals)
            {
                var curSlotTime = freeInterval.Start;
                // This break ends the whole loop, not just this interval, so intervals that come
                // after one starting past the cutoff day are never read.
                if (curSlotTime.Date > stopDate) break;
                // Example: an interval from 9:00 to 9:45 with length 1800 gives slots 9:00–9:30
                // and 9:30–10:00, because the last slot may run past Stop.
                while (curSlotTime < freeInterval.Stop)
                {
                    if (curSlotTime.Date > stopDate) break;
                    var ts = new TimeSlot { StartTime = curSlotTime, Id = (int)(curSlotTime - TimeSlotIdBase).TotalSeconds };
                    ts.StopTime = ts.StartTime.AddSeconds(TimeSlotLength);
                    // A slot already in the list, as judged by TimeSlot's equality, is not added
                    // again.
                    if (!retval.Contains(ts)) retval.Add(ts);
                    curSlotTime = curSlotTime.AddSeconds(TimeSlotLength);
                }
            }

            return retval;
        }
    }
}
