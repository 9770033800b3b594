/*
 * Lets the paper roll-out view model close its page.
 */
namespace Beacons.Core.ViewModels.TerminalPaperRollOutPage
{
    public interface ITerminalPaperRollOutPageView
    {
        void Close();
    }
}
