// Stand-in for WebsocketClientLite.PCL: message websockets as Rx observables over the BCL ClientWebSocket.
using System;
using System.Collections.Generic;
using System.Net.WebSockets;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using IWebsocketClientLite.PCL;

namespace IWebsocketClientLite.PCL
{
    public enum ConnectionStatus { Connecting, Connected, Disconnected, Closed, ConnectionError }
}

namespace WebsocketClientLite.PCL
{
    public class MessageWebSocketRx : IDisposable
    {
        readonly Subject<ConnectionStatus> status = new Subject<ConnectionStatus>();
        readonly CancellationTokenSource cancel = new CancellationTokenSource();
        ClientWebSocket socket;

        public IObservable<ConnectionStatus> ObserveConnectionStatus => status.AsObservable();

        // Connects, then each subscription receives the text messages until the server closes.
        public async Task<IObservable<string>> CreateObservableMessageReceiver(Uri uri, IEnumerable<string> subProtocols = null, IDictionary<string, string> headers = null)
        {
            socket = new ClientWebSocket();
            foreach (var h in headers ?? new Dictionary<string, string>()) socket.Options.SetRequestHeader(h.Key, h.Value);
            foreach (var p in subProtocols ?? Array.Empty<string>()) socket.Options.AddSubProtocol(p);
            status.OnNext(ConnectionStatus.Connecting);
            try
            {
                await socket.ConnectAsync(uri, cancel.Token);
            }
            catch
            {
                status.OnNext(ConnectionStatus.ConnectionError);
                throw;
            }
            status.OnNext(ConnectionStatus.Connected);
            return Observable.Create<string>(async (observer, token) =>
            {
                var buffer = new byte[8192];
                var message = new StringBuilder();
                try
                {
                    while (socket.State == WebSocketState.Open)
                    {
                        var r = await socket.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationTokenSource.CreateLinkedTokenSource(token, cancel.Token).Token);
                        if (r.MessageType == WebSocketMessageType.Close) break;
                        message.Append(Encoding.UTF8.GetString(buffer, 0, r.Count));
                        if (!r.EndOfMessage) continue;
                        observer.OnNext(message.ToString());
                        message.Clear();
                    }
                    status.OnNext(ConnectionStatus.Disconnected);
                    observer.OnCompleted();
                }
                catch (OperationCanceledException)
                {
                    observer.OnCompleted();
                }
                catch (Exception e)
                {
                    status.OnNext(ConnectionStatus.ConnectionError);
                    observer.OnError(e);
                }
            });
        }

        public async Task CloseAsync()
        {
            if (socket?.State == WebSocketState.Open)
            {
                try { await socket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, "", CancellationToken.None); }
                catch (WebSocketException) { }
            }
            cancel.Cancel();
            status.OnNext(ConnectionStatus.Closed);
        }

        public void Dispose()
        {
            cancel.Cancel();
            socket?.Dispose();
            status.Dispose();
        }
    }
}
