/*
 * Sends HTTP requests through a caller-supplied HttpClient and packs the outcome into a
 * RequestResult. The four public verbs all funnel into SendRequest. It sets the timeout and Accept
 * header, appends query parameters and a ticket through SetRequestParams, sends, and reads the
 * body, decoding gzip itself when the handler does not. It maps transport failures to canceled,
 * proxy or connection-failed results. Before the result is built, TryHandleContent inspects the
 * body and may throw InvalidArgumentsException or InvallidStateException to the caller. Error text
 * for non-success codes comes from TryParceErrorMessage, with GetError as the fallback. Socket
 * connections are left to derived classes.
 */
using ConnectionBase.Entities;
using ZalveLix.MobileApi.V2;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.IO;
using System.IO.Compression;

namespace ConnectionBase.Services
{
    public enum HttpRequestMethod
    {
        Get,
        Post,
        Put,
        Delete,
        Head,
        Options,
        Patch
    }

    /// <summary>
    /// The caller supplies the client and handler for every send method; the service does not hold
    /// its own client.
    /// </summary>
    public interface IConnectionService
    {
        /// <summary>
        /// Content Type
        /// </summary>
        string ContentMediaType
        {
            get;
            set;
        }

        /// <summary>
        /// Таймаут в секундах
        /// </summary>
        int RequestTimeoutInSeconds
        {
            get;
            set;
        }

        string ErrorWhenConnectionFailed
        {
            get;
            set;
        }

        /// <summary>
        /// In ConnectionService the passed httpClient is disposed when the call ends, so it cannot
        /// be reused for another request.
        /// </summary>
        Task<RequestResult> SendGetRequest(string url, HttpClient httpClient, HttpClientHandler handler, CancellationToken? token = default(CancellationToken?), Dictionary<string, string> requestParams = null, string ticket = null);

        Task<RequestResult> SendPostRequest(string url, HttpContent postData, HttpClient httpClient, HttpClientHandler handler, CancellationToken? token = default(CancellationToken?), Dictionary<string, string> requestParams = null, string ticket = null);

        Task<RequestResult> SendPutRequest(string url, HttpContent postData, HttpClient httpClient, HttpClientHandler handler, CancellationToken? token = default(CancellationToken?), Dictionary<string, string> requestParams = null, string ticket = null);

        Task<RequestResult> SendDeleteRequest(string url, HttpClient httpClient, HttpClientHandler handler, CancellationToken? token = default(CancellationToken?), HttpContent postData = null, Dictionary<string, string> requestParams = null, string ticket = null);

        /// <summary>
        /// Returns a canned result after a short delay, without any network access.
        /// </summary>
        Task<RequestResult> SendFakeRequest(bool succeded, string message = "");

        Task SetSocketConnection(string url,
            Action<string> onChanged,
            Action<Exception> onError,
            Action onComplete,
            CancellationTokenSource innerCancellationTokenSource,
            Dictionary<string, string> headers = null,
            Dictionary<string, string> requestParams = null);

        Task CloseSocketsConnection(string url, Dictionary<string, string> args);
    }

    public abstract class ConnectionService : IConnectionService
    {
        /// <summary>
        /// Default Accept media type. A null or empty ContentMediaType suppresses the Accept header
        /// entirely.
        /// </summary>
        public static readonly string ContentMediaTypeDefault = "application/json";

        /// <summary>
        /// Таймаут в секундах
        /// </summary>
        private int _requestTimeoutInSeconds = 20;

        private string _errorWhenConnectionFailed = "Отсутствует интернет соединение!";

        private string _contentMediaType = ContentMediaTypeDefault;
        protected ConnectionService()
        {
        }

        /// <summary>
        /// SendRequest reads the backing field, not this property, so overriding the property does
        /// not change the timeout applied to the client.
        /// </summary>
        public virtual int RequestTimeoutInSeconds
        {
            get
            {
                return _requestTimeoutInSeconds;
            }
            set
            {
                _requestTimeoutInSeconds = value;
            }
        }

