/*
 * Hands out an IMonitoringApi bound to a given cancellation token.
 */
using System.Threading;

namespace Beacons.Core.Servicies
{
	public interface IMonitorApiProvider
	{
		IMonitoringApi GetRequestApiService(CancellationToken token);
	}
}
