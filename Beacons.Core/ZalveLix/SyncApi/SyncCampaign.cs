/*
 * Groups advertisements under a campaign with a start time, an optional stop time and a display
 * duration.
 */
using System;

namespace ZalveLix.SyncApi
{
    public class SyncCampaign
    {
        public SyncCampaign()
       {
        
       }
       public long Id { get; set; }
       public string Name { get; set; }
       public DateTime StartTime { get; set; }
       public DateTime? StopTime { get; set; }
       public SyncAdvertisement[] Advertisements { get; set; }
       public long DisplayDuration { get; set; }
    }

}
