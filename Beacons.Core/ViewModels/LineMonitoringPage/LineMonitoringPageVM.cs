/*
 * Holds the frames of the monitoring page for a single line: a title, a list of ItemVM entries, a
 * loading indicator with a retry button, a monitoring checkbox with its label, and buttons to
 * search for or add a visitor. This class only creates these frames; it neither fills the list nor
 * handles the buttons.
 */
using System;
using EnCore.Presentation;
using EnCore.Presentation.Frames;
using Beacons.Core.ViewModels._common;
using EnCore.SystemExtentions;
using EnCore;
using Beacons.Core.Servicies;
using Beacons.Core.Models;
using Beacons.Core.Languages;
using Beacons.Core.ViewModels.CheckpointMonitoringPage;

namespace Beacons.Core.ViewModels.LineMonitoringPage
{
    public class LineMonitoringPageVM : PageVM, ILoadingPageVM<ItemVM>
    {
        public TextFrame Title { get; private set; }
        public ListFrame<ItemVM> Items { get; private set; }
        public IndicatorFrame LoadingIndicator { get; private set; }

        public MultiLanguageButton RetryButton { get; private set; }
        public CheckBoxFrame MonitoringCheckBox { get; private set; }
        public MultiLanguageLabel MonitoringText { get; private set; }
        public Action ShowImpossibleActivating { get; internal set; }

        internal LineDTO LineData { get; set; }

        public MultiLanguageButton SearchVisitor { get; private set; }
        public MultiLanguageButton CreateVisitor { get; private set; }

        /// <summary>
        /// The loading indicator starts with Exists set, so the page opens in its loading state.
        /// The item list starts empty. The title copies the line's name once and is not tied to
        /// later changes of LineData.
        /// </summary>
        public LineMonitoringPageVM(LineDTO lineData)
        {
            LineData = lineData;
            Title = new TextFrame() { Text = lineData.Name };
            Items = new ListFrame<ItemVM>();
            LoadingIndicator = new IndicatorFrame() { Exists = true };
            RetryButton = new MultiLanguageButton() { Key = TranslationKey.Monitoring_DataLoading_LoadDataError };
            MonitoringCheckBox = new CheckBoxFrame();
            MonitoringText = new MultiLanguageLabel() { Key = TranslationKey.Monitoring_CheckpointMonitoring_Scanning };
            SearchVisitor = new MultiLanguageButton() { Key = TranslationKey.NightClubCheckpoint_Search };
            CreateVisitor = new MultiLanguageButton() { Key = TranslationKey.Monitoring_MultiVisitorsCheckpoint_AddVisitor };
        }
    }
}
