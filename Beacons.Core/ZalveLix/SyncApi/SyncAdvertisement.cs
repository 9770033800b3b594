/*
 * Describes one advertisement inside a campaign: name, type, link, text, an optional picture and
 * zone, the channels it may show on, and the booking and service stages after which it may show.
 * It also sets a distance limit, a minimum wait and language support.
 */
using System;

namespace ZalveLix.SyncApi
{
    public class SyncAdvertisement
    {
      
        public long Id { get; set; }
        public long? PictureId { get; set; }
        public String Name { get; set; }
        public String Type { get; set; }
        public String Link { get; set; }
        public String Text { get; set; }
        public long? ZoneId { get; set; }
        public bool InfoPad { get; set; }
        public bool Kiosk { get; set; }
        public bool PaperTicket { get; set; }
        public bool Smartphone { get; set; }
        public bool AfterBookingIsFinished { get; set; }
        public bool AfterCallToServicePoint { get; set; }
        public bool AfterServiceIsFinished { get; set; }
        public bool AfterServiceStarted { get; set; }
        public int MaximumDistanceToDisplay { get; set; }
        public int MinimumWaitingTime { get; set; }
        /// <summary>
        /// SupportedLanguages is a single string, with SupportAllLanguages as a separate flag
        /// beside it.
        /// </summary>
        public string SupportedLanguages { get; set; }
        public bool SupportAllLanguages { get; set; }
        
    }
}