        public virtual string ErrorWhenConnectionFailed
        {
            get
            {
                return _errorWhenConnectionFailed;
            }
            set
            {
                _errorWhenConnectionFailed = value;
            }
        }


        /// <summary>
        /// As with the timeout, SendRequest reads _contentMediaType directly, so an override of
        /// this property does not reach the Accept header.
        /// </summary>
        public virtual string ContentMediaType
        {
            get
            {
                return _contentMediaType;
            }
            set
            {
                _contentMediaType = value;
            }
        }

        /// <summary>
        /// Sends no body; all request handling lives in SendRequest.
        /// </summary>
        public virtual async Task<RequestResult> SendGetRequest(string url,
            HttpClient httpClient,
            HttpClientHandler handler,
            CancellationToken? token = null,
            Dictionary<string, string> requestParams = null,
            string ticket = null)
        {
            return await SendRequest(HttpRequestMethod.Get, url, token, httpClient, handler, requestParams: requestParams, ticket: ticket);
        }

        public virtual async Task<RequestResult> SendPostRequest(string url, HttpContent postData, 
            HttpClient httpClient,
            HttpClientHandler handler,
            CancellationToken? token = null,
            Dictionary<string, string> requestParams = null,
            string ticket = null)
        {
            return await SendRequest(HttpRequestMethod.Post, url, token, httpClient, handler, postData, requestParams, ticket);
        }

        public virtual async Task<RequestResult> SendPutRequest(string url,
            HttpContent postData, 
            HttpClient httpClient,
            HttpClientHandler handler,
            CancellationToken? token = null,
            Dictionary<string, string> requestParams = null,
            string ticket = null)
        {
            return await SendRequest(HttpRequestMethod.Put, url, token, httpClient, handler, postData, requestParams, ticket);
        }

        /// <summary>
        /// The optional body forces SendRequest to build its own HttpRequestMessage, because
        /// DeleteAsync cannot carry content.
        /// </summary>
        public virtual async Task<RequestResult> SendDeleteRequest(string url,
            HttpClient httpClient,
            HttpClientHandler handler,
            CancellationToken? token = null,
            HttpContent postData = null,
            Dictionary<string, string> requestParams = null,
            string ticket = null)
        {
            return await SendRequest(HttpRequestMethod.Delete, url, token, httpClient, handler, postData, requestParams, ticket);
        }

