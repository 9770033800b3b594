/*
 * Returns FakeMonitoringApi when AppSettings.FakesMode is set, otherwise a real client bound to
 * the token.
 */
using ZalveLix.MobileApi;
using Beacons.Core.Servicies.Fakes;
using System.Threading;

namespace Beacons.Core.Servicies.Implementation
{
    public class MonitorApiProvider : IMonitorApiProvider
    {
        public IMonitoringApi GetRequestApiService(CancellationToken token)
        {
            if (AppSettings.FakesMode) return new FakeMonitoringApi();

            return new MonitoringApi(token);
        }
    }
}
