/*
 * Wraps the array of customers returned by a request; Data is null unless set.
 */
namespace Beacons.Core.Models
{
    public class CustomersRequestResult
    {
        public CustomerDTO[] Data { get; set; }
    }
}