        /// <summary>
        /// Owns the client for the duration of one call and disposes it at the end of the using
        /// block, so every call needs a fresh HttpClient. Transport failures become failed results,
        /// but exceptions from TryHandleContent, and anything thrown before the try, reach the
        /// caller.
        /// </summary>
        private async Task<RequestResult> SendRequest(
            HttpRequestMethod method,
            string url,
            CancellationToken? token,
            HttpClient client,
            HttpClientHandler handler,
            HttpContent postData = null, 
            Dictionary<string, string> requestParams = null,
            string ticket = null)
        {
            // A null token becomes CancellationToken.None, which never cancels. With no token, a
            // cancellation is therefore always reported as Timeout.
            var cancellationToken = token ?? default(CancellationToken);

            // HttpClient throws when Timeout is set on a client that has already sent a request or
            // been disposed. That exception occurs outside the try and propagates to the caller.
            client.Timeout = TimeSpan.FromSeconds(_requestTimeoutInSeconds);

            using (client)
            {
                if (!string.IsNullOrEmpty(_contentMediaType))
                {
                    client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue(_contentMediaType));
                }

                HttpResponseMessage result = null;
                // When params or a ticket are given, a malformed url makes UriBuilder throw here,
                // outside the try, so the exception goes to the caller instead of becoming a
                // failed result.
                url = SetRequestParams(url, requestParams, ticket);

                string content;
                Stream contentAsStream;
                byte[] contentAsBytes;
                try
                {
                    switch (method)
                    {
                        case HttpRequestMethod.Get:
                            result = await client.GetAsync(url, cancellationToken).ConfigureAwait(false);
                            break;
                        case HttpRequestMethod.Post:
                            result = await client.PostAsync(url, postData, cancellationToken).ConfigureAwait(false);
                            break;
                        case HttpRequestMethod.Put:
                            result = await client.PutAsync(url, postData, cancellationToken).ConfigureAwait(false);
                            break;
                        case HttpRequestMethod.Delete:
                            if (postData != null)
                            {
                                result = await client.SendAsync(new HttpRequestMessage(HttpMethod.Delete, url) { Content = postData }, cancellationToken).ConfigureAwait(false);
                            }
                            else
                            {
                                result = await client.DeleteAsync(url, cancellationToken).ConfigureAwait(false);
                            }
                            break;
                    }

                    // эксперемент с декомпрессией тела ответа
                    if (handler.SupportsAutomaticDecompression || !result.Content.Headers.Contains("Content-Encoding"))
                    {
                        content = await result.Content.ReadAsStringAsync();
                        contentAsStream = await result.Content.ReadAsStreamAsync();
                        contentAsBytes = await result.Content.ReadAsByteArrayAsync();
                    }
                    else
                    {
                        using (var compressedStream = await result.Content.ReadAsStreamAsync())
                        {
                            DecompressContent(compressedStream, out contentAsStream, out content, out contentAsBytes);
                        }
                    }
                }                
                catch (TaskCanceledException)
                {
                    // TaskCanceledException covers both the client's timeout and cancellation
                    // through the token. The token's state tells them apart: a token that was
                    // cancelled gives Manual, and anything else gives Timeout.
                    return new RequestResult 
                    {  
                        Succeeded = false,
                        Error = $"Превышен интервал ожидания ответа сервера.",
                        RequestCanceled = true,
                        RequestCancelReason = cancellationToken.IsCancellationRequested ? RequestCancelReason.Manual : RequestCancelReason.Timeout
                    };
                }
                catch (HttpRequestException ex)
                {
                    // вот по какой-то причине на нет соединени 
                    // срабатывает эта штука
                    if (ex.InnerException is WebException)
                    {
                        // The WebException status is compared by its name.
                        // ProxyNameResolutionFailure yields ProxyFailed, and every other
                        // HttpRequestException yields ConnectionFailed.
                        if ((ex.InnerException as WebException).Status.ToString() == "ProxyNameResolutionFailure")
                        {
                            return new RequestResult 
                            { 
                                Succeeded = false,
                                Error = $"Ошибка при подключении к прокси серверу",
                                RequestCancelReason = RequestCancelReason.ProxyFailed
                            };
                        }
                    }

                    return new RequestResult 
                    { 
                        Succeeded = false,
                        Error = $"Не удалось установить соединение с сервером",
                        RequestCancelReason = RequestCancelReason.ConnectionFailed
                    };
                }
                catch (Exception ex)
                {
                    // Any other exception, including one raised while reading or decompressing the
                    // body, becomes a failed result. It uses the inner message when there is one
                    // and leaves RequestCancelReason at None.
                    return new RequestResult
                    {
                        Succeeded = false,
                        Error = ex.InnerException == null ? ex.Message : ex.InnerException.Message
                    };
                }

                // Вытаскиваем сообщение от сервера об ошибке - если  HTTP.Code != 200-ok
                TryHandleContent(content);

                // TryHandleContent has already run on the body of every response, successful or
                // not. Only if it returned without throwing are the cookies and result built here.
                var cookies = new Dictionary<string, string>(GetCookies(result.Headers));
                // On a non-success code the body is not returned and only feeds Error. For
                // example, a 404 whose body is an HTML page fails JSON parsing, so GetError
                // supplies its NotFound text. ResponseHeaders holds only content headers such as
                // Content-Type, not response headers.
                return new RequestResult
                {
                    Succeeded = result.IsSuccessStatusCode,
                    Error = !result.IsSuccessStatusCode ? TryParceErrorMessage(result.StatusCode, content) : null,
                    ResponseCode = result.StatusCode,
                    ResponseMessage = result.IsSuccessStatusCode ? content : null,
                    ResponseMessageAsStream = result.IsSuccessStatusCode ? contentAsStream : null,
                    ResponseMessageAsByteArray = result.IsSuccessStatusCode ? contentAsBytes : null,
                    ResponseHeaders = result.Content.Headers.ToDictionary(x => x.Key, x => x.Value),
                    Cookies = cookies,
                    Location = result.Headers.Location
                };
            }
        }

