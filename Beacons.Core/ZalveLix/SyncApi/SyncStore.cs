/*
 * Root of a synced store: id, name, location, monitor id and authorisation radius, with arrays of
 * beacons, zones, checkpoints, lines, campaigns and off days. It also holds a timestamp, a time
 * zone id, a credits limit and period, a theme name and an address.
 */
using System;

namespace ZalveLix.SyncApi
{
    public class SyncStore 
    { 
        public long Id {get;set;}
        public string Name {get;set;}
        public double Latitude {get;set;}
        public double Longitude {get;set;}
        public string MonitorId { get; set; }
        public int LineAuthorisationRadius { get; set; }


        public SyncBeacon[] Beacons { get; set; }
        public SyncZone[] Zones { get; set; }
        /// <summary>
        /// Checkpoints and zones refer to beacons by long ids instead of holding SyncBeacon
        /// objects.
        /// </summary>
        public SyncCheckpoint[] Checkpoints { get; set; }
        public SyncLine[] Lines { get; set; }
        public SyncCampaign[] Campaigns { get; set; }
        public SyncOffDay[] OffDays { get; set; }

        public bool EstimationsBasedOnStatistics { get; set; }

        public long Timestamp { get; set; }

        public string TimeZoneId { get; set; }

        public decimal  CreditsGlobalLimit { get; set; }
        public DateTime CreditsPeriodStart { get; set; }
        public DateTime CreditsPeriodStop { get; set; }

        public string RdvTheme { get; set; }

        public string ZipCode { get; set; }
        public string Address { get; set; }
        public string City { get; set; }
    }
}
