/*
 * Plain data for one shop: identifiers, name, description, supported languages as one string, a
 * terminal-attention flag and an unread-message count.
 */
using Beacons.Core.Servicies;

namespace Models
{
    public class ShopDTO 
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string MonitoringId { get; set; }
        public bool HasTerminalRequiringAttention { get; set; }
        public string SupportedLanguages { get; set; }
        public int UnreadMessages { get; set; }
    }
}
