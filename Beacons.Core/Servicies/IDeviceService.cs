/*
 * Exposes a device identifier, along with an Initialize method.
 */
namespace Beacons.Core.Servicies
{
	public interface IDeviceService
	{
		string DeviceId { get; }
		void Initialize();
	}
}
