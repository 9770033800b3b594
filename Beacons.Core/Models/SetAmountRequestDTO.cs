/*
 * Sets a quantity for the terminal named by TerminalId.
 */
namespace Beacons.Core.Models
{
    public class SetAmountRequestDTO
    {
        public string TerminalId { get; set; }
        public int Quantity { get; set; }
    }
}
