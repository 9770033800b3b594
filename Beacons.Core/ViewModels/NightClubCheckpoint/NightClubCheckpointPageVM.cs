/*
 * Holds the view models for the night-club checkpoint page and for each visitor row in its list.
 * The page model holds the title, head count, line waiting time, search and add-visitor buttons
 * and the list frame, all built in its constructor from the given line and checkpoint. Each row
 * model keeps its line, checkpoint and a checkpoint-selection callback. Its Update method copies a
 * position's data into the row's frames, and both its constructor and the page controller call it,
 * so a row is refreshed in place when its position changes. Waiting times given in seconds become
 * translated minute or hour-and-minute text.
 */
using System;
using Beacons.Core.Languages;
using Beacons.Core.Models;
using Beacons.Core.Servicies;
using Beacons.Core.ViewModels._common;
using Beacons.Core.ViewModels.CheckpointMonitoringPage;
using EnCore.Presentation;
using EnCore.Presentation.Frames;

namespace Beacons.Core.ViewModels.NightClubCheckpoint
{
    public class NightClubCheckpointPageVM : PageVM
    {
		public IndicatorFrame LoadingIndicator { get; } = new IndicatorFrame();

		public MultiLanguageLabel Title { get; private set; }

		public TextFrame PersonsInLine { get; private set; }

		public ValueFrame<int> WaitingTime { get; private set; }

		public MultiLanguageButton SearchVisitor { get; private set; }

		public MultiLanguageButton CreateVisitor { get; private set; }

		public ListFrame<PositionItemVM> PositionsItems { get; private set; }

        public Action<string> OnBarcodeScanned { get; internal set; }

        /// <summary>
        /// Line and checkpoint are fixed at construction; the page controller reads them to filter
        /// positions and to build rows.
        /// </summary>
        internal LineDTO Line { get; private set; }

        internal CheckpointDTO Checkpoint { get; private set; }

        public NightClubCheckpointPageVM(LineDTO line, CheckpointDTO checkpoint)
        {
            Line = line;
            Checkpoint = checkpoint;

			// The checkpoint name is the title's only translation parameter.
			Title = new MultiLanguageLabel()
			{
				Key = TranslationKey.NightClubCheckpoint_MonitoringOf,
				Parameters = new object[]{ Checkpoint.Name }
			};
			PersonsInLine = new TextFrame();
			// Starts from the given line's waiting time; the controller overwrites Value whenever
			// the live line changes.
			WaitingTime = new ValueFrame<int>()
			{
				Value = line.WaitingTime,
				ValueToString = WaitingTimeDisplayText,
			};
			SearchVisitor = new MultiLanguageButton()
			{
				Key = TranslationKey.NightClubCheckpoint_Search
			};
			CreateVisitor = new MultiLanguageButton()
			{
				Key = TranslationKey.Monitoring_MultiVisitorsCheckpoint_AddVisitor
			};
			PositionsItems = new ListFrame<PositionItemVM>();
		}

		/// <summary>
		/// Formats seconds for the page-level waiting time. Negative input counts as zero. Adding
		/// 0.49 before rounding makes any part of a minute above about a hundredth count as a whole
		/// one: 60 s gives 1.49, shown as 1 min, while 61 s gives about 1.507, shown as 2 min. The
		/// hour-and-minute text is used only above 60 minutes, so 3600 s shows 60 min and 3601 s
		/// shows 1 h 1 min.
		/// </summary>
		internal string WaitingTimeDisplayText(int seconds)
		{
			if(seconds <= 0)
			{
				seconds = 0;
			}
			int minutes = (int)Math.Round(TimeSpan.FromSeconds(seconds).TotalMinutes + 0.49);
			if (minutes < 0)
			{
				minutes = 0;
			}
			if (minutes > 60)
			{
				var timespan = TimeSpan.FromMinutes(minutes);
				return Language.Translate(TranslationKey.NightClubCheckpoint_HoursMinutes, timespan.Hours, timespan.Minutes);
			}
			return Language.Translate(TranslationKey.NightClubCheckpoint_Min, minutes);
		}

		private ILanguagePack Language => Service<ILanguageService>.GetInstance().CurrentLanguage;
        
    }

