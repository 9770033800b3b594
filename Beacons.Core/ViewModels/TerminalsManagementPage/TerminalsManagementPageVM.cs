/*
 * Page model for the terminals list: a title, the item list, an empty-list message and two
 * indicators. The main loading indicator starts visible; the state-change indicator starts with
 * its defaults.
 */
using Beacons.Core.Languages;
using Beacons.Core.ViewModels._common;
using EnCore.Presentation;
using EnCore.Presentation.Frames;

namespace Beacons.Core.ViewModels.TerminalsManagementPage
{
    public class TerminalsManagementPageVM : EnCore.Presentation.PageVM
    {
        public MultiLanguageLabel Title { get; private set; }
        public ListFrame<TerminalItemVM> Items { get; private set; }
        public MultiLanguageLabel EmptyDataSourceMessage { get; private set; }
        public IndicatorFrame LoadingIndicator { get; private set; }
        /// <summary>
        /// A public field rather than a property, unlike the other members.
        /// </summary>
        public IndicatorFrame CheckpointStateChangingLoadingIndicator;
        public TerminalsManagementPageVM()
        {
            Title = new MultiLanguageLabel
            {
                Key = TranslationKey.Monitoring_TerminalsManagement_Title,
            };
            Items = new ListFrame<TerminalItemVM>();
            EmptyDataSourceMessage = new MultiLanguageLabel
            {
                Key = TranslationKey.Monitoring_TerminalsManagement_Empty,
            };
            // Visible from the start so the page shows loading until the list is filled.
            LoadingIndicator = new IndicatorFrame
            {
                Exists = true,
            };
            CheckpointStateChangingLoadingIndicator = new IndicatorFrame();
        }
    }
}
