/*
 * Wraps an appointment's data together with the day it was loaded for. Both are fixed at
 * construction, and the class raises no change of its own.
 */
using System;
using Beacons.Core.Models;

namespace Beacons.Core.Servicies.Implementation
{
    public class Appointment : BaseNotifyPropertyChanged, IAppointment
    {
        public AppointmentDTO AppointmentData { get; }

        // The day the appointment was loaded for
        public DateTime Date { get; }

        public Appointment(AppointmentDTO data, DateTime date)
        {
            this.AppointmentData = data;
            this.Date = date;
        }
    }
}
