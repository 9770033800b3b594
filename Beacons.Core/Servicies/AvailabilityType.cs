/*
 * Gives two availability choices: the user is coming, or the user is unavailable.
 */
namespace Beacons.Core.Servicies
{
	public enum AvailabilityType
	{
		ImComing,
		ImUnavailable
	}
}
