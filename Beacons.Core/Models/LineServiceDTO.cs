/*
 * Names one service a line offers; its Id is the kind of value sent in ServicesIds.
 */
namespace Beacons.Core.Models
{
    public class LineServiceDTO
    {
        public long Id { get; set; }
        public string Name { get; set; }
    }
}
