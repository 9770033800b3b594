/*
 * Page model for choosing a join mode. It keeps the line and the visitor's name, surname, language
 * and count so they can be passed to the next pages. It picks a night-club or generic title and
 * starts with an empty mode list that BindingController fills.
 */
using Beacons.Core.Servicies;
using Beacons.Core.ViewModels._common;
using EnCore.Presentation;
using EnCore.Presentation.Frames;
using System;

namespace Beacons.Core.ViewModels.JoinModeChoice
{
    public class JoinModeChoicePageVM : PageVM
    {
        public MultiLanguageLabel Title { get; private set; }
        public ListFrame<JoinModeItemVM> JoinModes { get; private set; }

        internal ILine Line { get; private set; }
        internal string Name { get; private set; }
        internal string Surname { get; private set; }
        internal string Language { get; private set; }
        internal int Visitors { get; private set; }

        public JoinModeChoicePageVM(ILine line, string name, string surname, string language, int visitors)
        {
            Line = line;
            Name = name;
            Surname = surname;
            Language = language;
            Visitors = visitors;

            Title = new MultiLanguageLabel
            {
                Key = Line.LineData.MonitoringMode.ToLineMonitoringMode() == LineMonitoringMode.NightClub ? Languages.TranslationKey.JoinModeChoice_NightClubTitle : Languages.TranslationKey.JoinModeChoice_Title
            };

            // Empty here; the list gets its items and its click handler when BindingController
            // binds.
            JoinModes = new ListFrame<JoinModeItemVM>();
        }
    }
}
