/*
 * Names the ways a line offers its services: none, a simple list, or a catalog.
 */
namespace Beacons.Core.Models
{
	public enum LineServicesMode
	{
		None,
		SimpleList,
		Catalog,
	}
}
