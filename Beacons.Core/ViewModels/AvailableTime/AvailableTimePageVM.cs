/*
 * Page model for choosing an appointment time slot. It holds the downloaded slot array as its
 * data, a list of hour rows that the binding controller builds from that data, and an empty-list
 * message. It also carries the join context: line, join mode, name, surname, language, visitor
 * count and service ids. These are stored unchanged, used to load the slots, and passed on to the
 * next page or to the join call.
 */
using Beacons.Core.Models;
using Beacons.Core.ViewModels._common;
using EnCore.Legacy;
using EnCore.Presentation;
using EnCore.Presentation.Frames;
using Beacons.Core.Languages;
using Beacons.Core.Servicies;

namespace Beacons.Core.ViewModels.AvailableTime
{
    public class AvailableTimePageVM : DataPageVM<TimeSlotDTO[]>
    {
        public MultiLanguageLabel Title { get; private set; }
        public MultiLanguageLabel EmptyMessage { get; private set; }

        public ListFrame<HourIntervalItemVM> HoursIntervalsItems { get; private set; }
        /// <summary>
        /// Set while a join request is in flight, and cleared when it finishes, whether it
        /// succeeded or failed.
        /// </summary>
        public IndicatorFrame ButtonsDisabledIndicator { get; private set; }

        /// <summary>
        /// Join context stored exactly as given, with no validation.
        /// </summary>
        internal ILine Line { get; private set; }
        internal LineJoinMode JoinMode { get; private set; }
        internal string Name { get; private set; }
        internal string Surname { get; private set; }
        internal string Language { get; private set; }
        internal int Visitors { get; private set; }
        internal long[] ServicesIds { get; private set; }


        public AvailableTimePageVM(ILine line, LineJoinMode joinMode, string name, string surname, string language, int visitors, long[] servicesIds)
        {
            this.Line = line;
            this.JoinMode = joinMode;
            this.Name = name;
            this.Surname = surname;
            this.Language = language;
            this.Visitors = visitors;
            this.ServicesIds = servicesIds;

            this.Title = new MultiLanguageLabel() { Key = TranslationKey.AvailableTime_Message };
            this.EmptyMessage = new MultiLanguageLabel() { Key = TranslationKey.AvailableTime_EmptyMessage };

            // Starts empty; the binding controller assigns a new data source each time the slot
            // data changes.
            this.HoursIntervalsItems = new ListFrame<HourIntervalItemVM>();
            this.ButtonsDisabledIndicator = new IndicatorFrame();
        }
    }
}
