/*
 * Login request data: credentials, device identifier, token and preferred language.
 */
namespace Models
{
    public class UserLoginDTO
    {
        public string Email { get; set; }
        public string Password { get; set; }
        public string Udid { get; set; }
        public string Token { get; set; }
        public string Language { get; set; }
    }
}
