/*
 * Shows one line as a row on the shop monitoring page: its name, a person count rendered with the
 * zero, single or multiple translation key, and the total of unread messages over the
 * application's positions that belong to the line.
 */
using System.Linq;
using Beacons.Core.Languages;
using Beacons.Core.Servicies;
using Beacons.Core.ViewModels._common;
using EnCore.Presentation;
using EnCore.Presentation.Frames;

namespace Beacons.Core.ViewModels.ShopMonitoringPage
{
    public class LineItemVM : ItemVM
    {
        internal ILine Line { get; private set; }
        public TextFrame Name { get; } = new TextFrame();
        public MultiLanguageNumericLabel Description { get; } = new MultiLanguageNumericLabel
        {
            MultiKey = TranslationKey.Monitoring_ShopMonitoringPage_MultiPersons,
            ZeroKey = TranslationKey.Monitoring_ShopMonitoringPage_NobodyPerson,
            SingleKey = TranslationKey.Monitoring_ShopMonitoringPage_SinglePerson
        };

        public MessagesIndicatorFrame UnreadMessages { get; } = new MessagesIndicatorFrame();

        public LineItemVM(ILine line)
        {
            // Construction goes through Update so new and refreshed rows are filled by the same
            // code.
            Update(line);
        }

        public void Update(ILine line)
        {
            Line = line;
            Name.Text = Line.LineData.Name;
            Description.Value = Line.LineData.Persons;
            // Position line ids are converted to strings to compare with the line's id. Example:
            // two positions on this line with 2 and 3 unread messages give 5; none gives 0.
            UnreadMessages.Value = Application.Positions.Where(x => x.PositionData.LineId.ToString() == line.LineData.Id).Sum(x => x.PositionData.UnreadMessages);
        }

        /// <summary>
        /// Refreshes only the person count, without recounting unread messages.
        /// </summary>
        public void UpdatePositionsCount()
        {
            Description.Value = Line.LineData.Persons;
        }
    }
}
