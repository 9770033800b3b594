/*
 * A numeric keypad frame made of ten digit buttons labelled 0 to 9, plus remove and done buttons
 * that have no text. Each digit button carries its digit as Text. No command handlers are attached
 * here. DisableButtons and EnableButtons switch the keypad between visible-but-disabled and usable
 * states.
 */
using EnCore;
using EnCore.Presentation.Frames;

namespace Beacons.Core.ViewModels._common
{
    public class NumericFrame : Frame
    {
        public ButtonFrame OneButton { get; private set; }
        public ButtonFrame TwoButton { get; private set; }
        public ButtonFrame ThreeButton { get; private set; }
        public ButtonFrame FourButton { get; private set; }
        public ButtonFrame FiveButton { get; private set; }
        public ButtonFrame SixButton { get; private set; }
        public ButtonFrame SevenButton { get; private set; }
        public ButtonFrame EightButton { get; private set; }
        public ButtonFrame NineButton { get; private set; }
        public ButtonFrame ZeroButton { get; private set; }
        public ButtonFrame RemoveButton { get; private set; }
        public ButtonFrame DoneButton { get; private set; }

        public NumericFrame() : base()
        {
            OneButton = new ButtonFrame() { Text = "1" };
            TwoButton = new ButtonFrame() { Text = "2" };
            ThreeButton = new ButtonFrame() { Text = "3" };
            FourButton = new ButtonFrame() { Text = "4" };
            FiveButton = new ButtonFrame() { Text = "5" };
            SixButton = new ButtonFrame() { Text = "6" };
            SevenButton = new ButtonFrame() { Text = "7" };
            EightButton = new ButtonFrame() { Text = "8" };
            NineButton = new ButtonFrame() { Text = "9" };
            ZeroButton = new ButtonFrame() { Text = "0" };
            // The remove and done buttons get no text here; they keep whatever a new ButtonFrame
            // has by default.
            RemoveButton = new ButtonFrame();
            DoneButton = new ButtonFrame();
        }

        public void DisableButtons()
        {
            // Keeps all twelve buttons visible but disabled, DoneButton included.
            OneButton.ShowButDisable();
            TwoButton.ShowButDisable();
            ThreeButton.ShowButDisable();
            FourButton.ShowButDisable();
            FiveButton.ShowButDisable();
            SixButton.ShowButDisable();
            SevenButton.ShowButDisable();
            EightButton.ShowButDisable();
            NineButton.ShowButDisable();
            ZeroButton.ShowButDisable();
            RemoveButton.ShowButDisable();
            DoneButton.ShowButDisable();
        }

        public void EnableButtons()
        {
            // Shows and enables the ten digits and RemoveButton. DoneButton's state is left
            // unchanged by this call.
            OneButton.ShowAndEnable();
            TwoButton.ShowAndEnable();
            ThreeButton.ShowAndEnable();
            FourButton.ShowAndEnable();
            FiveButton.ShowAndEnable();
            SixButton.ShowAndEnable();
            SevenButton.ShowAndEnable();
            EightButton.ShowAndEnable();
            NineButton.ShowAndEnable();
            ZeroButton.ShowAndEnable();
            RemoveButton.ShowAndEnable();
        }
    }
}
