/*
 * One capacity-plan entry: a weekend flag, an int start time, a value, overbooking and stock.
 */
namespace ZalveLix.SyncApi
{
    public class SyncCapacity
    {
        public bool Weekend { get; set; }
        public int StartTime { get; set; }
        public int Value { get; set; }
        public int Overbooking { get; set; }
        public int Stock { get; set; }
    }
}
