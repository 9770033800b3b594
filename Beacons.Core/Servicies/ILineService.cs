/*
 * Describes one service offered by a line, holding its data in a settable property.
 */
using Beacons.Core.Models;

namespace Beacons.Core.Servicies
{
	public interface ILineService : System.ComponentModel.INotifyPropertyChanged
	{
		LineServiceDTO LineServiceData { get; set; }
	}
}
