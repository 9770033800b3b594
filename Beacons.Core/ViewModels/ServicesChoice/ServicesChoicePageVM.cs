/*
 * Holds the state of the service choice page and the visitor details carried to whichever page
 * comes next. The shorter constructor builds all frames. The longer one chains to it, then adds
 * name, surname, language and visitor count, leaving Date at DateTime.MinValue.
 */
using System;
using Beacons.Core.Languages;
using Beacons.Core.Servicies;
using Beacons.Core.ViewModels._common;
using EnCore.Presentation;
using EnCore.Presentation.Frames;

namespace Beacons.Core.ViewModels.ServicesChoice
{
    public class ServicesChoicePageVM : PageVM
    {
        public MultiLanguageNumericLabel Title { get; private set; }

        public ListFrame<ServiceItemVM> Services { get; private set; }

        public MultiLanguageButton Confirm { get; private set; }

        public MultiLanguageTextEditorFrame Search { get; private set; }

        internal ILine Line { get; private set; }

        internal LineJoinMode JoinMode { get; private set; }

        internal string Name { get; private set; }

        internal string Surname { get; private set; }

        internal string Language { get; private set; }

        internal int Visitors { get; private set; }

        internal DateTime Date { get; private set; }

        /// <summary>
        /// When only the other constructor is used, Name, Surname and Language stay null and
        /// Visitors stays 0.
        /// </summary>
        public ServicesChoicePageVM(ILine line, LineJoinMode joinMode, string name, string surname, string language, int visitors)
            : this(line, joinMode)
        {
            Name = name;
            Surname = surname;
            Language = language;
            Visitors = visitors;
        }

        public ServicesChoicePageVM(ILine line, LineJoinMode joinMode, DateTime? date = null)
        {
            Line = line;
            JoinMode = joinMode;
            // Without a date, DateTime.MinValue is stored, so Date is never null for the pages
            // that receive it.
            Date = date ?? DateTime.MinValue;
            // The value only chooses between the singular and plural keys. A multi-selection line
            // sets 2, so the plural title shows, and any other line sets 1.
            Title = new MultiLanguageNumericLabel { SingleKey = TranslationKey.Monitoring_Appoinments_Service, MultiKey = TranslationKey.Monitoring_Appoinments_Services, Value = Line.LineData.MutipleServicesSelection ? 2 : 1 };
            Services = new ListFrame<ServiceItemVM>();
            Confirm = new MultiLanguageButton { Key = TranslationKey.Monitoring_SelectAppoinmentDateTime_Next };
            Search = new MultiLanguageTextEditorFrame { Key = TranslationKey.NightClubCheckpoint_Search };
        }
    }
}
