/*
 * Wires the keypad on the visitor-code page to four one-character text frames held by
 * EnterVisitorCodePageVM. A digit fills the first empty frame from left to right, and remove
 * clears the last filled one, so filled frames stay on the left while only these handlers edit
 * them. It shares the WasWrongCode flag with the page's BindingController, which sets the flag
 * after a failed lookup. The text changes made here drive that controller's subscriptions, which
 * refresh the tips and start a lookup when the fourth frame fills.
 */
using EnCore.Presentation;
using EnCore.Presentation.Controllers;

namespace Beacons.Core.ViewModels.EnterVisitorCodePage.Controllers
{
    public class NumericFrameController : FrameController<EnterVisitorCodePageVM>
    {
        protected override void Bind()
        {
            Frame.NumericFrameWithTips.NumericFrame.OneButton.Execute = () => AddSymbol(Frame.NumericFrameWithTips.NumericFrame.OneButton.Text);
            Frame.NumericFrameWithTips.NumericFrame.TwoButton.Execute = () => AddSymbol(Frame.NumericFrameWithTips.NumericFrame.TwoButton.Text);
            Frame.NumericFrameWithTips.NumericFrame.ThreeButton.Execute = () => AddSymbol(Frame.NumericFrameWithTips.NumericFrame.ThreeButton.Text);
            Frame.NumericFrameWithTips.NumericFrame.FourButton.Execute = () => AddSymbol(Frame.NumericFrameWithTips.NumericFrame.FourButton.Text);
            Frame.NumericFrameWithTips.NumericFrame.FiveButton.Execute = () => AddSymbol(Frame.NumericFrameWithTips.NumericFrame.FiveButton.Text);
            Frame.NumericFrameWithTips.NumericFrame.SixButton.Execute = () => AddSymbol(Frame.NumericFrameWithTips.NumericFrame.SixButton.Text);
            Frame.NumericFrameWithTips.NumericFrame.SevenButton.Execute = () => AddSymbol(Frame.NumericFrameWithTips.NumericFrame.SevenButton.Text);
            Frame.NumericFrameWithTips.NumericFrame.EightButton.Execute = () => AddSymbol(Frame.NumericFrameWithTips.NumericFrame.EightButton.Text);
            Frame.NumericFrameWithTips.NumericFrame.NineButton.Execute = () => AddSymbol(Frame.NumericFrameWithTips.NumericFrame.NineButton.Text);
            Frame.NumericFrameWithTips.NumericFrame.ZeroButton.Execute = () => AddSymbol(Frame.NumericFrameWithTips.NumericFrame.ZeroButton.Text);
            Frame.NumericFrameWithTips.NumericFrame.RemoveButton.Execute = RemoveLastSymbol;
        }
        
        public void AddSymbol(string symbol)
        {
            // After a failed code, the flag is reset and Frame.ClearCode() runs before the digit
            // is placed.
            if (Frame.WasWrongCode)
            {
                Frame.WasWrongCode = false;
                Frame.ClearCode();
            }
            var firstEmptyTextFrame = GetFistEmptyTextFrame();
            // When all four frames are filled, the digit is dropped.
            if (firstEmptyTextFrame != null)
                firstEmptyTextFrame.Text = symbol;

        }

        private EnCore.Presentation.Frames.TextFrame GetFistEmptyTextFrame()
        {
            // Returns null when all four frames are filled.
            if (Frame.FirstTextFrame.Text.IsNullOrEmpty()) return Frame.FirstTextFrame;
            if (Frame.SecondTextFrame.Text.IsNullOrEmpty()) return Frame.SecondTextFrame;
            if (Frame.ThirdTextFrame.Text.IsNullOrEmpty()) return Frame.ThirdTextFrame;
            return Frame.FourthTextFrame.Text.IsNullOrEmpty() ? Frame.FourthTextFrame : default;    
        }

        public void RemoveLastSymbol()
        {
            // Removing also cancels the wrong-code state, so the next digit extends what remains
            // instead of clearing it.
            Frame.WasWrongCode = false;
            Frame.WrongCode.Hide();
            var lastFilledTextFrame = GetLastFilledTextFrame();
            if (lastFilledTextFrame != null)
                lastFilledTextFrame.Text = string.Empty;
        }

        private EnCore.Presentation.Frames.TextFrame GetLastFilledTextFrame()
        {
            // Scans from fourth to first, the mirror of GetFistEmptyTextFrame. It returns null
            // when every frame is empty, which makes remove do nothing.
            if (!Frame.FourthTextFrame.Text.IsNullOrEmpty()) return Frame.FourthTextFrame;
            if (!Frame.ThirdTextFrame.Text.IsNullOrEmpty()) return Frame.ThirdTextFrame;
            if (!Frame.SecondTextFrame.Text.IsNullOrEmpty()) return Frame.SecondTextFrame;
            return !Frame.FirstTextFrame.Text.IsNullOrEmpty() ? Frame.FirstTextFrame : default;    
        }
    }
}
