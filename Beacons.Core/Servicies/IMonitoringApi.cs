/*
 * Calls the remote monitoring API for the session and user profile, shops and beacons,
 * checkpoints, positions, appointments, terminals, chat messages and battery reports. Most calls
 * take a request object and return a Task, and some return a result DTO. Live updates go through
 * subscribe calls that take three callbacks, one for changed data, one for an error and one for
 * completion. Matching unsubscribe calls stop those updates.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Beacons.Core.Models;
using EnCore.Network.Core;
using EnCore.SystemExtentions;
using EnCore.SystemExtentions.Extensions;
using ZalveLix.SyncApi;
using ZalveLix.SyncApi.Management;
using CreateAppointmentRequest = Beacons.Core.Models.CreateAppointmentRequest;
using Models;
using Newtonsoft.Json;

namespace Beacons.Core.Servicies
{
	public interface IMonitoringApi
	{		
		Task Login(UserLoginDTO userLoginDTO);
		Task TryLogout();
		Task<UserProfileRequestResult> GetCurrentUserProfile();
		Task<ServiceSettingsDTO> Settings(string hash);
		Task<ShopDTO[]> GetShopList();
		Task<BeaconDTO[]> GetBeaconList(string shopId);
		Task StartCheckpoint(long checkpointId);
		Task FinishCheckpoint(long checkpointId);
		Task ApplyChekcpointChanges(ApplyCheckpointChangesRequest request);
		Task ForceFinishService(ForceStartFinishServiceRequestDTO request);
		Task ForceStartService(ForceStartFinishServiceRequestDTO request);
		Task PostponePosition(PostponePositionRequestDTO request);
		Task RemovePosition(RemovePositionRequestDTO request);
		Task ForceCall(ForceCallServiceRequest request);
		Task JoinLine(JoinLineRequest request);
		Task<TimeSlotsRequestResult> TimeSlots(TimeSlotsRequest request);
		Task ForceNearCheckpoint(string storeId, string lineId, long checkpointId, string positionId);
		Task<CheckReservationCodeResultDTO> CheckReservationCode(CheckReservationCodeRequest request);
		Task SendErrorQrString(QrCodeErrorRequest request);
		Task<RegisterPositionAtCheckpointRequestResult> RegisterPositionAtCheckpoint(RegisterPositionAtCheckpointRequest request);
		Task FinishServiceForAllStartedPositions(string monitorId, long checkpointId);
		Task ChangePositionPersonsQuantity(ChangePositionPersonsQuantityRequest request);
		Task UpdateToken(TokenDTO tokenDTO);

		Task<TerminalDTO[]> GetTerminalList(string shopId);
		/// <summary>
		/// Each terminal amount setter returns a TerminalDTO, and EnableTerminal and
		/// DisableTerminal return a bool, so a caller gets the outcome straight from the call.
		/// </summary>
		Task<TerminalDTO> SetTerminalTicketsQuantity(SetAmountRequestDTO request);
		Task<TerminalDTO> SetTerminalCoinsQuantity(SetAmountRequestDTO request);
		Task<TerminalDTO> SetTerminalCardsQuantity(SetAmountRequestDTO request);
		Task<bool> EnableTerminal(string terminalId);
		Task<bool> DisableTerminal(string terminalId);

		/// <summary>
		/// Each subscription passes arrays of DTOs to its first callback. UnSubscribeOnPositions,
		/// UnSubscribeOnLines and UnSubscribeOnCheckpoints take the same keys as the matching
		/// subscribe calls.
		/// </summary>
		Task SubscribeOnPositions(string monitorId, Action<MonitoringPositionDTO[]> onPositionsChanged, Action<Exception> onError, Action onCompleted);
		Task SubscribeOnCheckpoints(string shopId, string lineId, Action<CheckpointDTO[]> onCheckpointsChanged, Action<Exception> onError, Action onCompleted);
		Task SubscribeOnLines(string shopId, Action<LineDTO[]> onLinesChanged, Action<Exception> onError, Action onCompleted);
		Task UnSubscribeOnPositions(string monitorId);	
		Task UnSubscribeOnLines(string shopId);
		Task UnSubscribeOnCheckpoints(string shopId, string lineId);


		Task<AppointmentDTO[]> GetAppointments(string shopId, string lineId, DateTime date); 
		/// <summary>
		/// Takes a single serviceId string, while ILine.LoadServiceDateTimes takes an array of long
		/// ids.
		/// </summary>
		Task<ServiceDateTimeDTO[]> GetServiceDateTimes(string lineId, string serviceId);
		Task<CustomerDTO[]> GetCustomers(string phone);
		Task<CreateAppointmentRequestResult> CreateAppointment(CreateAppointmentRequest request);
		Task UpdateAppointment(UpdateAppointmentRequest request);
		Task DeleteApoointment(DeleteAppointmentRequest request);
		Task<MonitoringPositionDTO[]> GetPositions(string monitorId);
		/// <summary>
		/// delay is a string here, while IApplicationService.VendorAccepts and VendorRefuses take
		/// it as an int.
		/// </summary>
		Task VendorAccepts(string storeId, string lineId, long checkpointId, string delay);
		Task VendorRefuses(string storeId, string lineId, long checkpointId, string delay);

		Task<ChatMessagesRequestResult> ChatMessages(ChatMessagesRequest request);
		Task SendChatMessage(SendChatMessagesRequest request);
		Task ReadChatMessages(ReadChatMessagesRequest request);
		Task SendBatteryLowLevel(SendBatteryLowDTO request);

		/// <summary>
		/// Returns the checkpoints of a line as the result of one call, whereas
		/// SubscribeOnCheckpoints delivers them through a callback.
		/// </summary>
		Task<CheckpointDTO[]> LoadCheckpoins(string shopId, string lineId);
	}
}
