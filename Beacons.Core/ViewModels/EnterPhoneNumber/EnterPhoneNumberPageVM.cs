/*
 * Page model for the phone step. It carries the visitor details collected earlier for the
 * controller to pass to JoinLine, and exposes the title, phone editor and keypad that the
 * controller binds.
 */
using Beacons.Core.Languages;
using Beacons.Core.Servicies;
using EnCore.Presentation;
using Beacons.Core.ViewModels._common;

namespace Beacons.Core.ViewModels.EnterPhoneNumber
{
    public class EnterPhoneNumberPageVM : PageVM
    {
        public MultiLanguageLabel Title { get; private set; }
        public MultiLanguageTextEditorFrame Phone { get; private set; }
        public NumericFrame NumericFrame { get; private set; }
        
        /// <summary>
        /// Set once in the constructor and read by the controller when it builds the join request.
        /// </summary>
        internal ILine Line { get; private set; }
        internal string Name { get; private set; }
        internal string Surname { get; private set; }
        internal string Language { get; private set; }
        internal int Visitors { get; private set; }
        internal long[] ServicesIds { get; private set; }
        internal string Comment { get; private set; }
        internal long? TimeSlotId { get; private set; }

        public EnterPhoneNumberPageVM(ILine line, string name, string surname, string language, int visitors, long[] servicesIds, long? timeSlotId = null, string comment = null)
        {
            Line = line;
            Name = name;
            Surname = surname;
            Language = language;
            Visitors = visitors;
            ServicesIds = servicesIds;
            Comment = comment;
            TimeSlotId = timeSlotId;

            Title = new MultiLanguageLabel { Key = TranslationKey.NightClubCheckpoint_AddVisitor_Telephone };
            // Text starts as "+". The controller's remove handler never deletes it, and its length
            // checks count it, so digits are appended after it.
            Phone = new MultiLanguageTextEditorFrame { Key = TranslationKey.Monitoring_Appoinments_Phone, Text = "+" } ;
            NumericFrame = new NumericFrame();
        }
    }
}
