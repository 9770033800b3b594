// Stands in for the queue server: every call MonitoringApi makes under /api/Monitoring, over HTTP and the two websockets.
using System;
using System.IO;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Beacons.Core.Models;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Models;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;
using ZalveLix.SyncApi.Management;
using CreateAppointmentRequest = Beacons.Core.Models.CreateAppointmentRequest;

namespace ZalveLixServer
{
    public static class Server
    {
        /// <summary> The settings MonitoringApi's constructor sets for the client. </summary>
        public static readonly JsonSerializerSettings Json = new JsonSerializerSettings
        {
            Formatting = Formatting.Indented,
            NullValueHandling = NullValueHandling.Include,
            ContractResolver = new CamelCasePropertyNamesContractResolver(),
            Converters = { new StringEnumConverter() },
        };

        public static Task Main(string[] args) => Build(args).RunAsync();

        /// <summary> Builds and starts the server on the given URL (e.g. http://127.0.0.1:80) and returns it running. </summary>
        public static async Task<WebApplication> StartAsync(string url)
        {
            var app = Build(new[] { "--urls", url });
            await app.StartAsync();
            return app;
        }

        static WebApplication Build(string[] args)
        {
            var builder = WebApplication.CreateBuilder(new WebApplicationOptions { Args = args, ContentRootPath = AppContext.BaseDirectory });
            if (string.IsNullOrEmpty(builder.Configuration["urls"]))
                builder.WebHost.UseUrls("http://127.0.0.1:80");
            builder.Logging.AddFilter("Microsoft", LogLevel.Warning);
            var app = builder.Build();
            var state = State.Load(Path.Combine(AppContext.BaseDirectory, "seed.json"));

            app.UseWebSockets();
            app.Use(async (context, next) =>
            {
                // HTTP calls take turns on the state; a websocket takes it only for each push
                var socket = context.WebSockets.IsWebSocketRequest;
                if (!socket)
                    await state.Lock();
                var changed = false;
                try
                {
                    if (!context.Request.Path.Equals("/api/Monitoring/Login", StringComparison.OrdinalIgnoreCase) && state.UserBySid(context.Request.Cookies["SID"]) == null)
                        throw ApiError.Text(401, "Unauthorized");
                    await next();
                    changed = !HttpMethods.IsGet(context.Request.Method);
                }
                catch (ApiError e)
                {
                    app.Logger.LogInformation("{Method} {Path}: {Status} {Error}", context.Request.Method, context.Request.Path, e.Status, e.Message);
                    context.Response.StatusCode = e.Status;
                    context.Response.ContentType = "application/json";
                    await context.Response.WriteAsync(JsonConvert.SerializeObject(e.Body, Json));
                }
                finally
                {
                    if (!socket)
                        state.Unlock(changed);
                }
            });

            var api = app.MapGroup("/api/Monitoring");

            void Post<T>(string path, Action<T> action, string method = "POST") => api.MapMethods(path, new[] { method }, async (HttpRequest r) =>
            {
                action(await Body<T>(r));
                return Results.Ok();
            });
            void Answer<T>(string method, string path, Func<T, object> answer) => api.MapMethods(path, new[] { method }, async (HttpRequest r) => Ok(answer(await Body<T>(r))));

            // Session and settings
            api.MapPost("Login", async (HttpContext c) =>
            {
                var session = state.Login(await Body<UserLoginDTO>(c.Request));
                c.Response.Cookies.Append("SID", session.Sid, new CookieOptions { Expires = session.Expires, Path = "/" });
                return Results.Ok();
            });
            api.MapPost("Logout", (HttpContext c) =>
            {
                state.Logout(c.Request.Cookies["SID"]);
                return Results.Ok();
            });
            api.MapGet("GetCurrentUserProfile", (HttpContext c) => Ok(new UserProfileRequestResult { Permissions = state.UserBySid(c.Request.Cookies["SID"]).Permissions }));
            Answer<string>("POST", "monitorSettings", hash => state.Settings);
            Post<TokenDTO>("UpdatePushToken", x => app.Logger.LogInformation("Push token of {Udid}: {Token}", x.Udid, x.Token));
            Post<SendBatteryLowDTO>("sendBatteryLow", x => app.Logger.LogWarning("Monitor {Id} battery low: {Level}%", x.MonitorInstallId, x.BatteryLevel));

            // Shops, lines, checkpoints, positions, beacons
            api.MapGet("getShopList", () => Ok(state.ShopList()));
            api.MapGet("getLineList", (string shopId) => Ok(state.LinesOf(shopId)));
            api.MapGet("getCheckpointList", (HttpContext c, string shopId, string lineId) => Feed(c, state, () => state.CheckpointsOf(shopId, lineId)));
            api.MapGet("monitorPositions", (HttpContext c, string monitorId) => Feed(c, state, () => state.PositionsOf(monitorId)));
            api.MapPost("startCheckpoint", (long checkpointId) => Done(() => state.SetStatus(checkpointId, CheckpointStatus.Started)));
            api.MapPost("finishCheckpoint", (long checkpointId) => Done(() => state.SetStatus(checkpointId, CheckpointStatus.Finished)));
            Post<ApplyCheckpointChangesRequest>("management/updateCheckpointHost", state.UpdateCheckpoint);
            api.MapGet("getBeaconList", (string shopId) => Ok(state.BeaconsOf(shopId)));

            // Positions
            Answer<CheckReservationCodeRequest>("POST", "management/checkReservationCode", state.CheckReservationCode);
            Post<QrCodeErrorRequest>("management/sendErrorQrString", x => app.Logger.LogWarning("Invalid QR code for position {Id}: {Qr}", x.PositionId, x.QrString));
            Answer<RegisterPositionAtCheckpointRequest>("POST", "management/registerPositionAtCheckpoint", state.Register);
            Post<ForceStartFinishServiceRequestDTO>("management/forceStartService", x => state.StartService(x.PositionId, x.CheckpointId));
            Post<ForceStartFinishServiceRequestDTO>("management/forceFinishService", x => state.FinishService(x.PositionId, x.CheckpointId));
            api.MapPost("management/finishServiceForAllStartedPositions", (string monitorId, long checkpointId) => Done(() => state.FinishAll(monitorId, checkpointId)));
            Post<ForceCallServiceRequest>("management/forceCallService", x => state.Call(x.PositionId, x.CheckpointId));
            api.MapPost("forceNearCheckpoint", (long positionId, long checkpointId) => Done(() => state.Near(positionId, checkpointId)));
            Post<PostponePositionRequestDTO>("management/postponePosition", x => state.Postpone(x.PositionId));
            Post<RemovePositionRequestDTO>("management/removePosition", x => state.Remove(x.PositionId));
            Post<ChangePositionPersonsQuantityRequest>("management/changePositionPersonsQuantity", x => state.ChangePersons(x.PositionId, x.PersonsQuantity));
            // The staff answer to "hurry up": coming opens the checkpoint, unavailable pauses it
            api.MapPost("vendorAccepts", (long checkpointId) => Done(() => state.SetStatus(checkpointId, CheckpointStatus.Started)));
            api.MapPost("VendorRefuses", (long checkpointId) => Done(() => state.SetStatus(checkpointId, CheckpointStatus.Paused)));

            // Join line, chat, appointments, terminals
            Post<JoinLineRequest>("management/joinLine", state.JoinLine);
            Answer<TimeSlotsRequest>("POST", "management/timeSlots", state.TimeSlots);
            Answer<ChatMessagesRequest>("POST", "chatMessages", x => state.ChatOf(x.PositionId));
            Post<SendChatMessagesRequest>("sendChatMessage", state.Send);
            Post<ReadChatMessagesRequest>("readChatMessage", state.MarkRead);
            api.MapGet("appointments", (string shopId, string lineId, string date) => Ok(state.AppointmentsOf(shopId, lineId, DateTime.ParseExact(date, "MM/dd/yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture))));
            api.MapGet("management/getServiceDateTimes", (string lineId) => Ok(state.ServiceDateTimes(lineId)));
            api.MapGet("management/getCustomers", (string phoneNumber) => Ok(new CustomersRequestResult { Data = state.CustomersByPhone(phoneNumber) }));
            Answer<CreateAppointmentRequest>("POST", "management/createAppointment", state.CreateAppointment);
            Post<UpdateAppointmentRequest>("management/updateAppointment", state.UpdateAppointment, "PUT");
            api.MapDelete("management/deleteAppointment", (string id) => Done(() => state.DeleteAppointment(id)));
            api.MapGet("getTerminalList", (string shopId) => Ok(new TerminalListResultDTO { Data = state.TerminalsOf(shopId) }));
            Answer<SetAmountRequestDTO>("PUT", "setTerminalTicketsQuantity", x => new TerminalResulDTO { Data = state.SetQuantity(x, t => t.MaxTickets, (t, n) => t.Tickets = n) });
            Answer<SetAmountRequestDTO>("PUT", "setTerminalCoinsQuantity", x => new TerminalResulDTO { Data = state.SetQuantity(x, t => t.MaxCoins, (t, n) => t.Coins = n) });
            Answer<SetAmountRequestDTO>("PUT", "setTerminalCardsQuantity", x => new TerminalResulDTO { Data = state.SetQuantity(x, t => t.MaxCards, (t, n) => t.Cards = n) });
            // The body is the bare terminal id, not a JSON string
            api.MapPost("enableTerminal", async (HttpRequest r) => Ok(state.Enable((await new StreamReader(r.Body).ReadToEndAsync()).Trim().Trim('"'), true)));
            api.MapPost("disableTerminal", async (HttpRequest r) => Ok(state.Enable((await new StreamReader(r.Body).ReadToEndAsync()).Trim().Trim('"'), false)));

            return app;
        }

        static IResult Ok(object value) => Results.Text(JsonConvert.SerializeObject(value, Json), "application/json");

        static IResult Done(Action action)
        {
            action();
            return Results.Ok();
        }

        static async Task<T> Body<T>(HttpRequest request)
        {
            var text = await new StreamReader(request.Body).ReadToEndAsync();
            var body = JsonConvert.DeserializeObject<T>(text, Json);
            return body != null ? body : throw ApiError.Text(400, "The request has no body");
        }

        /// <summary> A plain GET answers the array once; a websocket gets it on connect and again after every change. </summary>
        static async Task<IResult> Feed(HttpContext context, State state, Func<object> snapshot)
        {
            if (!context.WebSockets.IsWebSocketRequest)
                return Ok(snapshot());

            var changed = new SemaphoreSlim(0);
            Action onChanged = () => changed.Release();
            state.Changed += onChanged;
            try
            {
                var json = await state.Read(() => JsonConvert.SerializeObject(snapshot(), Json));
                using var socket = await context.WebSockets.AcceptWebSocketAsync();
                using var stop = CancellationTokenSource.CreateLinkedTokenSource(context.RequestAborted, context.RequestServices.GetRequiredService<IHostApplicationLifetime>().ApplicationStopping);
                // The client only listens: anything it sends, or its close, ends the feed
                var closed = socket.ReceiveAsync(new ArraySegment<byte>(new byte[1024]), stop.Token);
                for (string sent = null; ; json = await state.Read(() => JsonConvert.SerializeObject(snapshot(), Json)))
                {
                    if (json != sent)
                        await socket.SendAsync(new ArraySegment<byte>(Encoding.UTF8.GetBytes(sent = json)), WebSocketMessageType.Text, true, stop.Token);
                    if (await Task.WhenAny(changed.WaitAsync(stop.Token), closed) == closed)
                        break;
                }
                if (socket.State == WebSocketState.CloseReceived)
                    await socket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, null, CancellationToken.None);
            }
            catch (Exception e) when (e is OperationCanceledException || e is WebSocketException)
            {
            }
            finally
            {
                state.Changed -= onChanged;
            }
            return Results.Empty;
        }
    }
}
