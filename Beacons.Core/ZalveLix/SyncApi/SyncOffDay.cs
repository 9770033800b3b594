/*
 * An off day given by day and month, with an optional year.
 */
namespace ZalveLix.SyncApi
{
    public class SyncOffDay
    {
        public int Day { get; set; }
        public int Month { get; set; }
        public int? Year { get; set; }
    }
}
