using System.Threading.Tasks;

namespace ConnectionBase
{
    public static class RequestExtentions
    {
        public static Task<Services.RequestResult> WithErrorMessage(this Task<Services.RequestResult> request, string errorMessage)
        {
            request.ContinueWith((result) =>
            {
                if (result.IsFaulted || result.Exception != null || !result.Result.Succeeded)
                {
                    result.Result.Error = errorMessage;
                }
            });

            return request;
        }
    }
}
