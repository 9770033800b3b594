/*
 * Puts a static facade over an IApplicationService that is resolved once, during type
 * initialisation. Reads of positions, lines, checkpoints, shop, terminals and user rights, and
 * commands such as login, subscriptions, appointments and vendor decisions, are forwarded to that
 * service unchanged. The static constructor listens to the service's PropertyChanged and turns
 * known property names into typed events, each raised on the main thread through Dispatcher.
 * DiscretePositions filters Positions by postponement time. IgnoreNetworkState is a local flag
 * that raises its own event only when its value changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Beacons.Core.Models;
using Beacons.Core.Servicies;
using EnCore;
using EnCore.Presentation;
using Models;

namespace Beacons.Core
{
    public static class Application
    {
        /// <summary>
        /// Captured once in a static readonly field, unlike the per-access lookup in AppSettings.
        /// The service must be registered before Application is first touched, and a later
        /// registration is not seen.
        /// </summary>
        private static readonly IApplicationService Instance = Service<IApplicationService>.GetInstance();
        /// <summary>
        /// These fire only after the service reports the matching property name, and their handlers
        /// run on the main thread.
        /// </summary>
        public static event Action PositionsUpdated;
        public static event Action CurrentLinesUpdated;
        public static event Action CurrentCheckpointsUpdated;
        public static event Action CurrentShopUpdated;
        public static event Action CurrentTerminalsUpdated;

        /// <summary>
        /// Raised synchronously on whatever thread sets IgnoreNetworkState, unlike the events
        /// above, which go through the dispatcher.
        /// </summary>
        public static event Action IgnoreNetworkStateChanged;

        public static List<IPosition> Positions => Instance.Positions;

        /// <summary>
        /// Keeps positions that have no postponement end, or whose end has not yet passed. Both
        /// sides of the comparison add the same TimeZoneOffset hours, so the offset cancels out.
        /// For example, an end of 10:00 and a now of 09:30 with offset 3 compares 13:00 &gt;=
        /// 12:30, and the position is kept. A new list is built on each read.
        /// </summary>
        public static List<IPosition> DiscretePositions => Positions
            .Where(x => !x.PositionData.PostponedCallIntervalEnd.HasValue || x.PositionData.PostponedCallIntervalEnd.Value.AddHours(x.TimeZoneOffset) >= DateTime.UtcNow.AddHours(x.TimeZoneOffset))
            .ToList();

        public static List<ILine> CurrentLines => Instance.CurrentLines;

        public static List<ICheckpoint> CurrentCheckpoints => Instance.CurrentCheckpoints;

        public static IShop CurrentShop => Instance.CurrentShop;

        public static TerminalDTO[] CurrentTerminals => Instance.CurrentTerminals;

        public static UserRights UserRights => Instance.UserRights;

        private static bool _ignoreNetworkState;
        /// <summary>
        /// The setter returns early when the value is unchanged, so IgnoreNetworkStateChanged fires
        /// only on a real transition.
        /// </summary>
        public static bool IgnoreNetworkState
        {
            get => _ignoreNetworkState;
            set
            {
                if (_ignoreNetworkState == value)
                {
                    return;
                }

                _ignoreNetworkState = value;
                IgnoreNetworkStateChanged?.Invoke();
            }
        }

        /// <summary>
        /// Runs before the first use of any member. Setting IgnoreNetworkState to false matches its
        /// default, so the guard returns early and no event is raised here.
        /// </summary>
        static Application()
        {
            Instance.PropertyChanged += OnApplicationPropertyChanged;
            IgnoreNetworkState = false;
        }

        public static async Task Pause()
        {
            await Instance.Pause();
        }

        public static async Task Resume()
        {
            await Instance.Resume();
        }

        /// <summary>
        /// Maps PropertyChanged names to events. The names must match the service's exact strings,
        /// and any other name is ignored. Each event is posted through Dispatcher.RunOnMainThread,
        /// so handlers run on the main thread whichever thread raised PropertyChanged. The event
        /// field is read inside the lambda, so the handlers invoked are the ones subscribed when
        /// the lambda runs.
        /// </summary>
        private static void OnApplicationPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Positions")
            {
                Dispatcher.RunOnMainThread(() => { PositionsUpdated?.Invoke(); });
                return;
            }
            if (e.PropertyName == "CurrentShop")
            {
                Dispatcher.RunOnMainThread(() => { CurrentShopUpdated?.Invoke(); });
                return;
            }
            if (e.PropertyName == "CurrentLines")
            {
                Dispatcher.RunOnMainThread(() => { CurrentLinesUpdated?.Invoke(); });
                return;
            }
            if (e.PropertyName == "CurrentCheckpoints")
            {
                Dispatcher.RunOnMainThread(() => { CurrentCheckpointsUpdated?.Invoke(); });
                return;
            }
            if (e.PropertyName == "CurrentTerminals")
            {
                Dispatcher.RunOnMainThread(() => { CurrentTerminalsUpdated?.Invoke(); });
            }
        }

        public static void SubscribeOnPositionsChanged(string monitoringId)
        {
            Instance.SubscribeOnPositionsChanged(monitoringId);
        }

        public static void UnSubscribeOnPositions()
        {
            Instance.UnSubscribeOnPositions();
        }

        public static async Task UnSubscribeOnLines()
        {
            await Instance.UnSubscribeOnLines();
        }

        public static void UnSubscribeOnCheckpoints()
        {
            Instance.UnSubscribeOnCheckpoints();
        }

        public static async Task SubscribeOnLinesChanged()
        {
            await Instance.SubscribeOnLinesChanged();
        }

        public static void SubscribeOnCheckpointsChanged(string lineId)
        {
            Instance.SubscribeOnCheckpointsChanged(lineId);
        }

        public static void ChangeCurrentShop(ShopDTO shopData)
        {
            Instance.ChangeCurrentShop(shopData);
        }

        public static void ChangeCurrentLine(string lineId)
        {
            Instance.ChangeCurrentLine(lineId);
        }

        public static void StartUpdateTerminals()
        {
            Instance.StartUpdateTerminals();
        }

        public static void StopUpdateTerminals()
        {
            Instance.StopUpdateTerminals();
        }

        public static async Task ForceRefreshTerminals()
        {
            await Instance.ForceRefreshTerminals();
        }

        /// <summary>
        /// lastCode defaults to null and is passed through unchanged together with the positions
        /// array.
        /// </summary>
        public static void ForceRefreshPositions(MonitoringPositionDTO[] positions, string monitoringId, string lastCode = null)
        {
            Instance.ForceRefreshPositions(positions, monitoringId, lastCode);
        }

        public static async Task Login(UserLoginDTO userLogin)
        {
            await Instance.Login(userLogin);
        }

        /// <summary>
        /// Synchronous, unlike Login; the result comes straight from the service.
        /// </summary>
        public static bool TryLoginBySid()
        {
            return Instance.TryLoginBySid();
        }

        public static async Task Logout()
        {
            await Instance.Logout();
        }

        public static void FinishService(long checkpointId)
        {
            Instance.FinishService(checkpointId);
        }

        public static void ChangeLastAddedPosition(string lastCode)
        {
            Instance.ChangeLastAddedPosition(lastCode);
        }

        public static void RegisterPosition(long positionId, string code, long checkpointId, long lineId)
        {
            Instance.RegisterPosition(positionId, code, checkpointId, lineId);
        }

        public static async Task<CustomerDTO[]> GetCustomers(string phone)
        {
            return await Instance.GetCustomers(phone);
        }

        public static async Task CreateAppointment(string shopId, int lineId, ServiceTimeDTO time, long[] servicesIds, string comment, string internalComment, int visitorsCount, CustomerDTO customer)
        {
            await Instance.CreateAppointment(shopId, lineId, time, servicesIds, comment, internalComment, visitorsCount, customer);
        }

        public static async Task UpdateAppointment(string token, int lineId, ServiceTimeDTO time, long[] servicesIds, string comment, string internalComment, int visitorsCount)
        {
            await Instance.UpdateAppointment(token, lineId, time, servicesIds, comment, internalComment, visitorsCount);
        }

        public static async Task DeleteAppointment(string appointmentToken)
        {
            await Instance.DeleteAppointment(appointmentToken);
        }

        /// <summary>
        /// Returns no positions itself. Updated data is read through Positions and signalled by
        /// PositionsUpdated if the service reports a "Positions" change.
        /// </summary>
        public static async Task LoadPositions()
        {
            await Instance.GetPositions();
        }

        /// <summary>
        /// Only builds a position object through the service; nothing in this method adds it to
        /// Positions.
        /// </summary>
        public static IPosition CreatePosition(long lineId, long checkpointId, long positionId, DateTime startTime, DateTime stopTime, int visitorsCount, string code)
        {
            return Instance.CreatePosition(lineId, checkpointId, positionId, startTime, stopTime, visitorsCount, code);
        }

        public static async Task VendorAccepts(string storeId, string lineId, long checkpointId, int delay)
        {
            await Instance.VendorAccepts(storeId, lineId, checkpointId, delay);
        }

        public static async Task VendorRefuses(string storeId, string lineId, long checkpointId, int delay)
        {
            await Instance.VendorRefuses(storeId, lineId, checkpointId, delay);
        }
    }
}
