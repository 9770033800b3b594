/*
 * Extends the shared ConnectionService with Android logging, optional proxy setup and a
 * connection-lost timer for HTTP requests, and it manages websocket subscriptions keyed by URL.
 * Each HTTP wrapper applies the proxy settings to the handler, logs the request under a sequence
 * number and delegates to the base implementation. It then logs the outcome under the same number
 * and passes the result through UpdateConnectionLost. Websocket state lives in three dictionaries
 * that share one key, the URL with its request parameters applied. SetSocketConnection fills them
 * and CloseSocketsConnection empties them, so the close call must get the same parameters to find
 * the entries.
 */
namespace Beacons.Droid.Services
{
    using global::System;
    using global::System.Collections.Generic;
    using Beacons.Core;
    using Beacons.Core.Common;
    using ConnectionBase.Services;
    using WebsocketClientLite.PCL;
    using global::System.Threading;
    using global::System.Threading.Tasks;
    using Android.Util;
    using IWebsocketClientLite.PCL;
    using global::System.Net.Http;
    using global::System.Net;
    using Android.Content;
    using Android.OS;

    public class ZalveLixMonitorConnectionService : ConnectionService
    {
        private const string TAG = nameof(ZalveLixMonitorConnectionService);

        /// <summary>
        /// Holds one websocket client per parameterized URL; the presence of a key marks that URL
        /// as already subscribed.
        /// </summary>
        private Dictionary<string, MessageWebSocketRx> _webSockets;

        /// <summary>
        /// Connection-status subscriptions, each of which cancels the caller's token source when
        /// its socket drops.
        /// </summary>
        private Dictionary<string, IDisposable> _webSocketLoggers;

        /// <summary>
        /// Message subscriptions created in Subscribe and disposed in CloseSocketsConnection.
        /// </summary>
        private Dictionary<string, IDisposable> _webSocketObservers;

        public ZalveLixMonitorConnectionService() : base()
        {
            ContentMediaType = "application/json";
            _webSockets = new Dictionary<string, MessageWebSocketRx>();
            _webSocketLoggers = new Dictionary<string, IDisposable>();
            _webSocketObservers = new Dictionary<string, IDisposable>();
        }

        #region request wrappers
        /// <summary>
        /// Shared by every instance and every request kind, so a number pairs one request log line
        /// with its reply line across the whole app.
        /// </summary>
        private static volatile int _requestCounter = 0;

        public override async Task<RequestResult> SendGetRequest(string url, HttpClient httpClient, HttpClientHandler handler, CancellationToken? token = null, Dictionary<string, string> requestParams = null, string ticket = null)
        {
            // The proxy is applied before the base send, so the handler carries the current
            // settings. A bad proxy configuration throws ProxyServerException here, before
            // anything is logged or sent.
            handler = SetProxyIfNeeded(handler);

            // The post-increment gives this request the current number, and the reply log below
            // reuses the same value.
            var requestId = _requestCounter++;

            Android.Util.Log.Info(TAG, $"Отправлен get запрос №{requestId}: {url}");
            if (requestParams != null)
            {
                Android.Util.Log.Info(TAG, "requestParams:");
                foreach (var pair in requestParams)
                {
                    Android.Util.Log.Info(TAG, $"  {pair.Key} - {pair.Value}");
                }
            }

            // The result is logged and then passed through UpdateConnectionLost whether or not it
            // succeeded.
            var result = await base.SendGetRequest(url, httpClient, handler, token, requestParams, ticket);

            if (result.Succeeded)
                Android.Util.Log.Info(TAG, $"Получен ответ на запрос №{requestId}: {FormatResponse(result.ResponseMessage)}");
            else
                Android.Util.Log.Info(TAG, $"Получена ошибка в ответ на запрос №{requestId}: {(int)result.ResponseCode} {FormatResponse(result.Error)}");

            return UpdateConnectionLost(result);
        }

        public override async Task<RequestResult> SendPutRequest(string url, HttpContent postData, HttpClient httpClient, HttpClientHandler handler, CancellationToken? token = null, Dictionary<string, string> requestParams = null, string ticket = null)
        {
            handler = SetProxyIfNeeded(handler);

            var requestId = _requestCounter++;

            Android.Util.Log.Info(TAG, $"Отправлен put запрос №{requestId}: {url}");
            // The body is read for the log before the same content object is handed to the base
            // send.
            Android.Util.Log.Info(TAG, "Data: " + await postData.ReadAsStringAsync());

            var result = await base.SendPutRequest(url, postData, httpClient, handler, token, requestParams, ticket);

            if (result.Succeeded)
                Android.Util.Log.Info(TAG, $"Получен ответ на запрос №{requestId}: {FormatResponse(result.ResponseMessage)}");
            else
                Android.Util.Log.Info(TAG, $"Получена ошибка в ответ на запрос №{requestId}: {(int)result.ResponseCode} {FormatResponse(result.Error)}");

            return UpdateConnectionLost(result);
        }

