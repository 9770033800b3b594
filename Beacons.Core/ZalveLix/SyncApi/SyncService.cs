/*
 * A service with an id, a name and its length in seconds.
 */
namespace ZalveLix.SyncApi
{
    public class SyncService
    {
        public long Id { get; set; }
        public string Name { get; set; }
        public int LengthInSeconds { get; set; }
    }
}
