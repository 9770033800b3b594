/*
 * One hour row: a caption with the hour, a selection flag, and a list with one minute item per
 * slot, sorted by start time. Every minute item gets the same selection callback.
 */
using Beacons.Core.Models;
using EnCore.Presentation;
using EnCore.Presentation.Frames;
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;

namespace Beacons.Core.ViewModels.AvailableTime
{
    public class HourIntervalItemVM : ItemVM
    {
        public TextFrame Time { get; private set; }

        public IndicatorFrame IsSelected { get; private set; }

        public ListFrame<MinutesIntervalItemVM> MinutesItems { get; private set; }

        public HourIntervalItemVM (TimeSlotDTO[] timeSlots, Action<TimeSlotDTO> onSelectTime)
        {
            // Uses the first slot's hour, so callers pass a non-empty array of slots sharing one
            // hour. "%H" is 24-hour time without a leading zero: 9:30 gives "9 h" and 14:00 gives
            // "14 h".
            this.Time = new TextFrame() { Text = timeSlots.FirstOrDefault().IntervalStartTime.ToString("%H", CultureInfo.InvariantCulture) + " h" };

            this.IsSelected = new IndicatorFrame();

            this.MinutesItems = new ListFrame<MinutesIntervalItemVM>();

            var data = timeSlots.OrderBy(x => x.IntervalStartTime);
            var minutesIntervals = new ObservableCollection<MinutesIntervalItemVM>();

            foreach (var d in data)
            {
                minutesIntervals.Add(new MinutesIntervalItemVM(d, onSelectTime));
            }

            this.MinutesItems.DataSource = minutesIntervals;
        }
    }
}
