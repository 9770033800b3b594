/*
 * Describes one appointment through its raw data and date, and reports property changes.
 */
using System;
using Beacons.Core.Models;

namespace Beacons.Core.Servicies
{
	public interface IAppointment : System.ComponentModel.INotifyPropertyChanged
	{
		AppointmentDTO AppointmentData { get; }
		DateTime Date { get; }
	}
}
