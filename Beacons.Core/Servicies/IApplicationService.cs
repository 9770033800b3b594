/*
 * Holds the current shop with its lines, checkpoints, positions and terminals, and exposes the
 * actions a signed-in user performs on them. Subscribe and UnSubscribe pairs start and stop live
 * updates for positions, lines and checkpoints, and StartUpdateTerminals and StopUpdateTerminals
 * do the same for terminals. It extends INotifyPropertyChanged, so observers can react when its
 * state changes. Login, Logout and TryLoginBySid cover the session, and the remaining members
 * cover appointments, customers, positions and vendor responses.
 */
using System;
using Beacons.Core.Languages;
using Beacons.Core.Models;
using System.Threading.Tasks;
using Models;
using System.Collections.Generic;
using EnCore;
using System.Runtime.CompilerServices;

namespace Beacons.Core.Servicies
{
	public interface IApplicationService : System.ComponentModel.INotifyPropertyChanged
	{		
		IShop CurrentShop { get; }
		List<IPosition> Positions { get; }
		List<ILine> CurrentLines { get; }
		List<ICheckpoint> CurrentCheckpoints { get; }
		TerminalDTO[] CurrentTerminals { get; }
		UserRights UserRights { get; }
		void ChangeCurrentShop(ShopDTO shopData);
		void ChangeCurrentLine(string lineId);
		void SubscribeOnPositionsChanged(string monitoringId);
		/// <summary>
		/// lastCode defaults to null, so a caller can refresh positions without naming a last added
		/// code.
		/// </summary>
		void ForceRefreshPositions(MonitoringPositionDTO[] positions, string monitoringId, string lastCode = null);
		void FinishService(long checkpointId);
		void ChangeLastAddedPosition(string lastCode);
		void UnSubscribeOnPositions();
		void RegisterPosition(long positionId, string code, long checkpointId, long lineId);
		/// <summary>
		/// Unlike the position and checkpoint subscriptions, the line subscribe and unsubscribe
		/// calls return Task and can be awaited.
		/// </summary>
		Task SubscribeOnLinesChanged();
		Task UnSubscribeOnLines();	
		void SubscribeOnCheckpointsChanged(string lineId);
		void UnSubscribeOnCheckpoints();
		void StartUpdateTerminals();
		void StopUpdateTerminals();
		Task ForceRefreshTerminals();
		Task Login(UserLoginDTO userLogin);
		Task Logout();
		bool TryLoginBySid();
		Task Pause();
		Task Resume();
		Task<CustomerDTO[]> GetCustomers(string phone);
		Task CreateAppointment(string shopId, int lineId, ServiceTimeDTO time, long[] servicesIds, string comment, string internalComment, int visitorsCount, CustomerDTO customer);
		Task UpdateAppointment(string token, int lineId, ServiceTimeDTO time, long[] servicesIds, string comment, string internalComment, int visitorsCount);
		Task DeleteAppointment(string appointmentToken);
		Task GetPositions();
		IPosition CreatePosition(long lineId, long checkpointId, long positionId, DateTime startTime, DateTime stopTime, int visitorsCount, string code);
		Task VendorAccepts(string storeId, string lineId, long checkpointId, int delay);
		Task VendorRefuses(string storeId, string lineId, long checkpointId, int delay);
	}
}
