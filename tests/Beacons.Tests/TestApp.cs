using System;
using System.Collections.Generic;
using System.IO;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Beacons.Core;
using Beacons.Core.Servicies;
using ConnectionBase.Services;
using EnCore;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Beacons.Tests
{
    /// <summary> Starts the core as the app does, with settings kept in memory in place of the Android store. </summary>
    public static class TestApp
    {
        /// <summary>
        /// Lazy starts the server once per process. By default Lazy also caches a failed start and
        /// rethrows it to every later caller.
        /// </summary>
        static readonly Lazy<Task> Server = new Lazy<Task>(() => ZalveLixServer.Server.StartAsync(ServerUrl + ":80"));

        /// <summary> The queue-server stand-in that the tests' app talks to, on this machine (port 80: the client drops explicit ports). </summary>
        public static string ServerUrl => "http://127.0.0.1";

        /// <summary>
        /// Blocks until the start completes, so no request goes out before the server listens.
        /// </summary>
        static void StartServer() => Server.Value.GetAwaiter().GetResult();

        public static void Start(params Module[] more)
        {
            // The pages a host test left open are closed while their services are still registered.
            AndroidHost.Host.CloseAll();
            var modules = new List<Module> { new CoreModule(), new MemoryStoreModule() };
            modules.AddRange(more);
            Bootstrapper.Run(modules.ToArray());
        }

        /// <summary> The core with the app's connection services, against a queue-server stand-in on this machine. </summary>
        public static void StartWithServer()
        {
            StartServer();
            Start(new ClientModule());
            // What arrives from the sockets is applied on the app's main thread, in order, as in the app.
            Android.OS.Looper.MainLooper.Send(() => Dispatcher.MainContext = SynchronizationContext.Current);
            AppSettings.Url = ServerUrl;
            AppSettings.SocketUrl = ServerUrl.Replace("http", "ws");
        }

        /// <summary> The app started as Android starts it, on the host stand-in, against the queue-server stand-in; signed in when asked. </summary>
        public static AndroidHost.Host StartHost(bool signIn = false)
        {
            StartServer();
            var host = new AndroidHost.Host();
            host.Start(Path.Combine(Path.GetTempPath(), "beacons-tests", Guid.NewGuid().ToString("N")));
            host.Await("LoginPageActivity");
            if (signIn)
            {
                // The replies are not checked here; waiting for the shop list shows that the
                // sign-in worked.
                host.Run("type server_url_field " + ServerUrl);
                host.Run("type login_field staff@example.com");
                host.Run("type password_field staff");
                host.Run("tap login_button");
                host.Await("City Center");
            }
            return host;
        }

        /// <summary> Lets the app run until the screen shows the text, and returns the screen. </summary>
        public static string Await(this AndroidHost.Host host, string text, int timeoutMs = 10000)
        {
            // Counts the sleeps and not real time, so the wait can run longer than timeoutMs. The
            // screen is checked once more before throwing.
            for (var waited = 0; ; waited += 100)
            {
                var screen = host.Screen();
                if (screen.Contains(text))
                    return screen;
                if (waited > timeoutMs)
                    throw new TimeoutException($"the screen does not show \"{text}\":{Environment.NewLine}{screen}");
                Thread.Sleep(100);
            }
        }

        /// <summary> Polls the condition, for what arrives from the server's websockets. </summary>
        public static async Task Until(Func<bool> condition, int timeoutMs = 10000)
        {
            // A condition already true returns at once. Otherwise it is checked every 50 ms until
            // timeoutMs is passed.
            for (var waited = 0; !condition(); waited += 50)
            {
                if (waited > timeoutMs)
                    throw new TimeoutException("the condition did not come true");
                await Task.Delay(50);
            }
        }

        class MemoryStoreModule : Module
        {
            public override void RegisterServices(ICompositionBatch batch)
            {
                batch.Register<IAppKeyValueStore>(() => new MemoryStore());
            }
        }

        class MemoryStore : IAppKeyValueStore
        {
            readonly Dictionary<string, string> _values = new Dictionary<string, string>();

            public string this[string key]
            {
                // A missing key reads as null instead of throwing.
                get => _values.TryGetValue(key, out var value) ? value : null;
                set
                {
                    _values[key] = value;
                    // Raised on every set, also when the value is unchanged.
                    ValueChanged?.Invoke(key);
                }
            }

            public event Action<string> ValueChanged;
        }

        class ClientModule : Module
        {
            public override void RegisterServices(ICompositionBatch batch)
            {
                batch.Register<IConnectionService>(() => new SocketConnectionService());
                batch.Register<IAppVersionService>(() => new AppVersionService());
            }
        }

        class AppVersionService : IAppVersionService
        {
            public Task<AppVersion> GetInstalledAppVersion() => Task.FromResult(new AppVersion { Major = 1, Minor = 0 });

            public Task<AppVersion> GetMarketAppVersion() => GetInstalledAppVersion();
        }

        /// <summary> The app's ConnectionService; its websocket part, Android-only in the app, done with ClientWebSocket. </summary>
        class SocketConnectionService : ConnectionService
        {
            public override async Task SetSocketConnection(string url, Action<string> onChanged, Action<Exception> onError, Action onComplete, CancellationTokenSource cancel, Dictionary<string, string> headers = null, Dictionary<string, string> requestParams = null)
            {
                var socket = new ClientWebSocket();
                // Null headers mean none.
                foreach (var header in headers ?? new Dictionary<string, string>())
                    socket.Options.SetRequestHeader(header.Key, header.Value);
                await socket.ConnectAsync(new Uri(SetRequestParams(url, requestParams, null)), cancel.Token);
                // Not awaited: the caller returns once connected, and messages arrive on a pool
                // thread.
                _ = Task.Run(async () =>
                {
                    var buffer = new byte[4096];
                    while (socket.State == WebSocketState.Open)
                    {
                        var message = new MemoryStream();
                        WebSocketReceiveResult result;
                        do
                        {
                            // A message longer than the 4096-byte buffer comes in several
                            // receives. It is collected until EndOfMessage.
                            result = await socket.ReceiveAsync(new ArraySegment<byte>(buffer), cancel.Token);
                            message.Write(buffer, 0, result.Count);
                        }
                        while (!result.EndOfMessage);
                        // Only text messages reach onChanged. A close frame takes the socket out
                        // of Open and ends the loop.
                        if (result.MessageType == WebSocketMessageType.Text)
                            onChanged(Encoding.UTF8.GetString(message.ToArray()));
                    }
                    // Called once the socket is no longer Open.
                    onComplete();
                });
            }

            /// <summary>
            /// The receive loop ends through its token or the socket's state, not here.
            /// </summary>
            public override Task CloseSocketsConnection(string url, Dictionary<string, string> args) => Task.CompletedTask;
        }
    }
}
