/*
 * Returns the registered position id, its identity string, a not-called flag and a delay value.
 */
namespace ZalveLix.SyncApi.Management
{
    public class RegisterPositionAtCheckpointRequestResult
    {
        public long PositionId { get; set; }
        public string Identity { get; set; }
        public bool NotCalled { get; set; }
        public int Delay { get; set; }
    }
}
