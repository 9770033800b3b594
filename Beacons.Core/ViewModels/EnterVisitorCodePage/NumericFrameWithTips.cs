/*
 * Pairs a numeric entry frame with a list of code items shown as tips. The constructor creates
 * both empty.
 */
using Beacons.Core.ViewModels._common;
using EnCore.Presentation;
using EnCore.Presentation.Frames;

namespace Beacons.Core.ViewModels.EnterVisitorCodePage
{
    public class NumericFrameWithTips : Frame
    {
        public ListFrame<CodeItemVM> TipsItems { get; private set; }
        public NumericFrame NumericFrame { get; private set; }

        public NumericFrameWithTips()
        {
            TipsItems = new ListFrame<CodeItemVM>();
            NumericFrame = new NumericFrame();
        }
    }
}
