/*
 * Describes one queue line through its data, checkpoints, appointments and services, with calls to
 * load appointments, service dates and time slots, and to join the line. The appointment and
 * service-date loads return a plain Task with no data, and Appointments and ServiceDateTimes are
 * the members here that expose such data.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Beacons.Core.Models;

namespace Beacons.Core.Servicies
{
	public interface ILine : System.ComponentModel.INotifyPropertyChanged
	{
		List<ICheckpoint> Checkpoints { get; }
		LineDTO LineData { get; set; }
		IAppointment[] Appointments { get; }
		ILineService[] Services { get; }
		ServiceDateTimeDTO[] ServiceDateTimes { get; }
		Task LoadAppointments(DateTime date);
		Task LoadServiceDateTimes(long[] servicesIds);
		/// <summary>
		/// timeSlotId and comment default to null, so a join can leave out both the time slot and
		/// the comment.
		/// </summary>
		Task JoinLine(LineJoinMode joinMode, int visitorsCount, string phone, string email, string language, string name, string surname, long[] servicesIds, long? timeSlotId = null, string comment = null);
		Task<TimeSlotDTO[]> LoadTimeSlots(int visitors, long[] servicesIds, string zipCode = null);
	}
}
