/*
 * Keeps the session and the current shop for the pages: it logs in or restores a saved session,
 * and it holds the shop's lines, checkpoints, positions and terminals, raising PropertyChanged as
 * each changes. Lines are polled through one monitoring API instance. Checkpoints and positions
 * arrive over sockets that reconnect after a delay, and terminals are refreshed by a
 * reference-counted timer. Pause closes all of these but keeps what was wanted, so Resume reopens
 * exactly that. Switching shop closes everything first, and pushed data is moved to the main
 * thread and dropped once its shop, line or monitoring id is no longer current.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Beacons.Core.Models;
using EnCore.Presentation;
using Models;
using Newtonsoft.Json;
using ZalveLix.SyncApi.Management;

namespace Beacons.Core.Servicies.Implementation
{
    public class ApplicationService : BaseNotifyPropertyChanged, IApplicationService
    {
        /// <summary>
        /// The wait before Reconnect closes and reopens a dropped socket.
        /// </summary>
        private const int ReconnectDelay = 5000;
        /// <summary>
        /// The period of the terminals timer while at least one subscriber wants updates.
        /// </summary>
        private const int TerminalsUpdatePeriod = 10000;

        private Shop _currentShop;
        /// <summary>
        /// This field and _checkpointsLineId record what is wanted, not what is open; both survive
        /// Pause so that Resume can reopen them.
        /// </summary>
        private string _positionsMonitoringId;
        /// <summary>
        /// Bumped by each positions socket open; a reconnect goes on only while the version it
        /// captured is still the current one.
        /// </summary>
        private int _positionsVersion;
        private string _checkpointsLineId;
        private int _checkpointsVersion;
        /// <summary>
        /// _linesSubscribed is the wish; _linesApi is the polling that is actually open, and null
        /// means none is open.
        /// </summary>
        private bool _linesSubscribed;
        private IMonitoringApi _linesApi;
        /// <summary>
        /// The number of StartUpdateTerminals calls not yet matched by StopUpdateTerminals; polling
        /// runs while this is above zero and the service is not paused.
        /// </summary>
        private int _terminalsSubscribers;
        private ITimer _terminalsTimer;
        /// <summary>
        /// Set by Pause and cleared by Resume and by each login, so a new session always starts
        /// unpaused.
        /// </summary>
        private bool _paused;

        #region Properties

        public IShop CurrentShop => _currentShop;

        /// <summary>
        /// Without a shop this returns a fresh empty list, so callers need no null check;
        /// CurrentTerminals instead returns null.
        /// </summary>
        public List<IPosition> Positions => _currentShop?.Positions ?? new List<IPosition>();

        public List<ILine> CurrentLines => _currentShop?.Lines ?? new List<ILine>();

        public List<ICheckpoint> CurrentCheckpoints => _currentShop?.Checkpoints ?? new List<ICheckpoint>();

        public TerminalDTO[] CurrentTerminals => _currentShop?.Terminals;

        public UserRights UserRights { get; private set; } = new UserRights();

        /// <summary>
        /// Null without a shop. The subscribe and unsubscribe paths read it before any await.
        /// </summary>
        private string ShopId => _currentShop?.ShopData.Id;

        #endregion

        #region Session

        public async Task Login(UserLoginDTO userLogin)
        {
            // A failed login or profile request throws before UserRights changes.
            await Api.Request(x => x.Login(userLogin));
            var profile = await Api.Request(x => x.GetCurrentUserProfile());
            UserRights = profile?.Permissions ?? new UserRights();
            // The rights are saved as JSON so that TryLoginBySid can restore them without a
            // request.
            AppSettings.UserRights = JsonConvert.SerializeObject(UserRights);
            _paused = false;
        }

        public bool TryLoginBySid()
        {
            // A saved session needs a SID, a server URL and an expiry later than now; otherwise
            // the caller has to log in again.
            if (string.IsNullOrEmpty(AppSettings.Sid) || string.IsNullOrEmpty(AppSettings.Url) || AppSettings.SidExpireDateTime.ParseToDateOrDefault() <= DateTime.Now)
                return false;

            // If no rights were saved, default rights are used.
            UserRights = string.IsNullOrEmpty(AppSettings.UserRights) ? new UserRights() : JsonConvert.DeserializeObject<UserRights>(AppSettings.UserRights);
            _paused = false;
            return true;
        }

        public async Task Logout()
        {
            // The request takes its SID cookie now; the local session ends before the Login page that the caller
            // opens checks it.
            var logout = Api.Request(x => x.TryLogout());
            AppSettings.Sid = null;
            AppSettings.SidExpireDateTime = null;
            AppSettings.UserRights = null;
            UserRights = new UserRights();
            // ResetShop(null) also closes every subscription of the old shop, including terminals
            // polling.
            ResetShop(null);
            await logout;
        }

        public async Task Pause()
        {
            // Repeat calls do nothing.
            if (_paused)
                return;
            _paused = true;
            // Captured before any await, because a shop change during the awaits can clear these
            // fields. The fields themselves are kept for Resume.
            var shopId = ShopId;
            var monitoringId = _positionsMonitoringId;
            var lineId = _checkpointsLineId;
            CloseTerminalsPolling();
            await CloseLinesPolling();
            // These unsubscribes are awaited, so a failure reaches the caller; by then _paused is
            // already true and any later steps are skipped.
            if (monitoringId != null)
                await Api.Request(x => x.UnSubscribeOnPositions(monitoringId));
            if (lineId != null)
                await Api.Request(x => x.UnSubscribeOnCheckpoints(shopId, lineId));
        }

        public async Task Resume()
        {
            if (!_paused)
                return;
            _paused = false;
            // Sockets and terminals polling reopen without waiting, and lines polling is awaited
            // last.
            if (_positionsMonitoringId != null)
                OpenPositionsSocket();
            if (_checkpointsLineId != null)
                OpenCheckpointsSocket();
            if (_terminalsSubscribers > 0)
                OpenTerminalsPolling();
            if (_linesSubscribed)
                await OpenLinesPolling();
        }

        #endregion

        #region Shop and lines

        public void ChangeCurrentShop(ShopDTO shopData)
        {
            // The same shop id only refreshes the shop's data and keeps its lines, positions and
            // live subscriptions; any other shop goes through ResetShop.
            if (_currentShop != null && _currentShop.ShopData.Id == shopData.Id)
            {
                _currentShop.ShopData = shopData;
                return;
            }
            ResetShop(shopData);
        }

        public void ChangeCurrentLine(string lineId)
        {
            // Needs a current shop. An unknown line id leaves CurrentLine null.
            _currentShop.CurrentLine = _currentShop.Lines.FirstOrDefault(x => x.LineData.Id == lineId);
            // The line's page must not see the checkpoints of the line shown before
            if (_checkpointsLineId != lineId)
                _currentShop.UpdateCheckpoints(lineId, new CheckpointDTO[0]);
        }

        private void ResetShop(ShopDTO shopData)
        {
            // The unsubscribes run first, while _currentShop is still the old shop, so they read
            // the old shop id; only then is the old shop disposed and replaced. A null shopData
            // leaves no shop at all.
            UnSubscribeOnPositions();
            UnSubscribeOnCheckpoints();
            UnSubscribeOnLines();
            // Terminal subscribers of the old shop are dropped together with their polling.
            _terminalsSubscribers = 0;
            CloseTerminalsPolling();
            _currentShop?.Dispose();
            _currentShop = shopData == null ? null : new Shop(shopData);
            FirePropertyChanged(nameof(CurrentShop));
        }

        public async Task SubscribeOnLinesChanged()
        {
            // Records the wish even while paused, so that Resume opens the polling then. A call
            // made while polling is already open opens nothing new.
            _linesSubscribed = true;
            if (!_paused && _linesApi == null)
                await OpenLinesPolling();
        }

        public async Task UnSubscribeOnLines()
        {
            _linesSubscribed = false;
            await CloseLinesPolling();
        }

        // MonitoringApi polls the lines and keeps its state per instance, so the instance that started is the one that stops
        private Task OpenLinesPolling()
        {
            // The shop id is fixed for each polling, so a batch that arrives for a previous shop
            // is recognised and dropped in OnLinesChanged.
            var shopId = ShopId;
            return Api.Request(x =>
            {
                // Assigned as soon as Api.Request supplies the instance, before the subscribe call
                // completes.
                _linesApi = x;
                return x.SubscribeOnLines(shopId, lines => EnCore.Dispatcher.RunOnMainThread(() => OnLinesChanged(shopId, lines)), null, null);
            });
        }

        private async Task CloseLinesPolling()
        {
            var api = _linesApi;
            // Cleared before the await, so a second close finds nothing to stop and new polling
            // may open at once.
            _linesApi = null;
            if (api != null)
                await api.UnSubscribeOnLines(ShopId);
        }

        private void OnLinesChanged(string shopId, LineDTO[] lines)
        {
            if (shopId != ShopId || lines == null)
                return;
            _currentShop.UpdateLines(lines);
            FirePropertyChanged(nameof(CurrentLines));
        }

        #endregion

        #region Checkpoints

        public void SubscribeOnCheckpointsChanged(string lineId)
        {
            // The same line keeps the open socket. Another line first unsubscribes the old one,
            // and while paused only the new id is stored.
            if (_checkpointsLineId == lineId)
                return;
            UnSubscribeOnCheckpoints();
            _checkpointsLineId = lineId;
            if (!_paused)
                OpenCheckpointsSocket();
        }

        public void UnSubscribeOnCheckpoints()
        {
            var shopId = ShopId;
            // Captured now because the fire-and-forget request runs later. Clearing the line id
            // first makes any pending reconnect for it give up.
            var lineId = _checkpointsLineId;
            _checkpointsLineId = null;
            if (lineId != null)
                Run(x => x.UnSubscribeOnCheckpoints(shopId, lineId));
        }

        private void OpenCheckpointsSocket()
        {
            var shopId = ShopId;
            var lineId = _checkpointsLineId;
            // Each open bumps the version. For example, if socket 3 drops after socket 4 has
            // opened for the same line, socket 3's reconnect sees version 4 and does nothing.
            var version = ++_checkpointsVersion;
            Action reconnect = () => Reconnect(() => version == _checkpointsVersion && lineId == _checkpointsLineId,
                x => x.UnSubscribeOnCheckpoints(shopId, lineId), OpenCheckpointsSocket);
            // The error callback and the last callback both schedule the same reconnect, and
            // checkpoint data is moved to the main thread before it reaches the shop.
            Run(x => x.SubscribeOnCheckpoints(shopId, lineId,
                checkpoints => EnCore.Dispatcher.RunOnMainThread(() => OnCheckpointsChanged(lineId, checkpoints)),
                e => reconnect(), reconnect));
        }

        private void OnCheckpointsChanged(string lineId, CheckpointDTO[] checkpoints)
        {
            if (lineId != _checkpointsLineId || checkpoints == null)
                return;
            _currentShop.UpdateCheckpoints(lineId, checkpoints);
            FirePropertyChanged(nameof(CurrentCheckpoints));
        }

        #endregion

        #region Positions

        public void SubscribeOnPositionsChanged(string monitoringId)
        {
            // The same rules as for checkpoints apply: the same id keeps the socket, and while
            // paused only the id is stored.
            if (_positionsMonitoringId == monitoringId)
                return;
            UnSubscribeOnPositions();
            _positionsMonitoringId = monitoringId;
            if (!_paused)
                OpenPositionsSocket();
        }

        public void UnSubscribeOnPositions()
        {
            var monitoringId = _positionsMonitoringId;
            // Clearing the id first makes any pending reconnect for the old monitoring id give up.
            _positionsMonitoringId = null;
            if (monitoringId != null)
                Run(x => x.UnSubscribeOnPositions(monitoringId));
        }

        private void OpenPositionsSocket()
        {
            var monitoringId = _positionsMonitoringId;
            // Versioned like the checkpoints socket, so the reconnect of a replaced socket does
            // nothing.
            var version = ++_positionsVersion;
            Action reconnect = () => Reconnect(() => version == _positionsVersion && monitoringId == _positionsMonitoringId,
                x => x.UnSubscribeOnPositions(monitoringId), OpenPositionsSocket);
            Run(x => x.SubscribeOnPositions(monitoringId, positions => ForceRefreshPositions(positions, monitoringId), e => reconnect(), reconnect));
        }

        public async Task GetPositions()
        {
            // Needs a current shop. The fetched positions are applied only if the shop's
            // monitoring id is still the same when they arrive.
            var monitoringId = _currentShop.MonitoringId;
            var positions = await Api.Request(x => x.GetPositions(monitoringId));
            ForceRefreshPositions(positions, monitoringId);
        }

        public void ForceRefreshPositions(MonitoringPositionDTO[] positions, string monitoringId, string lastCode = null)
        {
            // Every update goes through the main-thread dispatcher. Positions for another
            // monitoring id, with no shop or as a null array are dropped, and lastCode is set only
            // when the update was applied.
            EnCore.Dispatcher.RunOnMainThread(() =>
            {
                if (_currentShop == null || _currentShop.MonitoringId != monitoringId || positions == null)
                    return;
                _currentShop.UpdatePositions(positions);
                FirePropertyChanged(nameof(Positions));
                if (lastCode != null)
                    ChangeLastAddedPosition(lastCode);
            });
        }

        public void ChangeLastAddedPosition(string lastCode)
        {
            // Without a shop the code is dropped.
            if (_currentShop != null)
                _currentShop.LastAddedCode = lastCode;
        }

        public void RegisterPosition(long positionId, string code, long checkpointId, long lineId)
        {
            // Needs a current shop for its monitoring id. The call is not awaited, so the caller
            // never sees a failure.
            var request = new RegisterPositionAtCheckpointRequest
            {
                MonitoringId = _currentShop.MonitoringId,
                CheckpointId = checkpointId,
                LineId = lineId,
                Code = code,
                PositionId = positionId,
                ForceRegisterIfNotCalled = true
            };
            Run(x => x.RegisterPositionAtCheckpoint(request));
        }

        public void FinishService(long checkpointId)
        {
            var monitoringId = _currentShop.MonitoringId;
            Run(x => x.FinishServiceForAllStartedPositions(monitoringId, checkpointId));
        }

        public IPosition CreatePosition(long lineId, long checkpointId, long positionId, DateTime startTime, DateTime stopTime, int visitorsCount, string code)
        {
            // Returns the shop's known position with this id if there is one. Otherwise it builds
            // a detached Position that is not added to Positions.
            var known = Positions.FirstOrDefault(x => x.PositionData.PositionId == positionId);
            if (known != null)
                return known;

            // A shop id that is not numeric leaves storeId at 0.
            long.TryParse(ShopId, out var storeId);
            return new Position(new MonitoringPositionDTO
            {
                PositionId = positionId,
                StoreId = storeId,
                LineId = lineId,
                CheckoutId = checkpointId,
                PostponedCallIntervalBegin = startTime,
                PostponedCallIntervalEnd = stopTime,
                RegisteredPersonsQuantity = visitorsCount,
                ReservationCode = code
            }, _currentShop.MonitoringId)
            {
                // Taken from the line whose string id equals lineId, so 42 matches "42"; with no
                // such line the offset is 0.
                TimeZoneOffset = CurrentLines.FirstOrDefault(x => x.LineData.Id == lineId.ToString())?.LineData.TimeZoneOffset ?? 0
            };
        }

        public Task VendorAccepts(string storeId, string lineId, long checkpointId, int delay)
        {
            // The delay is sent as its string form, so 15 becomes "15". The returned task faults
            // if the request fails.
            return Api.Request(x => x.VendorAccepts(storeId, lineId, checkpointId, delay.ToString()));
        }

        public Task VendorRefuses(string storeId, string lineId, long checkpointId, int delay)
        {
            return Api.Request(x => x.VendorRefuses(storeId, lineId, checkpointId, delay.ToString()));
        }

        #endregion

        #region Terminals

        public void StartUpdateTerminals()
        {
            // Only the call that takes the count from 0 to 1 opens polling, and only when not
            // paused. While paused the count still grows, so Resume opens polling then.
            if (_terminalsSubscribers++ == 0 && !_paused)
                OpenTerminalsPolling();
        }

        public void StopUpdateTerminals()
        {
            // The guard keeps the count from going below zero on unmatched calls; the call that
            // brings it from 1 to 0 stops the timer.
            if (_terminalsSubscribers > 0 && --_terminalsSubscribers == 0)
                CloseTerminalsPolling();
        }

        public async Task ForceRefreshTerminals()
        {
            // Captured so that a response arriving after a shop change is discarded rather than
            // written into the new shop.
            var shop = _currentShop;
            var terminals = await Api.Request(x => x.GetTerminalList(shop.ShopData.Id));
            if (shop != _currentShop)
                return;
            shop.Terminals = terminals;
            FirePropertyChanged(nameof(CurrentTerminals));
        }

        private void OpenTerminalsPolling()
        {
            // Closing first keeps at most one timer running, and the direct call also fetches once
            // right away.
            CloseTerminalsPolling();
            _terminalsTimer = EnCore.Timer.Main.Repeat(RefreshTerminals, TerminalsUpdatePeriod);
            RefreshTerminals();
        }

        private void CloseTerminalsPolling()
        {
            _terminalsTimer?.Dispose();
            _terminalsTimer = null;
        }

        private async void RefreshTerminals()
        {
            // This runs as async void from a timer, so the catch keeps a failed refresh from
            // escaping; the failure is reported unless it is a cancellation.
            try
            {
                await ForceRefreshTerminals();
            }
            catch (Exception e)
            {
                Extentions.AppCenterManager.ReportIfNeededAndContinue(e);
            }
        }

        #endregion

        #region Appointments

        public Task<CustomerDTO[]> GetCustomers(string phone)
        {
            return Api.Request(x => x.GetCustomers(phone));
        }

        public Task CreateAppointment(string shopId, int lineId, ServiceTimeDTO time, long[] servicesIds, string comment, string internalComment, int visitorsCount, CustomerDTO customer)
        {
            // The arguments are passed through as given: visitorsCount becomes ParticipantsNumber
            // and internalComment becomes StaffComment.
            var request = new Models.CreateAppointmentRequest
            {
                Customer = customer,
                Time = time,
                ServicesIds = servicesIds,
                LineId = lineId,
                Comment = comment,
                StaffComment = internalComment,
                ParticipantsNumber = visitorsCount
            };
            return Api.Request(x => x.CreateAppointment(request));
        }

        public Task UpdateAppointment(string token, int lineId, ServiceTimeDTO time, long[] servicesIds, string comment, string internalComment, int visitorsCount)
        {
            // The token goes into the request as its Id.
            var request = new UpdateAppointmentRequest
            {
                Id = token,
                Time = time,
                ServicesIds = servicesIds,
                LineId = lineId,
                Comment = comment,
                StaffComment = internalComment,
                ParticipantsNumber = visitorsCount
            };
            return Api.Request(x => x.UpdateAppointment(request));
        }

        public Task DeleteAppointment(string appointmentToken)
        {
            return Api.Request(x => x.DeleteApoointment(new DeleteAppointmentRequest { Id = appointmentToken }));
        }

        #endregion

        #region Helpers

        // The connection service keeps a dropped socket until it is closed: close it and open it again while it is still wanted
        private void Reconnect(Func<bool> isWanted, Func<IMonitoringApi, Task> close, Action open)
        {
            // After the delay, the paused and wanted checks run before the close and again after
            // it, since either can change while the close request runs. A failed close is
            // reported, and the reopen still happens.
            EnCore.Timer.Main.SheduleAction(async () =>
            {
                if (_paused || !isWanted())
                    return;
                try
                {
                    await Api.Request(close);
                }
                catch (Exception e)
                {
                    Extentions.AppCenterManager.ReportIfNeededAndContinue(e);
                }
                if (!_paused && isWanted())
                    open();
            }, ReconnectDelay);
        }

        // Fire-and-forget calls: a failure is reported, the state comes back with the next update
        internal static async void Run(Func<IMonitoringApi, Task> request)
        {
            try
            {
                // Since this is async void, the catch is what keeps a failure from escaping, and
                // callers get no result or error back.
                await Api.Request(request);
            }
            catch (Exception e)
            {
                Extentions.AppCenterManager.ReportIfNeededAndContinue(e);
            }
        }

        #endregion
    }
}
