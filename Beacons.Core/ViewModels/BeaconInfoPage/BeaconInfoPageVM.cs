/*
 * Page model listing readings for one beacon, identified by its story id, under a given title. The
 * empty text starts visible. The controller hides it and inserts items once the beacon is ranged.
 */
using Beacons.Core.Languages;
using Beacons.Core.ViewModels._common;
using EnCore.Presentation;
using EnCore.Presentation.Frames;

namespace Beacons.Core.ViewModels.BeaconInfoPage
{
    public class BeaconInfoPageVM : PageVM
    {
        #region Properties
        public ListFrame<BeaconInfoItemVM> Items { get; private set; }

        public TextFrame Title { get; private set; }

        public MultiLanguageLabel EmptyText { get; private set; }

        /// <summary>
        /// Compared with each ranged beacon's id to find the beacon this page shows.
        /// </summary>
        public string BeaconStoryId { get; private set; }
        #endregion

        #region Public methods
        public BeaconInfoPageVM (string beaconStoryId, string title)
        {
            this.Title = new TextFrame() { Text = title };
            this.BeaconStoryId = beaconStoryId;

            this.Items = new ListFrame<BeaconInfoItemVM>();
            this.EmptyText = new MultiLanguageLabel() { Key = TranslationKey.Monitoring_BeaconInfo_Empty };
            this.EmptyText.ShowAndEnable();
        }
        #endregion
    }
}
