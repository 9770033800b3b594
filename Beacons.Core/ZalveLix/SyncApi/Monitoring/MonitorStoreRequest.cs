/*
 * Selects a store to monitor, by monitoring id or optional numeric id, with a language, a terminal
 * id and optional filters on lines, time slots and positions, plus a called-only flag.
 */
namespace ZalveLix.SyncApi.Monitoring
{
	public class MonitorStoreRequest
	{
	    public string StoreMonitoringId { get; set; }
		public string Language {get;set;}
		public string TerminalMonitoringId {get;set;}
		public long? StoreId {get;set;}
		public long[] LinesFilter { get; set; }
		public int[] TimeSlotsFilter { get; set; }
		public long[] PositionsFilter { get; set; }
        public bool OnlyCalledPositions { get; set; }
	}
}
