/*
 * Describes a synced terminal: id, timestamp, monitoring id, location, names and the ids of the
 * stores it serves. It also says which hardware it has and gives capacity and notification levels
 * for tickets, coins and cards.
 */
namespace ZalveLix.SyncApi.Sync
{
    public class SyncTerminal
    {
        public long Id { get; set; }
        public long Timestamp { get; set; }
        public string MonitoringId { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }

        public string Name { get; set; }
        public string DisplayName { get; set; }
        public long[] StoreIds { get; set; }

        public bool HasNfcReader { get; set; }
        
        public bool HasThermalPrinter { get; set; }
        /// <summary>
        /// Tickets and cards have a minimum notification level, while coins have a maximum one.
        /// </summary>
        public int TiketsMaxCapacity { get; set; }
        public int TiketsMinLevelNotification { get; set; }
        public bool HasCoinAcceptor { get; set; }
        public int CoinsMaxCapacity { get; set; }
        public int CoinsMaxLevelNotification { get; set; }

        public bool HasCardDispencer { get; set; }
        public int CardsMaxCapacity { get; set; }
        public int CardsMinLevelNotification { get; set; }

        /// <summary>
        /// ReservationStartTime and the screen sizes are nullable and may be absent.
        /// </summary>
        public int? ReservationStartTime { get; set; }

        public bool IsEnable { get; set; }

        public int? ScreenHeight { get; set; }
        public int? ScreenWidth { get; set; }
       

    }
}