        /// <summary>
        /// Looks for a typed server error in any body, successful or not. A matching Type becomes
        /// an exception thrown out of SendRequest. Any other failure is swallowed, including
        /// non-JSON bodies and a missing Parameters array, where the Length check throws. The two
        /// specific catch blocks exist so that the general catch does not swallow the deliberate
        /// exceptions.
        /// </summary>
        private void TryHandleContent(string content)
        {
            try
            {
                if (!String.IsNullOrEmpty(content))
                {
                    var error = JsonConvert.DeserializeObject<ApiExceptionInfo>(content);

                    if (error != null)
                    {
                        // не удачная попытка для создания бронирования, нет активного билета
                        if (error.Type == "MobileMonitoring.UnknownPositionReservationCode")
                        {
                            throw new InvalidArgumentsException(InvalidRequestArgumentsReason.UnknownPositionReservationCode, null);
                        }

                        // не удачная попытка для создания бронирования, время обслуживания прошло
                        if (error.Type == "MobileMonitoring.PositionAlreadyServed")
                        {
                            throw new InvalidArgumentsException(InvalidRequestArgumentsReason.PositionAlreadyServed, string.Empty);
                        }
                        
                        // нет банкаинфы
                        if (error.Type == "InvalidState" && error.Parameters.Length > 0)
                        {
                            var reason = InvalidStateReason.None;
                            // TryParse overwrites reason even when it fails, setting it to the
                            // enum's zero value, and the exception is thrown either way.
                            Enum.TryParse(error.Parameters[0], out reason);
                            throw new InvallidStateException(reason);
                        }
                    }                    
                }                
            }
            catch (InvalidArgumentsException ex)
            {
                throw ex;
            }
            catch (InvallidStateException ex)
            {
                throw ex;
            }            
            catch (Exception)
            {
                // No error :)
            }
        }

        /// <summary>
        /// Uses the server's ErrorText when the body deserializes as JSON, which gives null if that
        /// field is absent. A body that fails to parse, or deserializes to null, falls back to
        /// GetError.
        /// </summary>
        private string TryParceErrorMessage(HttpStatusCode code, string msg)
        {
            try
            {
                return JsonConvert.DeserializeObject<ErrorMessage>(msg).ErrorText;
            }
            catch
            {
                return GetError(code, msg);
            }
        }

