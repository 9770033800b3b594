/*
 * A list item for a line with no customers: a label with the no-customers translation key plus an
 * indicator frame, left in its default state, for use as a load bar.
 */
using Beacons.Core.ViewModels._common;
using Beacons.Core.Languages;
using EnCore.Presentation;
using EnCore.Presentation.Frames;

namespace Beacons.Core.ViewModels.LineMonitoringPage
{
    public class NobodyCustomerItemVM : ItemVM
    {
        public MultiLanguageLabel NobodyText { get; private set; }
        public IndicatorFrame LoadBar { get; private set; }

        public NobodyCustomerItemVM()
        {
            NobodyText = new MultiLanguageLabel() { Key = TranslationKey.Monitoring_LineMonitoringPage_NoCustomers };
            LoadBar = new IndicatorFrame();
        }
    }
}
