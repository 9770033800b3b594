/*
 * Page model for the email step. It holds the visitor details gathered earlier, which the
 * controller forwards to ILine.JoinLine when continue is pressed. It also exposes the title, email
 * editor, validity indicator and continue button that the controller binds.
 */
using Beacons.Core.Languages;
using Beacons.Core.Servicies;
using EnCore.Presentation;
using Beacons.Core.ViewModels._common;
using EnCore.Presentation.Frames;

namespace Beacons.Core.ViewModels.EnterEmailPage
{
    public class EnterEmailPageVM : PageVM
    {
        public MultiLanguageLabel Title { get; private set; }
        public MultiLanguageTextEditorFrame Email { get; private set; }
        public MultiLanguageButton ContinueButton { get; private set; }
        public IndicatorFrame IsEmailValid { get; private set; }
        
        /// <summary>
        /// Set only by the constructor and read by BindingController when it builds the join
        /// request.
        /// </summary>
        internal ILine Line { get; private set; }
        internal string Name { get; private set; }
        internal string Surname { get; private set; }
        internal string Language { get; private set; }
        internal int Visitors { get; private set; }
        internal long[] ServicesIds { get; private set; }
        internal string Comment { get; private set; }
        internal long? TimeSlotId { get; private set; }

        /// <summary>
        /// timeSlotId and comment default to null when the caller has none; the comment is trimmed
        /// only at send time.
        /// </summary>
        public EnterEmailPageVM(ILine line, string name, string surname, string language, int visitors, long[] servicesIds, long? timeSlotId = null, string comment = null)
        {
            Line = line;
            Name = name;
            Surname = surname;
            Language = language;
            Visitors = visitors;
            ServicesIds = servicesIds;
            Comment = comment;
            TimeSlotId = timeSlotId;

            Title = new MultiLanguageLabel { Key = TranslationKey.JoinModeChoice_Email }; 
            Email = new MultiLanguageTextEditorFrame { Key = TranslationKey.Monitoring_Appoinments_Email };
            // No state is set here; ValidateFields sets Exists as soon as the controller binds.
            IsEmailValid = new IndicatorFrame();
            ContinueButton = new MultiLanguageButton { Key = TranslationKey.Monitoring_MultiVisitorsCheckpoint_AddVisitor };
        }
    }
}
