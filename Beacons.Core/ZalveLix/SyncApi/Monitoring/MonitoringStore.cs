/*
 * Top of the monitoring snapshot: a store's id, monitor id, timestamp and name with its lines and
 * beacons, plus a credits limit, the credit period and the credits used.
 */
using System;

namespace ZalveLix.SyncApi.Monitoring
{
    public class MonitoringStore
    {
        public long Id { get; set; }
        public string MonitorId { get; set; }
        public long Timestamp { get; set; }
        public string Name { get; set; }
        public MonitoringLine[] Lines {get;set;}
        public MonitoringBeacon[] Beacons { get;set;}
        public decimal CreditsGlobalLimit { get; set; }
        public DateTime CreditsPeriodStart { get; set; }
        public DateTime CreditsPeriodStop { get; set; }
        public decimal UsedCredits { get; set; }
    }
}
