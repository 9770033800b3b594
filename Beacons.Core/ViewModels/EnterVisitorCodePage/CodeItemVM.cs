/*
 * Wraps a monitoring position as a selectable item: its button shows the position's reservation
 * code, and pressing it passes that code to the onSelect callback.
 */
using Models;
using EnCore.Presentation;
using EnCore.Presentation.Frames;
using System;

namespace Beacons.Core.ViewModels.EnterVisitorCodePage
{
    public class CodeItemVM : ItemVM
    {
        public ButtonFrame SelectCodeButton { get; private set; }

        internal MonitoringPositionDTO Position { get; private set; }

        public CodeItemVM(MonitoringPositionDTO position, Action<string> onSelect)
        {
            Position = position;
            SelectCodeButton = new ButtonFrame
            {
                Text = position.ReservationCode,
                Execute = () => { onSelect.Invoke(position.ReservationCode); }
            };
        }

        /// <summary>
        /// Replaces only Position. The button text and the code sent to onSelect stay the ones
        /// captured from the constructor's position.
        /// </summary>
        public void Update(MonitoringPositionDTO position)
        {
            this.Position = position;
        }
    }
}