        public override async Task<RequestResult> SendPostRequest(string url, HttpContent postData, HttpClient httpClient, HttpClientHandler handler, CancellationToken? token = null, Dictionary<string, string> requestParams = null, string ticket = null)
        {
            handler = SetProxyIfNeeded(handler);

            var requestId = _requestCounter++;

            Android.Util.Log.Info(TAG, $"Отправлен post запрос №{requestId}: {url}");
            var postDataText = await postData.ReadAsStringAsync();
            Android.Util.Log.Info(TAG, "Data: " + postDataText);
            if (requestParams != null)
            {
                Android.Util.Log.Info(TAG, "requestParams:");
                foreach (var pair in requestParams)
                {
                    Android.Util.Log.Info(TAG, $"  {pair.Key} - {pair.Value}");
                }
            }

            var result = await base.SendPostRequest(url, postData, httpClient, handler, token, requestParams, ticket);

            if (result.Succeeded)
                Android.Util.Log.Info(TAG, $"Получен ответ на запрос №{requestId}: {FormatResponse(result.ResponseMessage)}");
            else
                Android.Util.Log.Info(TAG, $"Получена ошибка в ответ на запрос №{requestId}: {(int)result.ResponseCode} {FormatResponse(result.Error)}");

            return UpdateConnectionLost(result);
        }

        public override async Task<RequestResult> SendDeleteRequest(string url, HttpClient httpClient, HttpClientHandler handler, CancellationToken? token = null, HttpContent postData = null, Dictionary<string, string> requestParams = null, string ticket = null)
        {
            handler = SetProxyIfNeeded(handler);

            var requestId = _requestCounter++;

            Android.Util.Log.Info(TAG, $"Отправлен delete запрос №{requestId}: {url}");
            if (postData != null)
            {
                // The body is logged only when one is given, since a delete request may carry
                // none.
                Android.Util.Log.Info(TAG, "Data: " + await postData.ReadAsStringAsync());
            }
            if (requestParams != null)
            {
                Android.Util.Log.Info(TAG, "requestParams:");
                foreach (var pair in requestParams)
                {
                    Android.Util.Log.Info(TAG, $"  {pair.Key} - {pair.Value}");
                }
            }

            var result = await base.SendDeleteRequest(url, httpClient, handler, token, postData, requestParams, ticket);
            if (result.Succeeded)
                Android.Util.Log.Info(TAG, $"Получен ответ на запрос №{requestId}: {FormatResponse(result.ResponseMessage)}");
            else
                Android.Util.Log.Info(TAG, $"Получена ошибка в ответ на запрос №{requestId}: {(int)result.ResponseCode} {FormatResponse(result.Error)}");

            return UpdateConnectionLost(result);
        }

        /// <summary>
        /// The moment of the first failure in the current unbroken run of failed requests; it is
        /// null while the server answers.
        /// </summary>
        private static DateTime? _connectionLostTime;

        // Counts how long the server has been unreachable, for the connection lost notification of the pages
        private static RequestResult UpdateConnectionLost(RequestResult result)
        {
            // Connection failures and timeouts keep the earliest failure time. Any other outcome,
            // including an HTTP error reply, counts as reachable and clears it.
            if (result.RequestCancelReason == RequestCancelReason.ConnectionFailed || result.RequestCancelReason == RequestCancelReason.Timeout)
                _connectionLostTime = _connectionLostTime ?? DateTime.Now;
            else
                _connectionLostTime = null;
            // Adding 1 makes the value non-zero from the first failure. The first failure gives 1,
            // and a failure 4.7 s later gives 1 + 4 = 5. A reachable server gives 0.
            AppSettings.ConnectionLostSeconds = _connectionLostTime == null ? 0 : 1 + (int)(DateTime.Now - _connectionLostTime.Value).TotalSeconds;
            return result;
        }

        private string FormatResponse(string response)
        {
            // A null body is logged as a fixed placeholder word instead of an empty string.
            if (response == null)
                return "пусто";

            return response.Replace("{", "{").Replace("}", "}");
        }
        #endregion

