/*
 * Holds one selectable time as an id and display text; appointment requests send it back as Time.
 */
namespace Beacons.Core.Models
{
    public class ServiceTimeDTO
    {
        public string Id { get; set; }
        public string Text { get; set; }
    }
}
