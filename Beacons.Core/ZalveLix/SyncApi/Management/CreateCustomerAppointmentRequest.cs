/*
 * Carries a customer's first and last name, email, gender and phone number, each as a string.
 */
namespace ZalveLix.SyncApi.Management
{
    public class CreateCustomerAppointmentRequest
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
        public string Gender { get; set; }
        public string PhoneNumber { get; set; }
    }
}
