/*
 * Checks the numeric keypads of two page view models, bound without a server: the change-amount
 * page and the visitor-code page. Each test presses keys through their commands, then reads the
 * text frames, the hint and the Done button that the page keeps in step with the entered value.
 */
using Beacons.Core.ViewModels.ChangeAmountPage;
using Beacons.Core.ViewModels.EnterVisitorCodePage;
using Beacons.Core.ViewModels.TerminalPage;
using EnCore.Presentation;
using Models;
using Xunit;

namespace Beacons.Tests
{
    public class KeypadTests
    {
        /// <summary>
        /// A minimal view; the page only needs something to close and to show errors on.
        /// </summary>
        class ChangeAmountView : IChangeAmountPageView
        {
            public void Close() { }

            public void ShowError(string message) { }
        }

        [Fact]
        public void ChangeAmountKeypadTakesAtMostFiveDigitsAndEnablesDoneOnlyWithAValue()
        {
            TestApp.Start();
            var page = new ChangeAmountPageVM(ElementType.Coin, new TerminalDTO { MaxCoins = 500 });
            FrameBinder.Bind(new ChangeAmountView(), page);
            var keys = page.NumericFrame;

            Assert.Equal(FrameState.Disabled, keys.DoneButton.State);
            // Six digits are pressed but only the first five are kept.
            foreach (var key in new[] { keys.OneButton, keys.TwoButton, keys.ThreeButton, keys.FourButton, keys.FiveButton, keys.SixButton })
                key.Execute();
            Assert.Equal("12345", page.AmountTextFrame.Text);
            // The hint is hidden while the amount has a value.
            Assert.False(page.ValueHint.IsVisible());
            Assert.Equal(FrameState.Visible, keys.DoneButton.State);

            keys.RemoveButton.Execute();
            Assert.Equal("1234", page.AmountTextFrame.Text);
            // Four more removals empty the amount; the hint comes back and Done is disabled again.
            for (var i = 0; i < 4; i++)
                keys.RemoveButton.Execute();
            Assert.Equal(string.Empty, page.AmountTextFrame.Text);
            Assert.True(page.ValueHint.IsVisible());
            Assert.Equal(FrameState.Disabled, keys.DoneButton.State);

            FrameBinder.Unbind(page);
        }

        [Fact]
        public void EnterVisitorCodeKeypadFillsFourCellsAndRemovesTheLast()
        {
            TestApp.Start();
            // An empty line and checkpoint and nulls are enough to drive the keypad; the page is
            // bound with a bare object as its view.
            var page = new EnterVisitorCodePageVM(new Beacons.Core.Models.LineDTO(), new Beacons.Core.Models.CheckpointDTO(), null, null, null);
            FrameBinder.Bind(new object(), page);
            var keys = page.NumericFrameWithTips.NumericFrame;

            // Five keys for four cells: the fifth digit, 5, is dropped, leaving 7093.
            foreach (var key in new[] { keys.SevenButton, keys.ZeroButton, keys.NineButton, keys.ThreeButton, keys.FiveButton })
                key.Execute();
            Assert.Equal("7093", page.FirstTextFrame.Text + page.SecondTextFrame.Text + page.ThirdTextFrame.Text + page.FourthTextFrame.Text);

            // Two removals clear the fourth and third cells, and 1 then fills the third, giving
            // 701.
            keys.RemoveButton.Execute();
            keys.RemoveButton.Execute();
            keys.OneButton.Execute();
            Assert.Equal("701", page.FirstTextFrame.Text + page.SecondTextFrame.Text + page.ThirdTextFrame.Text + page.FourthTextFrame.Text);
            // Three filled cells do not bring up the wrong-code message.
            Assert.False(page.WrongCode.IsVisible());
        }
    }
}
