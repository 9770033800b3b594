/*
 * Plain data for one customer: a string id, a name, contact details and a numeric gender.
 */
namespace Beacons.Core.Models
{
    public class CustomerDTO
    {
        public string Id { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
        public string PhoneNumber { get; set; }

        // 0 male, 1 female
        public int Gender { get; set; }
    }
}