        protected string SetRequestParams(string url, Dictionary<string, string> requestParams, string ticket)
        {
            if (requestParams != null || ticket != null)
            {
                var uriBuilder = new UriBuilder(url);

                // важный момент        
                uriBuilder.Port = -1;

                // могут быть уже параметры
                var oldQuery = WebUtility.UrlDecode(uriBuilder.Query);

                // расширяем новыми переданными
                var newQuery = "";

                if (requestParams != null)
                {
                    foreach (var param in requestParams)
                    {
                        if (param.Key != null && param.Key != "" && param.Value != null)
                        {
                            // The key at index 0 starts the string by assignment; every later key
                            // is appended with a leading '&'.
                            if (requestParams.Keys.ToList().IndexOf(param.Key) == 0)
                            {
                                newQuery = $"{WebUtility.UrlEncode(param.Key)}={WebUtility.UrlEncode(param.Value)}";
                            }
                            else
                            {
                                newQuery += $"&{WebUtility.UrlEncode(param.Key)}={WebUtility.UrlEncode(param.Value)}";
                            }
                        }                        
                    }
                }

                // UriBuilder.Query keeps its leading '?', hence the length check against 1 and
                // Substring(1).
                if (oldQuery != null && oldQuery.Length > 1)
                {
                    oldQuery = $"{oldQuery.Substring(1)}&{newQuery}";
                }
                else
                {
                    oldQuery = newQuery;
                }

                if (ticket != null)
                {
                    oldQuery = $"{oldQuery}/{ticket}";
                }

                uriBuilder.Query = oldQuery;
                return uriBuilder.ToString();
            }

            return url;
        }

        /// <summary>
        /// Maps selected status codes to fixed user-facing texts. A code not listed returns the raw
        /// body, which may itself be null or empty.
        /// </summary>
        private string GetError(HttpStatusCode self, string content)
        {
            switch (self)
            {
                case HttpStatusCode.BadGateway:
                    return "Доступ закрыт";
                case HttpStatusCode.BadRequest:
                    return "Некорректный запрос";
                case HttpStatusCode.Forbidden:
                    return "Доступ запрещен";
                case HttpStatusCode.GatewayTimeout:
                    return "Вышло время ожидания ответа";
                case HttpStatusCode.HttpVersionNotSupported:
                    return "Версия запроса не поддерживается";
                case HttpStatusCode.InternalServerError:
                    return "Внутренняя ошибка на сервере";
                case HttpStatusCode.MethodNotAllowed:
                    return "Данный тип запроса не поддерживается";
                case HttpStatusCode.MovedPermanently:
                    return "Сервис был перемещен";
                case HttpStatusCode.NotAcceptable:
                    return "Запрос был отвергнут сервером";
                case HttpStatusCode.NotFound: // это ошибка если нет такого сервиса в бфм
                    return "Сервис не найден";
                case HttpStatusCode.NotImplemented:
                    return "Сервис еще не реализован на сервере";
                case HttpStatusCode.ProxyAuthenticationRequired:
                    return "Требуется дополнительная аутентификация";
                case HttpStatusCode.RequestTimeout:
                    return "Вышло время ожидания ответа";
                case HttpStatusCode.RequestedRangeNotSatisfiable:
                    return "";
                case HttpStatusCode.ServiceUnavailable:
                    return "Сервис недоступен";
                case HttpStatusCode.Unauthorized: // ошибка авторизации, пусть логинится снова
                    return "Ошибка авторизации. Пожалуйста войдите заново";
                case HttpStatusCode.UnsupportedMediaType: // скоре всего не приемлемый формат сообщения
                    return "Текущий медиа-тип запроса не поддерживается";
                default:
                    return content;
            }
        }

        /// <summary>
        /// Decodes the whole body into memory once. It then serves it as a byte array, as a fresh
        /// MemoryStream at position 0, and as a string read with StreamReader's default encoding
        /// detection. Disposing the GZipStream also closes compressedStream.
        /// </summary>
        protected virtual void DecompressContent(Stream compressedStream, out Stream contentAsStream, out string content, out byte[] contentAsBytes)
        {
            using (Stream s = new GZipStream(compressedStream, CompressionMode.Decompress))
            {
                var decompressed = new MemoryStream();
                s.CopyTo(decompressed);
                contentAsBytes = decompressed.ToArray();
                contentAsStream = new MemoryStream(contentAsBytes);

                using (StreamReader sr = new StreamReader(new MemoryStream(contentAsBytes)))
                {
                    content = sr.ReadToEnd();
                }
            }
        }
                
