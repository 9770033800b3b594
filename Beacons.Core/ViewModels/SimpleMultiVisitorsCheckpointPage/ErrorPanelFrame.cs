/*
 * Holds the parts of an error panel for the multi-visitor checkpoint page. These are a translated
 * title, a translated error-code label and a plain text frame for server error text, all created
 * once by the constructor.
 */
using EnCore.Presentation.Frames;
using Beacons.Core.Languages;
using Beacons.Core.ViewModels._common;

namespace Beacons.Core.ViewModels.SimpleMultiVisitorsCheckpointPage
{
    public class ErrorPanelFrame : Frame
    {
        public MultiLanguageLabel ErrorTitle { get; private set; }
        public MultiLanguageLabel ErrorText { get; private set; }
        public TextFrame ServerErrorText { get; private set; }

        public ErrorPanelFrame()
        {
            ErrorTitle = new MultiLanguageLabel
            {
                Key = TranslationKey.Monitoring_SimpleMultiVisitorsCheckpoint_Error
            };

            ErrorText = new MultiLanguageLabel
            {
                Key = TranslationKey.Monitoring_NewVisitor_ErrorCode
            };

            // Starts with no text; the constructor sets none.
            ServerErrorText = new TextFrame();
        }




    }
}
