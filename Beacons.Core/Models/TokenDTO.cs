/*
 * Pairs the Udid value with a token string.
 */
namespace Beacons.Core.Models
{
    public class TokenDTO
    {
        public string Udid { get; set; }
        public string Token { get; set; }
    }
}
