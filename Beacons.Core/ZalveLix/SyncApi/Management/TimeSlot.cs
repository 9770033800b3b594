/*
 * A time slot with value equality: two slots are equal when id, start and stop all match, and the
 * hash combines the same three, so slots work as dictionary or set keys.
 */
using System;

namespace ZalveLix.SyncApi.Management
{
    public class TimeSlot
    {
        public int Id { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime StopTime { get; set; }

        public override bool Equals(object obj)
        {
            return obj is TimeSlot other && Id == other.Id && StartTime == other.StartTime && StopTime == other.StopTime;
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(Id, StartTime, StopTime);
        }
    }
}