    /// <summary>
    /// One visitor row. Its frames are created once in the constructor and then refreshed by
    /// Update, which the constructor calls last, so every frame must exist before that call.
    /// </summary>
    public class PositionItemVM : ItemVM
    {
		public TextFrame Name { get; private set; }

		public MultiLanguageLabel StateWithTime { get; private set; }

		public MultiLanguageLabel Telephone { get; private set; }

		public ValueFrame<Languages.LanguageKey> Language { get; } = new ValueFrame<LanguageKey>();

		public ValueFrame<int> WaitingTime { get; private set; }

		public TextFrame PersonsCount { get; private set; }

		public MultiLanguageLabel Distance { get; private set; }

		public MultiLanguageLabel OfflineSince { get; private set; }

		public MultiLanguageButton SuggestedActionButton { get; private set; }

        public MessagesIndicatorFrame UnreadMessages { get; private set; }

		public IPosition Position { get; private set; }

        public CheckpointDTO Checkpoint { get; private set; }

        internal LineDTO Line { get; private set; }

        /// <summary>
        /// The page controller passes a method that opens the select-checkpoint page with the
        /// callback it is given.
        /// </summary>
        internal Action<Action<long>> OpenSelectCheckpoint { get; private set; }

		public PositionItemVM (IPosition position, LineDTO line, CheckpointDTO checkpoint, Action<Action<long>> openSelectCheckpoint)
        {
            Checkpoint = checkpoint;
            Line = line;
            OpenSelectCheckpoint = openSelectCheckpoint;
			Name = new TextFrame();
			StateWithTime = new MultiLanguageLabel();
			Telephone = new MultiLanguageLabel()
			{
				Key = TranslationKey.NightClubCheckpoint_Tel
			};
			PersonsCount = new TextFrame();
			Distance = new MultiLanguageLabel()
			{
				Key = TranslationKey.Monitoring_CheckpointMonitoring_Distance
			};
			OfflineSince = new MultiLanguageLabel()
			{
				Key = TranslationKey.Monitoring_CheckpointMonitoring_OfflineSince
			};
			WaitingTime = new ValueFrame<int>()
			{
				ValueToString = SecondsToStings,
			};
			SuggestedActionButton = new MultiLanguageButton();
            UnreadMessages = new MessagesIndicatorFrame();
            // The unread-message indicator is hidden for lines without chat support; Update still
            // sets its value.
            if (!Line.SupportsChat)
                UnreadMessages.Hide();
            Update(position, line.TimeZoneOffset);
        }

        /// <summary>
        /// Uses the same rounding as the page's formatter, but the hour form starts at 60 minutes
        /// rather than above it. 3600 s gives 60 minutes and shows as 1 h 0 min, while 3540 s gives
        /// 59.49, which rounds to 59 min.
        /// </summary>
        private string SecondsToStings(int seconds)
        {
			if (seconds <= 0)
			{
				seconds = 0;
			}
			int minutes = (int)Math.Round(TimeSpan.FromSeconds(seconds).TotalMinutes + 0.49);
            if (minutes < 60)
            {
                return CurrentLanguage.Translate(TranslationKey.NightClubCheckpoint_WaitingTime_Min, minutes);
            }
            else {
                var timespan = TimeSpan.FromMinutes(minutes);
                return CurrentLanguage.Translate(TranslationKey.NightClubCheckpoint_WaitingTime_HourMin, timespan.Hours, timespan.Minutes);
            }
		}

