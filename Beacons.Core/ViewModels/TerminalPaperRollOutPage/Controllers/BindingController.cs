/*
 * Binds the paper-roll alert page so its Later button closes the view.
 */
using EnCore.Presentation;
using EnCore.Presentation.Frames;

namespace Beacons.Core.ViewModels.TerminalPaperRollOutPage.Controllers
{
    public class BindingController :
        EnCore.Presentation.BindingController<ITerminalPaperRollOutPageView, TerminalPaperRollOutPageVM>
    {
        protected override void Bind()
        {
            Frame.LaterButton.Execute = View.Close;
        }
    }
}
