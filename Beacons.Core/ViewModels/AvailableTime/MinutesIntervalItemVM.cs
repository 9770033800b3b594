/*
 * One bookable slot shown as a button labelled start to stop in invariant H:mm. Example: 9:05 to
 * 9:20 gives "9:05 - 9:20". Tapping it marks this item selected and then passes its slot to the
 * callback supplied by the hour row's creator.
 */
using Beacons.Core.Models;
using EnCore.Presentation;
using EnCore.Presentation.Frames;
using System;

namespace Beacons.Core.ViewModels.AvailableTime
{
    public class MinutesIntervalItemVM : ItemVM
    {
        private Action<TimeSlotDTO> _onSelectTime;

        public ButtonFrame SelectTime { get; private set; }

        public IndicatorFrame IsSelected { get; private set; }

        internal TimeSlotDTO TimeSlot { get; private set; }

        public MinutesIntervalItemVM (TimeSlotDTO timeSlot, Action<TimeSlotDTO> onSelectTime)
        {
            TimeSlot = timeSlot;
            _onSelectTime = onSelectTime;
            IsSelected = new IndicatorFrame() { Exists = false };

            this.SelectTime = new ButtonFrame() { Text = $"{TimeSlot.IntervalStartTime.ToString("H:mm", System.Globalization.CultureInfo.InvariantCulture)} - {TimeSlot.IntervalStopTime.ToString("H:mm", System.Globalization.CultureInfo.InvariantCulture)}" };
            this.SelectTime.Execute = OnSelectTime;
        }
        private void OnSelectTime()
        {
            // Only ever set here; nothing in this class clears it.
            IsSelected.Exists = true;
            _onSelectTime(TimeSlot);
        }
    }
}
