/*
 * Gives the app version installed on the device and the version listed on the market.
 */
using System.Threading.Tasks;

namespace Beacons.Core.Servicies
{
	public interface IAppVersionService
	{
		Task<AppVersion> GetInstalledAppVersion();
		Task<AppVersion> GetMarketAppVersion();
	}
}
