/*
 * Profile response whose Permissions object holds one boolean per right: checkpoint control,
 * beacon, monitor access, terminals and reports.
 */
namespace Models
{
    public class UserRights
    {
        public bool CanGiveOpenAndCloseCheckpoints { get; set; }
        public bool CanViewBeacon { get; set; }
        public bool CanGiveAccessFromMonitor { get; set; }
        public bool CanViewTerminals { get; set; }
        public bool CanViewReports { get; set; }
    }

    public class UserProfileRequestResult
    {
        public UserRights Permissions { get; set; }
    }
}
