/*
 * Wraps a pending request so that a failed RequestResult gets the caller's Error text. Successful
 * results pass through, and a faulted task rethrows its exception from the continuation.
 */
using System.Threading.Tasks;

namespace ConnectionBase
{
    public static class RequestExtentions
    {
        public static Task<Services.RequestResult> WithErrorMessage(this Task<Services.RequestResult> request, string errorMessage)
        {
            return request.ContinueWith((result) =>
            {
                var response = result.GetAwaiter().GetResult();
                if (!response.Succeeded)
                {
                    response.Error = errorMessage;
                }
                return response;
            });
        }
    }
}
