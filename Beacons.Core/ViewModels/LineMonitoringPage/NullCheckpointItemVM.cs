/*
 * A list item whose only frame is a label carrying the no-checkpoints translation key, set once
 * when the item is created.
 */
using Beacons.Core.ViewModels._common;
using Beacons.Core.Languages;
using EnCore.Presentation;
using EnCore.Presentation.Frames;

namespace Beacons.Core.ViewModels.LineMonitoringPage
{
    public class NullCheckpointItemVM : ItemVM
    {
        public MultiLanguageLabel NobodyText { get; private set; }

        public NullCheckpointItemVM()
        {
            NobodyText = new MultiLanguageLabel() { Key = TranslationKey.Monitoring_LineMonitoringPage_NoCheckpoints };
        }
    }
}
