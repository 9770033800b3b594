/*
 * Wraps a monitoring backend's HTTP and socket API for the app. Every HTTP method follows the same
 * path: build the URL from the Url base plus a fixed route, serialize any request object to JSON,
 * create a new handler and client carrying the stored session cookie, send through
 * ConnectionService, then either store the returned session cookies and deserialize the body, or
 * throw. The session lives in AppSettings: Cookies and CreateHandler read Sid, SidExpireDateTime
 * and Path, and SaveSid writes them after each successful response. A request only carries a
 * session cookie after some earlier response, typically Login, has delivered all three values.
 * Position and checkpoint updates arrive over sockets on SocketUrl, while line updates come from a
 * timer-driven HTTP polling loop controlled by linesSubscriptionIsActive.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Beacons.Core.Common;
using Beacons.Core.Models;
using ConnectionBase.Services;
using EnCore;
using ZalveLix.SyncApi.Management;
using CreateAppointmentRequest = Beacons.Core.Models.CreateAppointmentRequest;
using AppointmentsRequestResult = Beacons.Core.Models.AppointmentsRequestResult;
using Models;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;

namespace Beacons.Core.Servicies.Implementation
{
	public class MonitoringApi : IMonitoringApi
	{
		/// <summary>
		/// Passed to every HTTP request this class sends. The socket subscriptions create their own
		/// token source instead, so cancelling this token does not close them.
		/// </summary>
		private System.Threading.CancellationToken _cancellationToken;

		public MonitoringApi(System.Threading.CancellationToken token)
		{
			_cancellationToken = token;

			// DefaultSettings is process-wide in Newtonsoft.Json. Every JsonConvert call that has
			// no explicit settings, including all the deserializations below, will use camelCase
			// property names, enums as strings, included nulls and indented output. Constructing a
			// second instance simply reassigns the same settings.
			JsonConvert.DefaultSettings = () => 
				new JsonSerializerSettings
				{
					Formatting = Newtonsoft.Json.Formatting.Indented,
					NullValueHandling = NullValueHandling.Include,
					ContractResolver = new CamelCasePropertyNamesContractResolver(),
					Converters = {new StringEnumConverter()},
				};
		}

		#region Fields

		private bool linesAreReceived;
		/// <summary>
		/// True while line polling should continue. SubscribeOnLinesHttp checks it before each
		/// poll, and UnSubscribeOnLines clears it. There is one flag for the whole instance, not
		/// one per shop.
		/// </summary>
		private bool linesSubscriptionIsActive;

		#endregion

		#region Properties

		/// <summary>
		/// Resolved from the service locator on every access rather than cached, so each request
		/// uses whatever instance is registered at that moment.
		/// </summary>
		public ConnectionBase.Services.IConnectionService ConnectionService => System.Service<ConnectionBase.Services.IConnectionService>.GetInstance();

		/// <summary>
		/// Virtual, so a subclass can send every HTTP request to a different base. The socket
		/// routes use SocketUrl, which a subclass cannot override.
		/// </summary>
		protected virtual string Url => AppSettings.Url;

		private string SocketUrl => AppSettings.SocketUrl;

		#endregion

		#region HelperMethods

		/// <summary>
		/// A new handler is built for every request. GZip decompression matches the Accept-Encoding
		/// header that TuneClient adds, and the handler also carries the current session cookie.
		/// </summary>
		private HttpClientHandler CreateHandler()
		{
			HttpClientHandler handler = new HttpClientHandler();
			handler.AutomaticDecompression = DecompressionMethods.GZip;
			// Cookies builds a fresh container on every read and never returns null, so this
			// branch always runs. The container is empty when no complete session is stored.
			if (Cookies != null)
				handler.CookieContainer = Cookies;
			return handler;
		}

		/// <summary>
		/// Runs once per request and awaits the version service each time. Adding to
		/// DefaultRequestHeaders does not create duplicates here, because every caller passes a
		/// newly created client.
		/// </summary>
		private async Task<HttpClient> TuneClient(HttpClient client)
		{
			client.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
			var result = await System.Service<IAppVersionService>.GetInstance().GetInstalledAppVersion();
			// The Version header is a fixed app label followed by the installed version's string
			// form.
			client.DefaultRequestHeaders.Add("Version", $"ZalvelixMonitor {result.ToString()}");
			return client;
		}


		/// <summary>
		/// Overwrites the stored session only when the response carries all three of SID, expires
		/// and path. A response with only some of them leaves the previous session untouched.
		/// </summary>
		private void SaveSid(ConnectionBase.Services.RequestResult response)
		{
			// Any exception while reading the cookie dictionary is swallowed, so a request that
			// already succeeded still returns its result normally.
			try
			{
				if (response.Cookies.ContainsKey("SID") && response.Cookies.ContainsKey("expires") && response.Cookies.ContainsKey("path"))
				{
					AppSettings.Sid = response.Cookies["SID"];
					AppSettings.SidExpireDateTime = response.Cookies["expires"];
					AppSettings.Path = response.Cookies["path"];
				}
			}
			catch (Exception)
			{
			}
		}

		#endregion

		#region ISessionController

		/// <summary>
		/// Rebuilt from AppSettings on every read. All three values must be non-empty, so a cookie
		/// is never created without a path or an expiry.
		/// </summary>
		protected CookieContainer Cookies
		{
			get
			{
				var container = new CookieContainer();
				if (!AppSettings.Sid.IsNullOrEmpty() && !AppSettings.SidExpireDateTime.IsNullOrEmpty() && !AppSettings.Path.IsNullOrEmpty())
				{
					Cookie cookie = new Cookie("SID", AppSettings.Sid.ToString(), AppSettings.Path);
					// The stored expiry text is parsed assuming universal time, which means a
					// value without an offset is treated as UTC rather than local time.
					cookie.Expires = AppSettings.SidExpireDateTime.ParseToDateOrDefault(DateTimeStyles.AssumeUniversal, null);
					// The cookie is registered against Url, so the container attaches it only to
					// requests that match that base's host and path.
					container.Add(new Uri(Url), cookie);
				}

				return container;
			}
		}

		#endregion

		/// <summary>
		/// Sends the request as a JSON body and reads no result. Any failure, including a timeout
		/// or a lost connection, surfaces as a plain Exception carrying the response's error text.
		/// </summary>
		public async Task ForceFinishService(ForceStartFinishServiceRequestDTO request)
		{
			var api = "api/Monitoring/management/forceFinishService";
			var requestUrl = $"{Url}/{api}";

			var content = JsonConvert.SerializeObject(request);
			var handler = CreateHandler();
			var client = await TuneClient(new HttpClient(handler));
			var stringContent = new StringContent(content, Encoding.UTF8, "application/json");
			RequestResult response = await ConnectionService.SendPostRequest(requestUrl, stringContent, client, handler, _cancellationToken);

			if (response.Succeeded)
			{
				SaveSid(response);
			}
			else
			{
				throw new Exception(response.Error);
			}
		}

		/// <summary>
		/// Follows the same shape as ForceFinishService but uses its own route. Failures are not
		/// split by cause.
		/// </summary>
		public async Task ForceStartService(ForceStartFinishServiceRequestDTO request)
		{
			var api = "api/Monitoring/management/forceStartService";
			var requestUrl = $"{Url}/{api}";

			var content = JsonConvert.SerializeObject(request);
			var handler = CreateHandler();
			var client = await TuneClient(new HttpClient(handler));
			var stringContent = new StringContent(content, Encoding.UTF8, "application/json");
			RequestResult response = await ConnectionService.SendPostRequest(requestUrl, stringContent, client, handler, _cancellationToken);

			if (response.Succeeded)
			{
				SaveSid(response);
			}
			else
			{
				throw new Exception(response.Error);
			}
		}

		/// <summary>
		/// Returns the deserialized body. Connection failures and timeouts become
		/// HttpRequestException, so callers can tell network trouble apart from a rejection by the
		/// server, which becomes a plain Exception.
		/// </summary>
		public async Task<RegisterPositionAtCheckpointRequestResult> RegisterPositionAtCheckpoint(RegisterPositionAtCheckpointRequest request)
		{
			var api = "api/Monitoring/management/registerPositionAtCheckpoint";
			var requestUrl = $"{Url}/{api}";


			var content = JsonConvert.SerializeObject(request);
			var handler = CreateHandler();
			var client = await TuneClient(new HttpClient(handler));
			var stringContent = new StringContent(content, Encoding.UTF8, "application/json");
			RequestResult response = await ConnectionService.SendPostRequest(requestUrl, stringContent, client, handler, _cancellationToken);

			if (response.Succeeded)
			{
				SaveSid(response);
				return JsonConvert.DeserializeObject<RegisterPositionAtCheckpointRequestResult>(response.ResponseMessage);
			}

			else if (response.RequestCancelReason == RequestCancelReason.ConnectionFailed || response.RequestCancelReason == RequestCancelReason.Timeout)
				throw new HttpRequestException(response.Error);

			else
				throw new Exception(response.Error);
		}

		/// <summary>
		/// Uses the three-way error mapping: success stores the session, a network failure or
		/// timeout becomes HttpRequestException, and anything else becomes a plain Exception.
		/// </summary>
		public async Task PostponePosition(PostponePositionRequestDTO request)
		{
			var api = "api/Monitoring/management/postponePosition";
			var requestUrl = $"{Url}/{api}";

			var content = JsonConvert.SerializeObject(request);
			var handler = CreateHandler();
			var client = await TuneClient(new HttpClient(handler));
			var stringContent = new StringContent(content, Encoding.UTF8, "application/json");
			RequestResult response = await ConnectionService.SendPostRequest(requestUrl, stringContent, client, handler, _cancellationToken);

			if (response.Succeeded)
			{
				SaveSid(response);
				return;
			}

			if (response.RequestCancelReason == RequestCancelReason.ConnectionFailed || response.RequestCancelReason == RequestCancelReason.Timeout)
				throw new HttpRequestException(response.Error);

			throw new Exception(response.Error);
		}

		/// <summary>
		/// Follows the same request and error pattern as PostponePosition, with a different DTO and
		/// route.
		/// </summary>
		public async Task RemovePosition(RemovePositionRequestDTO request)
		{
			var api = "api/Monitoring/management/removePosition";
			var requestUrl = $"{Url}/{api}";

			var content = JsonConvert.SerializeObject(request);
			var handler = CreateHandler();
			var client = await TuneClient(new HttpClient(handler));
			var stringContent = new StringContent(content, Encoding.UTF8, "application/json");
			RequestResult response = await ConnectionService.SendPostRequest(requestUrl, stringContent, client, handler, _cancellationToken);

			if (response.Succeeded)
			{
				SaveSid(response);
				return;
			}

			if (response.RequestCancelReason == RequestCancelReason.ConnectionFailed || response.RequestCancelReason == RequestCancelReason.Timeout)
				throw new HttpRequestException(response.Error);

			throw new Exception(response.Error);
		}

		/// <summary>
		/// Sends no JSON body. The content is an empty string, and both identifiers travel in the
		/// parameter dictionary, with checkpointId turned into text by interpolation, so 42 becomes
		/// "42".
		/// </summary>
		public async Task FinishServiceForAllStartedPositions(string monitorId, long checkpointId)
		{
			var api = "api/Monitoring/management/finishServiceForAllStartedPositions";
			var requestUrl = $"{Url}/{api}";

			var requestParams = new Dictionary<string, string> { { "monitorId", monitorId }, { "checkpointId", $"{checkpointId}" } };
			var handler = CreateHandler();
			var client = await TuneClient(new HttpClient(handler));
			var stringContent = new StringContent($"", Encoding.UTF8, "application/json");
			RequestResult response = await ConnectionService.SendPostRequest(requestUrl, stringContent, client, handler, _cancellationToken, requestParams);

			if (response.Succeeded)
			{
				SaveSid(response);
				return;
			}

			if (response.RequestCancelReason == RequestCancelReason.ConnectionFailed || response.RequestCancelReason == RequestCancelReason.Timeout)
				throw new HttpRequestException(response.Error);

			throw new Exception(response.Error);
		}

		/// <summary>
		/// This is a body-only POST with no result. It uses the three-way error mapping.
		/// </summary>
		public async Task ChangePositionPersonsQuantity(ChangePositionPersonsQuantityRequest request)
		{
			var api = "api/Monitoring/management/changePositionPersonsQuantity";
			var requestUrl = $"{Url}/{api}";

			var content = JsonConvert.SerializeObject(request);
			var handler = CreateHandler();
			var client = await TuneClient(new HttpClient(handler));
			var stringContent = new StringContent(content, Encoding.UTF8, "application/json");
			RequestResult response = await ConnectionService.SendPostRequest(requestUrl, stringContent, client, handler, _cancellationToken);

			if (response.Succeeded)
			{
				SaveSid(response);
				return;
			}

			if (response.RequestCancelReason == RequestCancelReason.ConnectionFailed || response.RequestCancelReason == RequestCancelReason.Timeout)
				throw new HttpRequestException(response.Error);

			throw new Exception(response.Error);
		}

		/// <summary>
		/// Returns the deserialized result DTO. Network failures and timeouts become
		/// HttpRequestException, and other failures become a plain Exception.
		/// </summary>
		public async Task<CheckReservationCodeResultDTO> CheckReservationCode(CheckReservationCodeRequest request)
		{
			var api = "api/Monitoring/management/checkReservationCode";
			var requestUrl = $"{Url}/{api}";

			var content = JsonConvert.SerializeObject(request);
			var handler = CreateHandler();
			var client = await TuneClient(new HttpClient(handler));
			var stringContent = new StringContent(content, Encoding.UTF8, "application/json");
			RequestResult response = await ConnectionService.SendPostRequest(requestUrl, stringContent, client, handler, _cancellationToken);

			if (response.Succeeded)
			{
				SaveSid(response);
				return JsonConvert.DeserializeObject<CheckReservationCodeResultDTO>(response.ResponseMessage);
			}

			if (response.RequestCancelReason == RequestCancelReason.ConnectionFailed || response.RequestCancelReason == RequestCancelReason.Timeout)
				throw new HttpRequestException(response.Error);

			throw new Exception(response.Error);
		}

		/// <summary>
		/// The response is an envelope, and only its Data array is returned. Every failure, network
		/// failures included, becomes a plain Exception.
		/// </summary>
		public async Task<ServiceDateTimeDTO[]> GetServiceDateTimes(string lineId, string serviceId)
		{
			var api = "api/Monitoring/management/getServiceDateTimes";
			var requestUrl = $"{Url}/{api}";
			var requestParams = new Dictionary<string, string> { { "lineId", lineId }, { "serviceId", serviceId } };

			var handler = CreateHandler();
			var client = await TuneClient(new HttpClient(handler));
			RequestResult response = await ConnectionService.SendGetRequest(requestUrl, client, handler, _cancellationToken, requestParams);

			if (response.Succeeded)
			{
				SaveSid(response);
				var obj =  JsonConvert.DeserializeObject<ServiceDateTimesRequestResult>(response.ResponseMessage).Data;
				return obj;
			}

			throw new Exception(response.Error);
		}

		/// <summary>
		/// The phone argument is sent under the parameter name phoneNumber. The Data array is
		/// returned from the envelope.
		/// </summary>
		public async Task<CustomerDTO[]> GetCustomers(string phone)
		{
			var api = "api/Monitoring/management/getCustomers";
			var requestUrl = $"{Url}/{api}";
			var requestParams = new Dictionary<string, string> { { "phoneNumber", phone } };

			var handler = CreateHandler();
			var client = await TuneClient(new HttpClient(handler));
			RequestResult response = await ConnectionService.SendGetRequest(requestUrl, client, handler, _cancellationToken, requestParams);

			if (response.Succeeded)
			{
				SaveSid(response);
				return JsonConvert.DeserializeObject<CustomersRequestResult>(response.ResponseMessage).Data;
			}

			throw new Exception(response.Error);
		}

		/// <summary>
		/// Returns the whole deserialized result object rather than an unwrapped Data field.
		/// </summary>
		public async Task<CreateAppointmentRequestResult> CreateAppointment(CreateAppointmentRequest request)
		{
			var api = "api/Monitoring/management/createAppointment";
			var requestUrl = $"{Url}/{api}";

			var content = JsonConvert.SerializeObject(request);
			var handler = CreateHandler();
			var client = await TuneClient(new HttpClient(handler));
			var stringContent = new StringContent(content, Encoding.UTF8, "application/json");
			RequestResult response = await ConnectionService.SendPostRequest(requestUrl, stringContent, client, handler, _cancellationToken);

			if (response.Succeeded)
			{
				SaveSid(response);
				return JsonConvert.DeserializeObject<CreateAppointmentRequestResult>(response.ResponseMessage);
			}

			if (response.RequestCancelReason == RequestCancelReason.ConnectionFailed || response.RequestCancelReason == RequestCancelReason.Timeout)
				throw new HttpRequestException(response.Error);

			throw new Exception(response.Error);
		}

		/// <summary>
		/// Uses PUT rather than POST, with the request serialized as the body.
		/// </summary>
		public async Task UpdateAppointment(UpdateAppointmentRequest request)
		{
			var api = "api/Monitoring/management/updateAppointment";
			var requestUrl = $"{Url}/{api}";

			var content = JsonConvert.SerializeObject(request);
			var handler = CreateHandler();
			var client = await TuneClient(new HttpClient(handler));
			var stringContent = new StringContent(content, Encoding.UTF8, "application/json");
			RequestResult response = await ConnectionService.SendPutRequest(requestUrl, stringContent, client, handler, _cancellationToken);

			if (response.Succeeded)
			{
				SaveSid(response);
				return;
			}

			if (response.RequestCancelReason == RequestCancelReason.ConnectionFailed || response.RequestCancelReason == RequestCancelReason.Timeout)
				throw new HttpRequestException(response.Error);

			throw new Exception(response.Error);
		}

		/// <summary>
		/// Sends a DELETE with null content. Only the request's Id is sent, as the id parameter,
		/// and every other field of the request object is ignored.
		/// </summary>
		public async Task DeleteApoointment(DeleteAppointmentRequest request)
		{
			var api = "api/Monitoring/management/deleteAppointment";
			var requestUrl = $"{Url}/{api}";
			var requestParams = new Dictionary<string, string> { { "id", request.Id } };

			var handler = CreateHandler();
			var client = await TuneClient(new HttpClient(handler));
			RequestResult response = await ConnectionService.SendDeleteRequest(requestUrl, client, handler, _cancellationToken, null, requestParams);

			if (response.Succeeded)
			{
				SaveSid(response);
				return;
			}

			if (response.RequestCancelReason == RequestCancelReason.ConnectionFailed || response.RequestCancelReason == RequestCancelReason.Timeout)
				throw new HttpRequestException(response.Error);

			throw new Exception(response.Error);
		}

		/// <summary>
		/// Posts the checkpoint changes to the updateCheckpointHost route.
		/// </summary>
		public async Task ApplyChekcpointChanges(ApplyCheckpointChangesRequest request)
		{
			var api = "api/Monitoring/management/updateCheckpointHost";
			var requestUrl = $"{Url}/{api}";

			var content = JsonConvert.SerializeObject(request);
			var handler = CreateHandler();
			var client = await TuneClient(new HttpClient(handler));
			var stringContent = new StringContent(content, Encoding.UTF8, "application/json");
			RequestResult response = await ConnectionService.SendPostRequest(requestUrl, stringContent, client, handler, _cancellationToken);

			if (response.Succeeded)
			{
				SaveSid(response);
				return;
			}

			if (response.RequestCancelReason == RequestCancelReason.ConnectionFailed || response.RequestCancelReason == RequestCancelReason.Timeout)
				throw new HttpRequestException(response.Error);

			throw new Exception(response.Error);
		}

		/// <summary>
		/// Success stores the session. A network failure or timeout becomes HttpRequestException,
		/// and anything else becomes a plain Exception.
		/// </summary>
		public async Task ForceCall(ForceCallServiceRequest request)
		{
			var api = "api/Monitoring/management/forceCallService";
			var requestUrl = $"{Url}/{api}";

			var content = JsonConvert.SerializeObject(request);
			var handler = CreateHandler();
			var client = await TuneClient(new HttpClient(handler));
			var stringContent = new StringContent(content, Encoding.UTF8, "application/json");
			RequestResult response = await ConnectionService.SendPostRequest(requestUrl, stringContent, client, handler, _cancellationToken);

			if (response.Succeeded)
				SaveSid(response);

			else if (response.RequestCancelReason == RequestCancelReason.ConnectionFailed || response.RequestCancelReason == RequestCancelReason.Timeout)
				throw new HttpRequestException(response.Error);

			else
				throw new Exception(response.Error);
		}

		/// <summary>
		/// Follows the same body-only POST and three-way error mapping as ForceCall.
		/// </summary>
		public async Task JoinLine(JoinLineRequest request)
		{
			var api = "api/Monitoring/management/joinLine";
			var requestUrl = $"{Url}/{api}";

			var content = JsonConvert.SerializeObject(request);
			var handler = CreateHandler();
			var client = await TuneClient(new HttpClient(handler));
			var stringContent = new StringContent(content, Encoding.UTF8, "application/json");
			RequestResult response = await ConnectionService.SendPostRequest(requestUrl, stringContent, client, handler, _cancellationToken);

			if (response.Succeeded)
				SaveSid(response);

			else if (response.RequestCancelReason == RequestCancelReason.ConnectionFailed || response.RequestCancelReason == RequestCancelReason.Timeout)
				throw new HttpRequestException(response.Error);

			else
				throw new Exception(response.Error);
		}

		/// <summary>
		/// This route sits directly under api/Monitoring, outside the management path that most
		/// routes here use.
		/// </summary>
		public async Task SendBatteryLowLevel(SendBatteryLowDTO request)
		{
			var api = "api/Monitoring/sendBatteryLow";
			var requestUrl = $"{Url}/{api}";

			var content = JsonConvert.SerializeObject(request);
			var handler = CreateHandler();
			var client = await TuneClient(new HttpClient(handler));
			var stringContent = new StringContent(content, Encoding.UTF8, "application/json");
			RequestResult response = await ConnectionService.SendPostRequest(requestUrl, stringContent, client, handler, _cancellationToken);

			if (response.Succeeded)
				SaveSid(response);

			else if (response.RequestCancelReason == RequestCancelReason.ConnectionFailed || response.RequestCancelReason == RequestCancelReason.Timeout)
				throw new HttpRequestException(response.Error);

			else
				throw new Exception(response.Error);
		}

		/// <summary>
		/// This is a body-only POST to the management path, using the three-way error mapping.
		/// </summary>
		public async Task SendErrorQrString(QrCodeErrorRequest request)
		{
			var api = "api/Monitoring/management/sendErrorQrString";
			var requestUrl = $"{Url}/{api}";

			var content = JsonConvert.SerializeObject(request);
			var handler = CreateHandler();
			var client = await TuneClient(new HttpClient(handler));
			var stringContent = new StringContent(content, Encoding.UTF8, "application/json");
			RequestResult response = await ConnectionService.SendPostRequest(requestUrl, stringContent, client, handler, _cancellationToken);

			if (response.Succeeded)
				SaveSid(response);

			else if (response.RequestCancelReason == RequestCancelReason.ConnectionFailed || response.RequestCancelReason == RequestCancelReason.Timeout)
				throw new HttpRequestException(response.Error);

			else
				throw new Exception(response.Error);
		}

		/// <summary>
		/// Fetches messages with a POST that has the request in its body, rather than a GET with
		/// parameters, and returns the whole deserialized result.
		/// </summary>
		public async Task<ChatMessagesRequestResult> ChatMessages(ChatMessagesRequest request)
		{
			var api = "api/Monitoring/chatMessages";
			var requestUrl = $"{Url}/{api}";

			var handler = CreateHandler();
			var client = await TuneClient(new HttpClient(handler));
			var content = JsonConvert.SerializeObject(request);
			var stringContent = new StringContent(content, Encoding.UTF8, "application/json");
			RequestResult response = await ConnectionService.SendPostRequest(requestUrl, stringContent, client, handler, _cancellationToken);

			if (response.Succeeded)
			{
				SaveSid(response);
				return JsonConvert.DeserializeObject<ChatMessagesRequestResult>(response.ResponseMessage);
			}

			else if (response.RequestCancelReason == RequestCancelReason.ConnectionFailed || response.RequestCancelReason == RequestCancelReason.Timeout)
				throw new HttpRequestException(response.Error);

			else
				throw new Exception(response.Error);
		}

		/// <summary>
		/// Posts to the non-management chat route and reads no result body.
		/// </summary>
		public async Task SendChatMessage(SendChatMessagesRequest request)
		{
			var api = "api/Monitoring/sendChatMessage";
			var requestUrl = $"{Url}/{api}";

			var content = JsonConvert.SerializeObject(request);
			var handler = CreateHandler();
			var client = await TuneClient(new HttpClient(handler));
			var stringContent = new StringContent(content, Encoding.UTF8, "application/json");
			RequestResult response = await ConnectionService.SendPostRequest(requestUrl, stringContent, client, handler, _cancellationToken);

			if (response.Succeeded)
				SaveSid(response);

			else if (response.RequestCancelReason == RequestCancelReason.ConnectionFailed || response.RequestCancelReason == RequestCancelReason.Timeout)
				throw new HttpRequestException(response.Error);

			else
				throw new Exception(response.Error);
		}

		/// <summary>
		/// Posts to the readChatMessage route. Note that the route is singular while the method
		/// name is plural.
		/// </summary>
		public async Task ReadChatMessages(ReadChatMessagesRequest request)
		{
			var api = "api/Monitoring/readChatMessage";
			var requestUrl = $"{Url}/{api}";

			var content = JsonConvert.SerializeObject(request);
			var handler = CreateHandler();
			var client = await TuneClient(new HttpClient(handler));
			var stringContent = new StringContent(content, Encoding.UTF8, "application/json");
			RequestResult response = await ConnectionService.SendPostRequest(requestUrl, stringContent, client, handler, _cancellationToken);

			if (response.Succeeded)
				SaveSid(response);

			else if (response.RequestCancelReason == RequestCancelReason.ConnectionFailed || response.RequestCancelReason == RequestCancelReason.Timeout)
				throw new HttpRequestException(response.Error);

			else
				throw new Exception(response.Error);
		}

		/// <summary>
		/// Uses a POST with a JSON body and returns the whole deserialized result. Network failures
		/// and timeouts become HttpRequestException.
		/// </summary>
		public async Task<TimeSlotsRequestResult> TimeSlots(TimeSlotsRequest request)
		{
			var api = "api/Monitoring/management/timeSlots";
			var requestUrl = $"{Url}/{api}";

			var handler = CreateHandler();
			var client = await TuneClient(new HttpClient(handler));
			var content = JsonConvert.SerializeObject(request);
			var stringContent = new StringContent(content, Encoding.UTF8, "application/json");
			RequestResult response = await ConnectionService.SendPostRequest(requestUrl, stringContent, client, handler, _cancellationToken);

			if (response.Succeeded)
			{
				SaveSid(response);
				return JsonConvert.DeserializeObject<TimeSlotsRequestResult>(response.ResponseMessage);
			}

			else if (response.RequestCancelReason == RequestCancelReason.ConnectionFailed || response.RequestCancelReason == RequestCancelReason.Timeout)
				throw new HttpRequestException(response.Error);

			else
				throw new Exception(response.Error);
		}

		/// <summary>
		/// On success, SaveSid stores the session that later requests attach through Cookies. The
		/// error mapping differs from the other methods: ProxyFailed becomes ProxyServerException
		/// and ConnectionFailed becomes HttpRequestException. Timeout is not singled out here, so
		/// it falls through to a plain Exception.
		/// </summary>
		public async Task Login(UserLoginDTO userLoginDTO)
		{
			var content = JsonConvert.SerializeObject(userLoginDTO);
			var api = "api/Monitoring/Login";
			var requestUrl = $"{Url}/{api}";

			var handler = CreateHandler();
			var client = await TuneClient(new HttpClient(handler));
			var stringContent = new StringContent(content, Encoding.UTF8, "application/json");
			RequestResult response = await ConnectionService.SendPostRequest(requestUrl, stringContent, client, handler, _cancellationToken);

			if (response.Succeeded)
				SaveSid(response);

			else if (response.RequestCancelReason == RequestCancelReason.ProxyFailed)
				throw new ProxyServerException(response.Error);

			else if (response.RequestCancelReason == RequestCancelReason.ConnectionFailed)
				throw new HttpRequestException(response.Error);

			else
				throw new Exception(response.Error);
		}

		/// <summary>
		/// The send result is ignored, and any exception it throws is swallowed. The stored Sid is
		/// not cleared here, so later requests still attach it. An exception from CreateHandler or
		/// TuneClient, which run outside the try block, still propagates to the caller.
		/// </summary>
		public async Task TryLogout()
		{
			var api = "api/Monitoring/Logout";
			var requestUrl = $"{Url}/{api}";

			var handler = CreateHandler();
			var client = await TuneClient(new HttpClient(handler));
			try
			{
				await ConnectionService.SendPostRequest(requestUrl, new StringContent("", Encoding.UTF8, "application/json"), client, handler, _cancellationToken);
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// A GET with no parameters that returns the deserialized profile. Every failure becomes a
		/// plain Exception.
		/// </summary>
		public async Task<UserProfileRequestResult> GetCurrentUserProfile()
		{
			var api = "api/Monitoring/GetCurrentUserProfile";
			var requestUrl = $"{Url}/{api}";

			var handler = CreateHandler();
			var client = await TuneClient(new HttpClient(handler));
			RequestResult response = await ConnectionService.SendGetRequest(requestUrl, client, handler, _cancellationToken);

			if (response.Succeeded)
			{
				SaveSid(response);
				return JsonConvert.DeserializeObject<UserProfileRequestResult>(response.ResponseMessage);
			}

			throw new Exception(response.Error);
		}

		public async Task<ServiceSettingsDTO> Settings(string hash)
		{
			var api = "api/Monitoring/monitorSettings";
			var requestUrl = $"{Url}/{api}";
			// The hash is serialized as a JSON string, so the body is the quoted text. For
			// example, abc is sent as "abc". A null hash sends the quoted text NULL rather than
			// JSON null.
			var content = JsonConvert.SerializeObject(hash ?? "NULL");

			var handler = CreateHandler();
			var client = await TuneClient(new HttpClient(handler));
			var stringContent = new StringContent(content, Encoding.UTF8, "application/json");
			RequestResult response = await ConnectionService.SendPostRequest(requestUrl, stringContent, client, handler, _cancellationToken);
			if (response.Succeeded)
			{
				SaveSid(response);
				return JsonConvert.DeserializeObject<ServiceSettingsDTO>(response.ResponseMessage);
			}

			throw new Exception(response.Error);
		}

		/// <summary>
		/// Posts the token DTO. Every failure, network failures included, becomes a plain
		/// Exception.
		/// </summary>
		public async Task UpdateToken(TokenDTO tokenDTO)
		{
			var content = JsonConvert.SerializeObject(tokenDTO);
			var api = "api/Monitoring/UpdatePushToken";
			var requestUrl = $"{Url}/{api}";

			var handler = CreateHandler();
			var client = await TuneClient(new HttpClient(handler));
			var stringContent = new StringContent(content, Encoding.UTF8, "application/json");
			RequestResult response = await ConnectionService.SendPostRequest(requestUrl, stringContent, client, handler, _cancellationToken);

			if (response.Succeeded)
			{
				SaveSid(response);
				return;
			}

			throw new Exception(response.Error);
		}

		/// <summary>
		/// The body is deserialized directly as an array, with no Data envelope.
		/// </summary>
		public async Task<ShopDTO[]> GetShopList()
		{
			var api = "api/Monitoring/getShopList";
			var requestUrl = $"{Url}/{api}";

			var handler = CreateHandler();
			var client = await TuneClient(new HttpClient(handler));
			RequestResult response = await ConnectionService.SendGetRequest(requestUrl, client, handler, _cancellationToken);

			if (response.Succeeded)
			{
				SaveSid(response);
				return JsonConvert.DeserializeObject<ShopDTO[]>(response.ResponseMessage);
			}

			throw new Exception(response.Error);
		}

		/// <summary>
		/// Gets the lines for one shop, passed as the shopId parameter. This is also the request
		/// that the line polling loop repeats.
		/// </summary>
		public async Task<LineDTO[]> GetLinesList(string shopId)
		{
			var api = "api/Monitoring/getLineList";
			var requestUrl = $"{Url}/{api}";
			var requestParams = new Dictionary<string, string> { { "shopId", shopId } };

			var handler = CreateHandler();
			var client = await TuneClient(new HttpClient(handler));
			RequestResult response = await ConnectionService.SendGetRequest(requestUrl, client, handler, _cancellationToken, requestParams);

			if (response.Succeeded)
			{
				SaveSid(response);
				return JsonConvert.DeserializeObject<LineDTO[]>(response.ResponseMessage);
			}

			throw new Exception(response.Error);
		}

		/// <summary>
		/// Performs a one-off GET on the same route that SubscribeOnCheckpoints opens on the socket
		/// base. Every failure becomes a plain Exception, unlike LoadCheckpoins.
		/// </summary>
		public async Task<CheckpointDTO[]> GetCheckpointsList(string shopId, string lineId)
		{
			var api = "api/Monitoring/getCheckpointList";
			var requestUrl = $"{Url}/{api}";
			var requestParams = new Dictionary<string, string> { { "shopId", shopId }, { "lineId", lineId } };

			var handler = CreateHandler();
			var client = await TuneClient(new HttpClient(handler));
			RequestResult response = await ConnectionService.SendGetRequest(requestUrl, client, handler, _cancellationToken, requestParams);

			if (response.Succeeded)
			{
				SaveSid(response);
				return JsonConvert.DeserializeObject<CheckpointDTO[]>(response.ResponseMessage);
			}

			throw new Exception(response.Error);
		}

		/// <summary>
		/// Sends empty content, with the identifier in the parameter dictionary. There is no
		/// separate mapping for network failures.
		/// </summary>
		public async Task StartCheckpoint(long checkpointId)
		{
			var api = "api/Monitoring/startCheckpoint";
			var requestUrl = $"{Url}/{api}";

			var requestParams = new Dictionary<string, string> { { "checkpointId", $"{checkpointId}" } };
			var handler = CreateHandler();
			var client = await TuneClient(new HttpClient(handler));
			var stringContent = new StringContent($"", Encoding.UTF8, "application/json");
			RequestResult response = await ConnectionService.SendPostRequest(requestUrl, stringContent, client, handler, _cancellationToken, requestParams);

			if (response.Succeeded)
			{
				SaveSid(response);
				return;
			}
			throw new Exception(response.Error);
		}

		/// <summary>
		/// Mirrors StartCheckpoint on the finishCheckpoint route, with the same empty body and
		/// plain Exception on failure.
		/// </summary>
		public async Task FinishCheckpoint(long checkpointId)
		{
			var api = "api/Monitoring/finishCheckpoint";
			var requestUrl = $"{Url}/{api}";

			var requestParams = new Dictionary<string, string> { { "checkpointId", $"{checkpointId}" } };
			var handler = CreateHandler();
			var client = await TuneClient(new HttpClient(handler));
			var stringContent = new StringContent($"", Encoding.UTF8, "application/json");
			RequestResult response = await ConnectionService.SendPostRequest(requestUrl, stringContent, client, handler, _cancellationToken, requestParams);
			
			if (response.Succeeded)
			{
				SaveSid(response);
				return;
			}

			throw new Exception(response.Error);
		}

		/// <summary>
		/// Gets the beacons for one shop, deserialized directly as an array.
		/// </summary>
		public async Task<BeaconDTO[]> GetBeaconList(string shopId)
		{
			var api = "api/Monitoring/getBeaconList";
			var requestUrl = $"{Url}/{api}";
			var requestParams = new Dictionary<string, string> { { "shopId", shopId } };

			var handler = CreateHandler();
			var client = await TuneClient(new HttpClient(handler));
			RequestResult response = await ConnectionService.SendGetRequest(requestUrl, client, handler, _cancellationToken, requestParams);

			if (response.Succeeded)
			{
				SaveSid(response);
				return JsonConvert.DeserializeObject<BeaconDTO[]>(response.ResponseMessage);
			}

			throw new Exception(response.Error);
		}

		public async Task<AppointmentDTO[]> GetAppointments(string shopId, string lineId, DateTime date)
		{
			var api = "api/Monitoring/appointments";
			var requestUrl = $"{Url}/{api}";
			// The date is formatted month first with a 24-hour clock in the invariant culture, so
			// the text does not change with the device locale. The DateTime is formatted as given,
			// without any time zone conversion.
			var requestParams = new Dictionary<string, string> { { "shopId", shopId }, { "lineId", lineId }, { "date", date.ToString("MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture) } };

			var handler = CreateHandler();
			var client = await TuneClient(new HttpClient(handler));
			RequestResult response = await ConnectionService.SendGetRequest(requestUrl, client, handler, _cancellationToken, requestParams);

			if (response.Succeeded)
			{
				SaveSid(response);
				return JsonConvert.DeserializeObject<AppointmentsRequestResult>(response.ResponseMessage).Data;
			}

			throw new Exception(response.Error);
		}

		/// <summary>
		/// Opens a socket on the SocketUrl base instead of Url. The cookie header is built from the
		/// Sid stored at subscription time, and it becomes just "SID=" when no session is stored.
		/// </summary>
		public async Task SubscribeOnPositions(string monitorId, Action<MonitoringPositionDTO[]> onPositionsChanged, Action<Exception> onError, Action onCompleted)
		{
			var api = "api/Monitoring/monitorPositions";
			var requestUrl = $"{SocketUrl}/{api}";
			var requestParams = new Dictionary<string, string> { { "monitorId", monitorId } };
			var headers = new Dictionary<string, string> { { "Cookie", "SID=" + AppSettings.Sid } };

			// Each socket message is deserialized as the full positions array and handed to the
			// caller's callback.
			Action<string> onMessage = result =>
			{
				var positions = JsonConvert.DeserializeObject<MonitoringPositionDTO[]>(result);
				onPositionsChanged.Invoke(positions);
			};

			// This new token source is not kept anywhere. Ending the subscription goes through
			// UnSubscribeOnPositions, which closes the connection by URL and parameters.
			var ts = new System.Threading.CancellationTokenSource();
			await ConnectionService.SetSocketConnection(requestUrl, onMessage, onError, onCompleted, ts, headers, requestParams);
		}

		/// <summary>
		/// Uses the same getCheckpointList route as the HTTP methods, but on the socket base. Each
		/// message carries the full checkpoint array.
		/// </summary>
		public async Task SubscribeOnCheckpoints(string shopId, string lineId, Action<CheckpointDTO[]> onCheckpointsChanged, Action<Exception> onError, Action onCompleted)
		{
			var api = "api/Monitoring/getCheckpointList";
			var requestUrl = $"{SocketUrl}/{api}";
			var requestParams = new Dictionary<string, string> { { "shopId", shopId }, { "lineId", lineId } };
			var headers = new Dictionary<string, string> { { "Cookie", "SID=" + AppSettings.Sid } };

			Action<string> onMessage = result =>
			{
				var positions = JsonConvert.DeserializeObject<CheckpointDTO[]>(result);
				onCheckpointsChanged.Invoke(positions);
			};

			var ts = new System.Threading.CancellationTokenSource();
			await ConnectionService.SetSocketConnection(requestUrl, onMessage, onError, onCompleted, ts, headers, requestParams);
		}

		/// <summary>
		/// Lines are delivered by polling GetLinesList, not over a socket. Awaiting this call
		/// returns once the first poll has finished and the next one has been scheduled.
		/// </summary>
		public async Task SubscribeOnLines(string shopId, Action<LineDTO[]> onLinesChanged, Action<Exception> onError, Action onCompleted)
		{
			linesAreReceived = false;
			var api = "api/Monitoring/getLineList";
			var requestUrl = $"{SocketUrl}/{api}";
			var requestParams = new Dictionary<string, string>();
			requestParams.Add("shopId", shopId);

			var headers = new Dictionary<string, string>();
			headers.Add("Cookie", "SID=" + AppSettings.Sid);

			await SubscribeOnLinesHttpIfNeeded(shopId, onLinesChanged);
		}

		/// <summary>
		/// The flag is set before the first poll because SubscribeOnLinesHttp does nothing while it
		/// is false. Each call starts its own polling chain, and the single flag stops all of them.
		/// </summary>
		private async Task SubscribeOnLinesHttpIfNeeded(string shopId, Action<LineDTO[]> onLinesChanged)
		{
			linesSubscriptionIsActive = true;
			await SubscribeOnLinesHttp(shopId, onLinesChanged);
		}

		/// <summary>
		/// One poll, when active: fetch the lines, pass them to the callback, then schedule the
		/// same method again. Once the flag is cleared, nothing more is scheduled and the chain
		/// ends.
		/// </summary>
		private async Task SubscribeOnLinesHttp(string shopId, Action<LineDTO[]> onLinesChanged)
		{
			if (linesSubscriptionIsActive)
			{
				try
				{
					var lines = await GetLinesList(shopId);
					onLinesChanged?.Invoke(lines);
				}
				catch (Exception)
				{
				}
				// The next poll is scheduled even after a failure. The delay is the connection
				// service's request timeout in seconds multiplied by 1000, so a timeout of 30
				// gives 30000.
				Timer.Main.SheduleAction(async () => await SubscribeOnLinesHttp(shopId, onLinesChanged), ConnectionService.RequestTimeoutInSeconds * 1000);
			}
		}

		/// <summary>
		/// Closes the socket by the same route and monitorId parameter used in
		/// SubscribeOnPositions, so both must match for the connection to be found.
		/// </summary>
		public async Task UnSubscribeOnPositions(string monitorId)
		{
			var api = "api/Monitoring/monitorPositions";
			var requestUrl = $"{SocketUrl}/{api}";
			var requestParams = new Dictionary<string, string> { { "monitorId", monitorId } };

			await ConnectionService.CloseSocketsConnection(requestUrl, requestParams);
		}

		/// <summary>
		/// This only clears the shared flag. A poll that is already scheduled still runs, sees the
		/// flag cleared and stops, and this happens for every shop whatever shopId is passed.
		/// </summary>
		public async Task UnSubscribeOnLines(string shopId)
		{
			linesSubscriptionIsActive = false;
		}

		/// <summary>
		/// The route and the shopId/lineId pair must match those passed to SubscribeOnCheckpoints.
		/// </summary>
		public async Task UnSubscribeOnCheckpoints(string shopId, string lineId)
		{
			var api = "api/Monitoring/getCheckpointList";
			var requestUrl = $"{SocketUrl}/{api}";
			var requestParams = new Dictionary<string, string> { { "shopId", shopId }, { "lineId", lineId } };

			await ConnectionService.CloseSocketsConnection(requestUrl, requestParams);
		}

		/// <summary>
		/// Takes a one-off HTTP snapshot from the same route that SubscribeOnPositions opens on the
		/// socket base.
		/// </summary>
		public async Task<MonitoringPositionDTO[]> GetPositions(string monitorId)
		{
			var api = "api/Monitoring/monitorPositions";
			var requestUrl = $"{Url}/{api}";
			var requestParams = new Dictionary<string, string> { { "monitorId", monitorId } };

			var handler = CreateHandler();
			var client = await TuneClient(new HttpClient(handler));
			RequestResult response = await ConnectionService.SendGetRequest(requestUrl, client, handler, _cancellationToken, requestParams);

			if (response.Succeeded)
			{
				SaveSid(response);
				return JsonConvert.DeserializeObject<MonitoringPositionDTO[]>(response.ResponseMessage);
			}

			throw new Exception(response.Error);
		}

		/// <summary>
		/// Unlike the list methods, the shop identifier is sent here under the key storeId.
		/// Everything travels as parameters, with an empty body.
		/// </summary>
		public async Task ForceNearCheckpoint(string storeId, string lineId, long checkpointId, string positionId)
		{
			var api = "api/Monitoring/forceNearCheckpoint";
			var requestUrl = $"{Url}/{api}";

			var requestParams = new Dictionary<string, string> { { "storeId", storeId }, { "lineId", lineId }, { "positionId", positionId }, { "checkpointId", $"{checkpointId}" } };
			var handler = CreateHandler();
			var client = await TuneClient(new HttpClient(handler));
			var stringContent = new StringContent($"", Encoding.UTF8, "application/json");
			RequestResult response = await ConnectionService.SendPostRequest(requestUrl, stringContent, client, handler, _cancellationToken, requestParams);

			if (response.Succeeded)
			{
				SaveSid(response);
				return;
			}

			if (response.RequestCancelReason == RequestCancelReason.ConnectionFailed || response.RequestCancelReason == RequestCancelReason.Timeout)
				throw new HttpRequestException(response.Error);

			throw new Exception(response.Error);
		}

		/// <summary>
		/// The delay is passed through as text, unchanged. Network failures and timeouts become
		/// HttpRequestException.
		/// </summary>
		public async Task VendorAccepts(string storeId, string lineId, long checkpointId, string delay)
		{
			var api = "api/Monitoring/vendorAccepts";
			var requestUrl = $"{Url}/{api}";

			var requestParams = new Dictionary<string, string> { { "storeId", storeId }, { "lineId", lineId }, { "checkpointId", $"{checkpointId}" }, { "delay", delay } };
			var handler = CreateHandler();
			var client = await TuneClient(new HttpClient(handler));
			var stringContent = new StringContent($"", Encoding.UTF8, "application/json");
			RequestResult response = await ConnectionService.SendPostRequest(requestUrl, stringContent, client, handler, _cancellationToken, requestParams);

			if (response.Succeeded)
			{
				SaveSid(response);
				return;
			}

			if (response.RequestCancelReason == RequestCancelReason.ConnectionFailed || response.RequestCancelReason == RequestCancelReason.Timeout)
				throw new HttpRequestException(response.Error);

			throw new Exception(response.Error);
		}

		/// <summary>
		/// Uses the same parameters as VendorAccepts. The route segment starts with a capital V.
		/// </summary>
		public async Task VendorRefuses(string storeId, string lineId, long checkpointId, string delay)
		{
			var api = "api/Monitoring/VendorRefuses";
			var requestUrl = $"{Url}/{api}";

			var requestParams = new Dictionary<string, string> { { "storeId", storeId }, { "lineId", lineId }, { "checkpointId", $"{checkpointId}" }, { "delay", delay } };
			var handler = CreateHandler();
			var client = await TuneClient(new HttpClient(handler));
			var stringContent = new StringContent($"", Encoding.UTF8, "application/json");
			RequestResult response = await ConnectionService.SendPostRequest(requestUrl, stringContent, client, handler, _cancellationToken, requestParams);

			if (response.Succeeded)
			{
				SaveSid(response);
				return;
			}

			if (response.RequestCancelReason == RequestCancelReason.ConnectionFailed || response.RequestCancelReason == RequestCancelReason.Timeout)
				throw new HttpRequestException(response.Error);

			throw new Exception(response.Error);
		}

		/// <summary>
		/// Sends the same route and parameters as GetCheckpointsList, but this method turns
		/// connection failures and timeouts into HttpRequestException.
		/// </summary>
		public async Task<CheckpointDTO[]> LoadCheckpoins(string shopId, string lineId)
		{
			var api = "api/Monitoring/getCheckpointList";
			var requestUrl = $"{Url}/{api}";
			var requestParams = new Dictionary<string, string> { { "shopId", shopId }, { "lineId", lineId } };

			var handler = CreateHandler();
			var client = await TuneClient(new HttpClient(handler));
			RequestResult response = await ConnectionService.SendGetRequest(requestUrl, client, handler, _cancellationToken, requestParams);

			if (response.Succeeded)
			{
				SaveSid(response);
				return JsonConvert.DeserializeObject<CheckpointDTO[]>(response.ResponseMessage);
			}

			if (response.RequestCancelReason == RequestCancelReason.ConnectionFailed || response.RequestCancelReason == RequestCancelReason.Timeout)
				throw new HttpRequestException(response.Error);

			throw new Exception(response.Error);
		}

		/// <summary>
		/// The response is an envelope, and only its Data array of terminals is returned.
		/// </summary>
		public async Task<TerminalDTO[]> GetTerminalList(string shopId)
		{
			var api = "api/Monitoring/getTerminalList";
			var requestUrl = $"{Url}/{api}";
			var requestParams = new Dictionary<string, string> { { "shopId", shopId } };

			var handler = CreateHandler();
			var client = await TuneClient(new HttpClient(handler));
			RequestResult response = await ConnectionService.SendGetRequest(requestUrl, client, handler, _cancellationToken, requestParams);

			if (response.Succeeded)
			{
				SaveSid(response);
				return JsonConvert.DeserializeObject<TerminalListResultDTO>(response.ResponseMessage).Data;
			}

			throw new Exception(response.Error);
		}

		/// <summary>
		/// A PUT whose envelope's Data holds the updated terminal, which is returned to the caller.
		/// </summary>
		public async Task<TerminalDTO> SetTerminalTicketsQuantity(SetAmountRequestDTO request)
		{
			var api = "api/Monitoring/setTerminalTicketsQuantity";
			var requestUrl = $"{Url}/{api}";

			var content = JsonConvert.SerializeObject(request);
			var handler = CreateHandler();
			var client = await TuneClient(new HttpClient(handler));
			var stringContent = new StringContent(content, Encoding.UTF8, "application/json");
			RequestResult response = await ConnectionService.SendPutRequest(requestUrl, stringContent, client, handler, _cancellationToken);

			if (response.Succeeded)
			{
				SaveSid(response);
				return JsonConvert.DeserializeObject<TerminalResulDTO>(response.ResponseMessage).Data;
			}

			throw new Exception(response.Error);
		}

		/// <summary>
		/// Same pattern as SetTerminalTicketsQuantity on the coins route.
		/// </summary>
		public async Task<TerminalDTO> SetTerminalCoinsQuantity(SetAmountRequestDTO request)
		{
			var api = "api/Monitoring/setTerminalCoinsQuantity";
			var requestUrl = $"{Url}/{api}";

			var content = JsonConvert.SerializeObject(request);
			var handler = CreateHandler();
			var client = await TuneClient(new HttpClient(handler));
			var stringContent = new StringContent(content, Encoding.UTF8, "application/json");
			RequestResult response = await ConnectionService.SendPutRequest(requestUrl, stringContent, client, handler, _cancellationToken);

			if (response.Succeeded)
			{
				SaveSid(response);
				return JsonConvert.DeserializeObject<TerminalResulDTO>(response.ResponseMessage).Data;
			}

			throw new Exception(response.Error);
		}

		/// <summary>
		/// Same pattern as SetTerminalTicketsQuantity on the cards route.
		/// </summary>
		public async Task<TerminalDTO> SetTerminalCardsQuantity(SetAmountRequestDTO request)
		{
			var api = "api/Monitoring/setTerminalCardsQuantity";
			var requestUrl = $"{Url}/{api}";

			var content = JsonConvert.SerializeObject(request);
			var handler = CreateHandler();
			var client = await TuneClient(new HttpClient(handler));
			var stringContent = new StringContent(content, Encoding.UTF8, "application/json");
			RequestResult response = await ConnectionService.SendPutRequest(requestUrl, stringContent, client, handler, _cancellationToken);

			if (response.Succeeded)
			{
				SaveSid(response);
				return JsonConvert.DeserializeObject<TerminalResulDTO>(response.ResponseMessage).Data;
			}

			throw new Exception(response.Error);
		}

		public async Task<bool> EnableTerminal(string terminalId)
		{
			var api = "api/Monitoring/enableTerminal";
			var requestUrl = $"{Url}/{api}";

			var handler = CreateHandler();
			var client = await TuneClient(new HttpClient(handler));
			// The terminal id is sent as the raw body without JSON serialization, so it has no
			// surrounding quotes despite the JSON content type.
			RequestResult response = await ConnectionService.SendPostRequest(requestUrl, new StringContent(terminalId, Encoding.UTF8, "application/json"), client, handler, _cancellationToken);

			if (response.Succeeded)
			{
				SaveSid(response);
				// Convert.ToBoolean accepts "true" or "false" in any letter case. Any other text
				// throws FormatException.
				return Convert.ToBoolean(response.ResponseMessage);
			}

			throw new Exception(response.Error);
		}

		public async Task<bool> DisableTerminal(string terminalId)
		{
			var api = "api/Monitoring/disableTerminal";
			var requestUrl = $"{Url}/{api}";

			var handler = CreateHandler();
			var client = await TuneClient(new HttpClient(handler));
			// Same raw-body request as EnableTerminal, sent to the disable route. The response is
			// parsed the same way.
			RequestResult response = await ConnectionService.SendPostRequest(requestUrl, new StringContent(terminalId, Encoding.UTF8, "application/json"), client, handler, _cancellationToken);

			if (response.Succeeded)
			{
				SaveSid(response);
				return Convert.ToBoolean(response.ResponseMessage);
			}

			throw new Exception(response.Error);
		}
	}
}
