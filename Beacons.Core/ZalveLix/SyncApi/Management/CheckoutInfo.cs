/*
 * Describes one checkout's state: id, name, active and finishing flags, waiting time, and people
 * counts for the last session and at the checkpoint.
 */
using System;

namespace ZalveLix.SyncApi.Management
{
    public class CheckoutInfo
    {
        public long CheckoutId { get; set; }
        public string Name { get; set; }
        public bool Active { get; set; }
        public bool Finishing { get; set; }
        public int WaitingTime { get; set; }
        public int PeopleServedLastSession { get; set; }
        public int PeopleMovingToCheckpoint { get; set; }
        public int PeopleServingAtCheckpoint { get; set; }
        /// <summary>
        /// The pause, open and close times are nullable, so each may be absent.
        /// </summary>
        public DateTime? PausedFrom { get; set; }
        public DateTime? OpenedTime { get; set; }
        public DateTime? ClosedTime { get; set; }
    }
}
