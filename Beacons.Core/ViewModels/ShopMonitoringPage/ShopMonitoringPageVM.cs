/*
 * Holds the state of the shop monitoring page that its controllers bind to: the list of line rows,
 * a loading indicator, a retry button, the monitoring check box with its label, and the shop being
 * shown.
 */
using System;
using Beacons.Core.Languages;
using Beacons.Core.ViewModels._common;
using EnCore.Presentation;
using EnCore.Presentation.Frames;
using Models;

namespace Beacons.Core.ViewModels.ShopMonitoringPage
{
    public class ShopMonitoringPageVM : PageVM, ILoadingPageVM<LineItemVM>
    {
        public ListFrame<LineItemVM> Items { get; private set; }
        public IndicatorFrame LoadingIndicator { get; private set; }
        public MultiLanguageButton RetryButton { get; private set; }
        public CheckBoxFrame MonitoringCheckBox { get; private set; }
        public MultiLanguageLabel MonitoringText { get; private set; }
        /// <summary>
        /// The internal setter lets controllers in the same assembly supply the callback that asks
        /// to replace an existing subscription.
        /// </summary>
        public Action ShowImpossibleActivating { get; internal set; }
        public ShopDTO Shop { get; private set; }

        public ShopMonitoringPageVM(ShopDTO shop)
        {
            Shop = shop;
            Items = new ListFrame<LineItemVM>();
            // The page starts in the loading state; a controller hides the indicator when lines
            // arrive or after a timeout.
            LoadingIndicator = new IndicatorFrame { Exists = true };
            RetryButton = new MultiLanguageButton { Key = TranslationKey.Monitoring_DataLoading_LoadDataError };
            MonitoringCheckBox = new CheckBoxFrame();
            MonitoringText = new MultiLanguageLabel { Key = TranslationKey.Monitoring_CheckpointMonitoring_Scanning };
        }

    }
}