        /// <summary>
        /// Picks a translation key and one time parameter, formatted as HH:mm:ss, from the position
        /// state. A missing call, arrival or service-start time becomes empty text. Finished states
        /// show the current UTC time shifted by the line's time-zone offset rather than a stored
        /// time. A state not listed keeps the key and parameters from the previous update.
        /// </summary>
        private void SetStateWithTime()
        {
            switch (Position.PositionData.PositionState)
            {
                case PositionState.InLine:
                case PositionState.InLineExtraTime:
                    StateWithTime.Key = TranslationKey.NightClubCheckpoint_JoinWith;
                    StateWithTime.Parameters = new object[] { Position.PositionData.JoinTime.ToString("HH:mm:ss") };
                    break;
                case PositionState.CalledToCheckPoint:
                case PositionState.CalledToCheckPointAfterExtraTime:
                case PositionState.MovingToCheckPoint:
                    StateWithTime.Key = TranslationKey.NightClubCheckpoint_CalledWith;
                    StateWithTime.Parameters = new object[] { Position.PositionData.CallTime?.ToString("HH:mm:ss") ?? string.Empty };
                    break;
                case PositionState.NearCheckPoint:
                    StateWithTime.Key = TranslationKey.NightClubCheckpoint_ArrivedWith;
                    StateWithTime.Parameters = new object[] { Position.PositionData.CheckPointZoneEnterTime?.ToString("HH:mm:ss") ?? string.Empty };
                    break;
                case PositionState.ServiceStarted:
                    StateWithTime.Key = TranslationKey.NightClubCheckpoint_PutOnHoldWith;
                    StateWithTime.Parameters = new object[] { Position.PositionData.ServiceStartedTime?.ToString("HH:mm:ss") ?? string.Empty };
                    break;
                case PositionState.ManualFinished:
                case PositionState.AutoFinished:
                    StateWithTime.Key = TranslationKey.NightClubCheckpoint_EnteredWith;
                    StateWithTime.Parameters = new object[] { DateTime.UtcNow.AddHours(Line.TimeZoneOffset).ToString("HH:mm:ss") };
                    break;
                case PositionState.Leaved:
                case PositionState.Removed:
                    StateWithTime.Key = TranslationKey.Monitoring_PositionState_Removed;
                    StateWithTime.Parameters = new object[] { string.Empty };
                    break;
            }
        }

		/// <summary>
		/// Replaces the row's position and refreshes every frame from it; the offset is passed on
		/// to the customer-name lookup.
		/// </summary>
		public void Update(IPosition position, double lineTimeZoneOffset)
        {
			Position = position;

            Name.Text = Position.PositionData.GetCustomerNameByPositionIdentity(lineTimeZoneOffset);
            // The parameter is set before the emptiness check, so an empty number still replaces
            // the previous one.
            Telephone.Parameters = new object[] { Position.PositionData.PhoneNumber };
			if (Position.PositionData.PhoneNumber.IsNullOrEmpty())
			{
				Telephone.Hide();
			}

            LanguageKey resultLanguageKey;
            // Parses the position's language text case-insensitively; any text that does not parse
            // falls back to English.
            if (Enum.TryParse(Position.PositionData.Language, true, out resultLanguageKey))
                Language.Value = resultLanguageKey;
            else
                Language.Value = Languages.LanguageKey.En; 

            PersonsCount.Text = Position.PositionData.RegisteredPersonsQuantity.ToString();
            SetStateWithTime();
			if (Position.PositionData.DistanceToStore.HasValue)
			{
				Distance.Key = TranslationKey.Monitoring_CheckpointMonitoring_Distance;
				Distance.Parameters = new object[] { Position.PositionData.DistanceToStore.Value.ToString("# ##0") };
				Distance.ShowAndEnable();
			}
			else
			{
				Distance.Hide();
			}
			// This second check sets the distance label's final visibility: it is shown only for
			// lines positioned by GPS and for visitors who joined through the mobile app.
			if (Line.CalculatePositionByGPS && Position.PositionData.PositionIdentity == PositionIdentity.MobileApp)
			{
				Distance.ShowAndEnable();
			}
			else
			{
				Distance.Hide();
			}
			// The offline time is passed even when it is null; the label is shown only when it has
			// a value.
			OfflineSince.Parameters = new object[] { Position.PositionData.OfflineSince };
			if (Position.PositionData.OfflineSince.HasValue)
			{
				OfflineSince.ShowAndEnable();
			}
			else
			{
				OfflineSince.Hide();
			} 
			WaitingTime.Value = Position.PositionData.WaitingTime;
			// Waiting time is shown only while the visitor is still in line, including extra time.
			if (Position.PositionData.PositionState != Core.ViewModels.CheckpointMonitoringPage.PositionState.InLine && Position.PositionData.PositionState != CheckpointMonitoringPage.PositionState.InLineExtraTime)
			{
				WaitingTime.Hide();
			}
			else
			{
				WaitingTime.ShowAndEnable();
			}

            UnreadMessages.Value = Position.PositionData.UnreadMessages;
        }

        private ILanguagePack CurrentLanguage => Service<ILanguageService>.GetInstance().CurrentLanguage;
    }
}
