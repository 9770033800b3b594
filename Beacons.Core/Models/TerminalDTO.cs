/*
 * Describes a terminal's hardware and supply levels, plus two response wrappers: TerminalResulDTO
 * carries one terminal under Data, and TerminalListResultDTO carries an array. Cards, tickets and
 * coins each have a current count, a maximum and a notification threshold, which is a minimum for
 * cards and tickets and a maximum for coins.
 */
namespace Models
{
    public class TerminalDTO
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public bool HasThermalPrinter { get; set; }
        public bool HasCoinAcceptor { get; set; }
        public bool HasCardDispenser { get; set; }
        public int MaxCards { get; set; }
        public int Cards { get; set; }
        public int MaxTickets { get; set; }
        public int Tickets { get; set; }
        public int MaxCoins { get; set; }
        public int Coins { get; set; }
        public int MinCardsLevelNotification { get; set; }
        public int MinTicketsLevelNotification { get; set; }
        public int MaxCoinsLevelNotification { get; set; }
        public string ShopId { get; set; }
        public string Type { get; set; }

        public bool IsEnable { get; set; }
    }

    public class TerminalResulDTO
    {
        public TerminalDTO Data { get; set; }
    }

    public class TerminalListResultDTO
    {
        public TerminalDTO[] Data { get; set; }
    }
}