        public override async Task SetSocketConnection(string url,
            Action<string> onChanged,
            Action<Exception> onError,
            Action onComplete,
            CancellationTokenSource innerCancellationTokenSource,
            Dictionary<string, string> headers = null,
            Dictionary<string, string> requestParams = null)
        {
            MessageWebSocketRx webSocketClient = null;
            try
            {
                // The parameterized URL is used both to connect and as the dictionary key, and it
                // must match what CloseSocketsConnection computes.
                url = SetRequestParams(url, requestParams, null);

                webSocketClient = new MessageWebSocketRx();

                // A URL already present means a subscription is active. This call then returns
                // without connecting or invoking any callback, and the newly created client goes
                // unused.
                if (!_webSockets.ContainsKey(url))
                    _webSockets.Add(url, webSocketClient);
                else
                {
                    Log.Info(TAG, "Подписка на socket " + url + " уже существует!");
                    return;
                }


                // If a logger entry is still present for this URL, the call only logs and does not
                // subscribe.
                if (!_webSocketLoggers.ContainsKey(url))
                {
                    Log.Info(TAG, "Подписка на socket " + url);

                    if (requestParams != null)
                    {
                        Log.Info(TAG, "requestParams:");
                        foreach (var pair in requestParams)
                        {
                            Log.Info(TAG, $"  {pair.Key} - {pair.Value}");
                        }
                    }

                    var subscriptionLogging = webSocketClient.ObserveConnectionStatus.Subscribe(
                        s =>
                        {
                            Log.Info(TAG, s.ToString());

                            // An error, a disconnect or a close cancels the caller's token source,
                            // so code waiting on it learns the socket is gone. The status stream
                            // erroring or completing does the same.
                            if (s == ConnectionStatus.ConnectionError ||
                                s == ConnectionStatus.Disconnected ||
                                s == ConnectionStatus.Closed)
                                innerCancellationTokenSource.Cancel();
                        },
                        exception =>
                        {
                            innerCancellationTokenSource.Cancel();
                        },
                        () =>
                        {
                            innerCancellationTokenSource.Cancel();
                        });

                    _webSocketLoggers.Add(url, subscriptionLogging);

                    // Awaited inside the try, so a failure to connect reaches the cleanup below.
                    await Subscribe(webSocketClient, url, headers, onChanged, onError, onComplete, innerCancellationTokenSource);
                }
                else
                    Log.Info(TAG, "Подписка на socket " + url + " уже существует!");
            }
            catch (Exception e)
            {
                Log.Info(TAG, e.Message ?? string.Empty);

                // Entries are removed only when the stored client is, by reference, the one this
                // call created, so entries owned by an earlier call for the same URL are never
                // torn down.
                if (webSocketClient != null && _webSockets.ContainsKey(url) && ReferenceEquals(_webSockets[url], webSocketClient))
                {
                    _webSockets.Remove(url);

                    if (_webSocketLoggers.ContainsKey(url))
                    {
                        _webSocketLoggers[url].Dispose();

                        _webSocketLoggers.Remove(url);
                    }
                }

                // The exception is handed to the caller's optional error callback instead of
                // propagating.
                onError?.Invoke(e);
            }
        }

        /// <summary>
        /// Opens the message receiver and forwards each message to onChanged. An error or
        /// completion first cancels the token source, then invokes the optional callback; onChanged
        /// has no null check, so it must be supplied.
        /// </summary>
        private async Task Subscribe(MessageWebSocketRx webSocketClient,
            string url,
            Dictionary<string, string> headers,
            Action<string> onChanged,
            Action<Exception> onError,
            Action onComplete,
            CancellationTokenSource innerCancellationTokenSource)
        {
            var observer = await webSocketClient.CreateObservableMessageReceiver(
                new Uri(url),
                null,
                headers
                );

            var subscription = observer.Subscribe(result =>
                {
                    Log.Info(TAG, "Получен ответ на запрос " + url + ": " + result);

                    onChanged(result);
                },
                exception =>
                {
                    innerCancellationTokenSource.Cancel();

                    onError?.Invoke(exception);
                },
                () =>
                {
                    innerCancellationTokenSource.Cancel();

                    onComplete?.Invoke();
                }
            );

            // The subscription is stored only if absent; when one already exists for this URL, the
            // new subscription isn't tracked for disposal.
            if (!_webSocketObservers.ContainsKey(url))
                _webSocketObservers.Add(url, subscription);
        }

        public override async Task CloseSocketsConnection(string url, Dictionary<string, string> args)
        {
            try
            {
                // This must produce the same key as SetSocketConnection, so pass the same request
                // parameters that were used to subscribe.
                url = SetRequestParams(url, args, null);

                if (_webSockets.ContainsKey(url))
                {
                    // The socket is closed before its subscriptions are disposed. If closing
                    // throws, the remaining removals are skipped and the error is only logged.
                    await _webSockets[url].CloseAsync();

                    _webSockets.Remove(url);
                }

                if (_webSocketLoggers.ContainsKey(url))
                {
                    _webSocketLoggers[url].Dispose();

                    _webSocketLoggers.Remove(url);
                }

                if (_webSocketObservers.ContainsKey(url))
                {
                    _webSocketObservers[url].Dispose();

                    _webSocketObservers.Remove(url);
                }

                Log.Info(TAG, "Подписка на socket " + url + " успешно закрыта!");
            }
            catch (Exception e)
            {
                Log.Info(TAG, e.Message ?? string.Empty);
            }
        }

        private HttpClientHandler SetProxyIfNeeded(HttpClientHandler handler)
        {
            // UseProxy is set either way, so the handler always reflects the current setting, even
            // if it was configured before.
            if (AppSettings.UseProxy)
            {
                try
                {
                    handler.UseProxy = true;
                    handler.Proxy = new WebProxy
                    {
                        Address = new Uri($"{AppSettings.ProxyAddress}:{AppSettings.ProxyPort}"),
                        Credentials = new NetworkCredential(
                            AppSettings.ProxyLogin,
                            AppSettings.ProxyPassword)
                    };
                }
                catch (Exception e)
                {
                    // Any failure while building the proxy, such as an address that can't be
                    // parsed, is rethrown as ProxyServerException with the original message.
                    throw new ProxyServerException(e.Message);
                }
            }
            else
                handler.UseProxy = false;

            return handler;
        }
    }
}
