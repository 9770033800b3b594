/*
 * A translated button that also owns an IndicatorFrame, exposed as LoadingIndicator and created
 * together with the button.
 */
using Beacons.Core.Languages;
using Beacons.Core.ViewModels._common;
using EnCore.Presentation.Frames;

namespace Beacons.Core.ViewModels._common
{
    public class LoadingMultiLanguageButtonFrame : MultiLanguageButton
    {
        public IndicatorFrame LoadingIndicator { get; private set; }

        public LoadingMultiLanguageButtonFrame() : base()
        {
            LoadingIndicator = new IndicatorFrame();
        }
    }
}
