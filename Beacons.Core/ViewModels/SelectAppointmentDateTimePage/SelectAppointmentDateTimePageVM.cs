/*
 * Sets up the frames of the date-and-time page and holds the line, services, start date and
 * optional appointment that its controller reads. Passing an appointment puts the page into edit
 * mode: comments are prefilled and Next is labelled for updating instead of selecting a customer.
 * Selector items start empty and the loading indicator starts on, and the controller changes both
 * once data loads.
 */
using System;
using Beacons.Core.Languages;
using Beacons.Core.ViewModels._common;
using Beacons.Core.Servicies;
using Beacons.Core.Models;
using EnCore;
using System.Collections.ObjectModel;
using Beacons.Core.ViewModels.CreateNewVisitor;

namespace Beacons.Core.ViewModels.SelectAppointmentDateTimePage
{
	public class SelectAppointmentDateTimePageVM : EnCore.Presentation.PageVM
	{
		public EnCore.Presentation.Frames.TextFrame Title { get; private set; }
        public MultiLanguageLabel Group { get; private set; }
        public EnCore.Presentation.Frames.ListFrame<NumberItemVM> Numbers { get; private set; }
        public MultiLanguageTextEditorFrame Comments{ get; private set; }
        public MultiLanguageTextEditorFrame InternalComments{ get; private set; }
        public MultiLanguageLabel DateText { get; private set; }
		public EnCore.Presentation.Frames.SelectorFrame<ServiceDateTimeDTO> Dates { get; private set; }
		public MultiLanguageLabel TimeText { get; private set; }
		public EnCore.Presentation.Frames.SelectorFrame<ServiceTimeDTO> Times { get; private set; }
        public MultiLanguageButton NextButton { get; private set; }
        public EnCore.Presentation.Frames.IndicatorFrame LoadingIndicator { get; private set; }

		/// <summary>
		/// Read by the controller. Appointment is null for a new booking.
		/// </summary>
		internal ILine Line { get; private set; }
		internal IAppointment Appointment { get; private set; }
		internal DateTime Date { get; private set; }
		internal long[] ServicesIds { get; private set; }

		public SelectAppointmentDateTimePageVM(ILine line, DateTime date, long[] servicesIds, IAppointment appointment = null)
		{
			Line = line;
			Appointment = appointment;
			Date = date;
            ServicesIds = servicesIds;
            Title = new EnCore.Presentation.Frames.TextFrame() { Text = line.LineData.Name };
			Comments = new MultiLanguageTextEditorFrame() { Key = TranslationKey.Monitoring_SelectAppoinmentDateTime_Comments };
			// The null-conditional chain leaves the text null for a new appointment.
			Comments.Text = Appointment?.AppointmentData?.Comments;
            InternalComments = new MultiLanguageTextEditorFrame() { Key = TranslationKey.Monitoring_SelectAppoinmentDateTime_InternalComments };
            InternalComments.Text = Appointment?.AppointmentData?.StaffComments;
            // Only the customer comment depends on this setting; internal comments are always
            // shown.
            if (!Line.LineData.AppointmentAllowUserComment)
			{
				Comments.Hide();
			}
			DateText = new MultiLanguageLabel() { Key = TranslationKey.Monitoring_Appoinments_Date };
			Dates = new EnCore.Presentation.Frames.SelectorFrame<ServiceDateTimeDTO>() { Items = new ObservableCollection<EnCore.Presentation.SelectorOption<ServiceDateTimeDTO>>() };
			TimeText = new MultiLanguageLabel() { Key = TranslationKey.Monitoring_SelectAppoinmentDateTime_Time };
			Times = new EnCore.Presentation.Frames.SelectorFrame<ServiceTimeDTO>() { Items = new ObservableCollection<EnCore.Presentation.SelectorOption<ServiceTimeDTO>>() };
            NextButton = new MultiLanguageButton() {Key = appointment == null ? TranslationKey.Monitoring_BottomsButtons_SelectCustomer : TranslationKey.Monitoring_BottomsButtons_Update};
            // Starts visible; the controller clears it after the date load, whether the load
            // succeeds or fails.
            LoadingIndicator = new EnCore.Presentation.Frames.IndicatorFrame() { Exists = true };
        
            Group = new MultiLanguageLabel { Key = TranslationKey.Monitoring_SimpleMultiVisitorsCheckpoint_Group };
            // No DataSource is set here; the controller's CreateNumbers supplies it.
            Numbers = new  EnCore.Presentation.Frames.ListFrame<NumberItemVM>();
            // When participant counts aren't managed, the picker is hidden and the visitor count
            // sent stays at the controller's default of 1.
            if (!line.LineData.ManageParticipantsNumber)
            {
                Group.Hide();
                Numbers.Hide();
            }
		}
	}
}
