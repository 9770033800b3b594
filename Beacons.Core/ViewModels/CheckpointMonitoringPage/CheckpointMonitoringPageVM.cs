/*
 * View model for monitoring one checkpoint. It exposes frames for the checkpoint name, a list of
 * customer items, a monitoring checkbox, translated labels and buttons, a loading indicator and a
 * visitor panel that starts hidden. The barcode and "impossible activating" callbacks have
 * internal setters, so other code in this assembly supplies them, and each stays null until
 * assigned. When no line is passed in, the constructor finds it among the application's current
 * lines by the checkpoint's LineId.
 */
using Beacons.Core.Models;
using Beacons.Core.Servicies;
using Beacons.Core.ViewModels._common;
using Beacons.Core.ViewModels.SimpleMultiVisitorsCheckpointPage;
using System;
using System.Collections.Generic;
using System.Linq;
using EnCore.Presentation;
using EnCore.Presentation.Frames;
using Beacons.Core.Languages;

namespace Beacons.Core.ViewModels.CheckpointMonitoringPage
{
	public class CheckpointMonitoringPageVM : EnCore.Presentation.PageVM
	{
		public TextFrame CheckPointName { get; private set; }
		public ListFrame<CustomerItemVM> Items { get; private set; }
		public CheckBoxFrame MonitoringCheckBox { get; private set; }

		public MultiLanguageLabel NobodyCalled { get; private set; }
		public MultiLanguageLabel MonitoringText { get; private set; }
		public MultiLanguageButton SearchVisitor { get; private set; }
		public MultiLanguageButton CreateVisitor { get; private set; }

        /// <summary>
        /// Receives the scanned text; it has no handler until code in this assembly assigns one.
        /// </summary>
        public Action<string> OnBarcodeScanned { get; internal set; }
        public Action ShowImpossibleActivating { get; internal set; }
        public CheckpointDTO CheckpointData { get; private set; }
        public VisitorPanelFrame NewVisitor { get; private set; }
		public IndicatorFrame LoadingIndicator { get; private set; }

        internal Property<System.Collections.Generic.List<IPosition>> Positions { get; set; }

		internal LineDTO Line { get; private set; }

        public CheckpointMonitoringPageVM(LineDTO line, CheckpointDTO checkpointData)
		{
			CheckpointData = checkpointData;
			Line = line;
			// checkpointData is dereferenced here, so it must not be null; CheckpointData and Line
			// are assigned before it without a check.
			CheckPointName = new TextFrame { Text = checkpointData.Name };
			Items = new ListFrame<CustomerItemVM>();
			MonitoringCheckBox = new CheckBoxFrame { Text = string.Empty, Checked = false };
			NobodyCalled = new MultiLanguageLabel { Key = TranslationKey.Monitoring_CheckpointMonitoring_NobodyCalled };
			MonitoringText = new MultiLanguageLabel { Key = TranslationKey.Monitoring_CheckpointMonitoring_Scanning };
			Positions = new Property<System.Collections.Generic.List<IPosition>>();
			LoadingIndicator = new IndicatorFrame();
			SearchVisitor = new MultiLanguageButton { Key = TranslationKey.NightClubCheckpoint_Search };
			CreateVisitor = new MultiLanguageButton { Key = TranslationKey.Monitoring_MultiVisitorsCheckpoint_AddVisitor };
			// Fallback lookup: the first current line whose LineData.Id equals
			// checkpointData.LineId; if none matches, Line stays null.
			if (Line == null)
				Line = Application.CurrentLines.FirstOrDefault(x => x.LineData.Id == checkpointData.LineId)?.LineData;
			// Created only after Line is resolved, because the panel takes the final Line value
			// and may receive null from the lookup above.
			NewVisitor = new VisitorPanelFrame(Line);
			NewVisitor.Hide();
		}
	}
}