        /// <summary>
        /// Waits 300 ms, then returns either a 500 failure or a 200 success. Unlike SendRequest,
        /// the failure case still carries message as ResponseMessage, and neither result has
        /// cookies or a stream.
        /// </summary>
        public virtual async Task<RequestResult> SendFakeRequest(bool succeded, string message = "")
        {
            await Task.Delay(300);

            if (!succeded)
            {
                return new RequestResult
                {
                    Succeeded = false,
                    ResponseCode = HttpStatusCode.InternalServerError,
                    ResponseMessage = message,
                    ResponseHeaders = new Dictionary<string, IEnumerable<string>>(),
                    Error = "Это тестовая ошибка. Нет причин для паники =)"
                };
            }

            return new RequestResult
            {
                Succeeded = true,
                ResponseCode = HttpStatusCode.OK,
                ResponseMessage = message,
                ResponseHeaders = new Dictionary<string, IEnumerable<string>>(),
                Error = null
            };
        }

        /// <summary>
        /// Follows the TryHandleContent pattern for InvalidRequestArguments: it needs at least two
        /// parameters, parses the first as the reason and passes the second as ServiceTime.
        /// </summary>
        private void TryHandleReasonPhrase(string reasonPhrase)
        {
            try
            {
                if (!String.IsNullOrEmpty(reasonPhrase))
                {
                    var error = JsonConvert.DeserializeObject<ApiExceptionInfo>(reasonPhrase);

                    if (error != null)
                    {
                        // не удачная попытка для создания бронирования
                        if (error.Type == "InvalidRequestArguments" && error.Parameters.Length > 1)
                        {
                            var reason = InvalidRequestArgumentsReason.UnknownPositionReservationCode;
                            Enum.TryParse(error.Parameters[0], out reason);
                            throw new InvalidArgumentsException(reason, error.Parameters[1]);
                        }

                        // нет банкаинфы
                        if (error.Type == "InvalidState" && error.Parameters.Length > 0)
                        {
                            var reason = InvalidStateReason.None;
                            Enum.TryParse(error.Parameters[0], out reason);
                            throw new InvallidStateException(reason);
                        }
                    }
                }
            }
            catch (InvalidArgumentsException ex)
            {
                throw ex;
            }
            catch (InvallidStateException ex)
            {
                throw ex;
            }
            catch (Exception)
            {
                // No error :)
            }
        }

        /// <summary>
        /// Derived classes supply the socket handling; the base class only declares it.
        /// </summary>
        public abstract Task SetSocketConnection(string url, Action<string> onChanged, Action<Exception> onError, Action onComplete, CancellationTokenSource innerCancellationTokenSource, Dictionary<string, string> headers = null, Dictionary<string, string> requestParams = null);

        public abstract Task CloseSocketsConnection(string url, Dictionary<string, string> args);

        /// <summary>
        /// Splits each Set-Cookie value on ';' and then on '=', so attributes enter the map
        /// alongside cookies, and a later header overwrites an earlier key. Example: 'sid=abc;
        /// Path=/' gives sid→abc and Path→/, 'HttpOnly' is skipped, and 't=a=b' gives t→a.
        /// </summary>
        private Dictionary<string, string> GetCookies(HttpResponseHeaders headers)
        {
            IEnumerable<string> cookiesHeader;
            var results = new Dictionary<string, string>();
            if (headers.TryGetValues("Set-Cookie", out cookiesHeader))
            {
                foreach (var headerValue in cookiesHeader)
                {
                    foreach (var cookieKeyAndValueStr in headerValue.Split(new char[] { ';' }))
                    {
                        var cookieKeyValue = cookieKeyAndValueStr.Split(new char[] { '=' });
                        if (cookieKeyValue.Length >= 2)
                        {
                            results[cookieKeyValue[0].Trim()] = cookieKeyValue[1].Trim();
                        }
                    }
                }
            }
            return results;
        }
    }
}
