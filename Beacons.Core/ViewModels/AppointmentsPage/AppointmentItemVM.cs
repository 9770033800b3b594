/*
 * Builds the list item for one appointment. Each field is a translated caption label paired with a
 * text frame filled from the appointment's data, and the item also has edit and remove buttons.
 * The constructor creates every frame once. Update then writes into those same frame objects
 * instead of replacing them, so anything bound to the frames sees the new values without
 * rebinding. Service, comments and staff comments are optional: when empty, their value frame is
 * hidden. For service the caption is hidden too, while the comment captions stay visible.
 */
using Beacons.Core.Servicies;
using Beacons.Core.ViewModels._common;
using EnCore.Presentation;
using EnCore.Presentation.Frames;
using Beacons.Core.Languages;

namespace Beacons.Core.ViewModels.AppointmentsPage
{
    public class AppointmentItemVM: ItemVM
    {
        public MultiLanguageLabel NameText {get; private set;}
        public TextFrame Name {get;private set;}

        public MultiLanguageLabel EmailText {get; private set;}
        public TextFrame Email {get; private set;}

        public MultiLanguageLabel PhoneText {get; private set;}
        public TextFrame Phone {get; private set;}

        public MultiLanguageLabel ServiceText {get; private set;}
        public TextFrame Service {get; private set;}

        public MultiLanguageLabel TimeRangeText {get; private set;}
        public TextFrame TimeRange {get; private set;}

        public MultiLanguageLabel CommentsText {get; private set;}
        public TextFrame Comments {get; private set;}
        public MultiLanguageLabel InternalCommentsText {get;private set;}
        public TextFrame InternalComments {get; private set;}

        public MultiLanguageButton EditButton {get; private set;}
        public MultiLanguageButton RemoveButton {get; private set;}

        /// <summary>
        /// Source of every displayed value. It is replaced by Update before the frames are
        /// refilled, so it always matches what is shown.
        /// </summary>
        internal IAppointment Appointment {get; set;}

        public AppointmentItemVM(IAppointment data)
        {
            this.Appointment = data;

            this.NameText = new MultiLanguageLabel() {Key = TranslationKey.Monitoring_Appoinments_Name};
            this.Name = new TextFrame() {Text = this.Appointment.AppointmentData.Name};

            this.EmailText = new MultiLanguageLabel() {Key = TranslationKey.Monitoring_Appoinments_Email};
            this.Email = new TextFrame() {Text = this.Appointment.AppointmentData.Email};

            this.PhoneText = new MultiLanguageLabel() {Key = TranslationKey.Monitoring_Appoinments_Phone};
            this.Phone = new TextFrame() {Text = this.Appointment.AppointmentData.PhoneNumber};

            this.ServiceText = new MultiLanguageLabel() {Key = TranslationKey.Monitoring_Appoinments_Service};
            this.Service = new TextFrame() {Text = this.Appointment.AppointmentData.Service};

            // The check uses the raw data rather than the frame text, and hides caption and value
            // together. The constructor only ever hides here; showing again is left to Update.
            if (this.Appointment.AppointmentData.Service.IsNullOrEmpty())
            {
                this.ServiceText.Hide();
                this.Service.Hide();
            }

            this.TimeRangeText = new MultiLanguageLabel() {Key = TranslationKey.Monitoring_Appoinments_TimeRange};
            this.TimeRange = new TextFrame() {Text = this.Appointment.AppointmentData.Time.Text};

            this.CommentsText = new MultiLanguageLabel() {Key = TranslationKey.Monitoring_Appoinments_Comment};
            this.Comments = new TextFrame() {Text = this.Appointment.AppointmentData.Comments};

            // Reads the frame text just assigned, which is the same value as the data's comments.
            if (this.Comments.Text.IsNullOrEmpty())
            {
                this.Comments.Hide();
            }

            this.InternalCommentsText = new MultiLanguageLabel() {Key = TranslationKey.Monitoring_SelectAppoinmentDateTime_InternalComments};
            this.InternalComments = new TextFrame() {Text = this.Appointment.AppointmentData.StaffComments};
            if (this.InternalComments.Text.IsNullOrEmpty())
            {
                this.InternalComments.Hide();
            }

            this.EditButton = new MultiLanguageButton() {Key = TranslationKey.Monitoring_Appoinments_EditAppointment};
            this.RemoveButton = new MultiLanguageButton() {Key = TranslationKey.Monitoring_Appoinments_RemoveAppointment};
        }

        /// <summary>
        /// Refills the existing frames from a new appointment. Every optional field is shown
        /// explicitly again when non-empty, because an earlier appointment may have hidden it.
        /// Example: the first appointment has no service, so both service frames are hidden;
        /// updating with a service of "Haircut" calls ShowAndEnable on both and they reappear.
        /// </summary>
        public void Update(IAppointment data)
        {
            this.Appointment = data;
            this.Name.Text = this.Appointment.AppointmentData.Name;
            this.Email.Text = this.Appointment.AppointmentData.Email;
            this.Phone.Text = this.Appointment.AppointmentData.PhoneNumber;

            this.Service.Text = this.Appointment.AppointmentData.Service;
            if (this.Appointment.AppointmentData.Service.IsNullOrEmpty())
            {
                this.ServiceText.Hide();
                this.Service.Hide();
            }
            else 
            {
                this.ServiceText.ShowAndEnable();
                this.Service.ShowAndEnable();
            }

            // The time range is shown as the appointment time's own preformatted text.
            this.TimeRange.Text = this.Appointment.AppointmentData.Time.Text;

            this.Comments.Text = this.Appointment.AppointmentData.Comments;
            if (this.Comments.Text.IsNullOrEmpty())
            {
                this.Comments.Hide();
            }
            else 
            {
                this.Comments.ShowAndEnable();
            }

            this.InternalComments.Text = this.Appointment.AppointmentData.StaffComments;
            if (this.InternalComments.Text.IsNullOrEmpty())
            {
                this.InternalComments.Hide();
            }
            else 
            {
                this.InternalComments.ShowAndEnable();
            }
        }
    }
}
