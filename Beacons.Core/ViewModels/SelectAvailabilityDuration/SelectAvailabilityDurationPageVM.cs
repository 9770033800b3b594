/*
 * A page view model for choosing a duration. It stores the monitoring position, checkpoint id and
 * availability type for later use, and builds a message label and eight duration buttons. The
 * translation keys of the message and of some buttons depend on whether the availability type is
 * ImUnavailable. The "immediately" button is hidden in the ImUnavailable case.
 */
using Beacons.Core.Languages;
using Beacons.Core.Servicies;
using Beacons.Core.ViewModels._common;
using EnCore.Presentation;

using Models;

namespace Beacons.Core.ViewModels.SelectAvailabilityDuration
{
    public class SelectAvailabilityDurationPageVM : PageVM
    {
        public MultiLanguageLabel Message { get; private set; }

        public LoadingMultiLanguageButtonFrame ImmediatelyButton { get; private set; }

        public LoadingMultiLanguageButtonFrame OneMinuteButton { get; private set; }

        public LoadingMultiLanguageButtonFrame ThreeMinutesButton { get; private set; }

        public LoadingMultiLanguageButtonFrame FiveMinutesButton { get; private set; }

        public LoadingMultiLanguageButtonFrame TenMinutesButton { get; private set; }

        public LoadingMultiLanguageButtonFrame FifteenMinutesButton { get; private set; }

        public LoadingMultiLanguageButtonFrame TwentyMinutesButton { get; private set; }

        public LoadingMultiLanguageButtonFrame TwentyFiveMinutesButton { get; private set; }

        /// <summary>
        /// Internal, so only code in this assembly can read the choice this page was opened for.
        /// </summary>
        internal AvailabilityType AvailabilityType { get; private set; }

        internal MonitoringPositionDTO Position { get; private set; }

        internal long CheckpointId { get; private set; }

        public SelectAvailabilityDurationPageVM(MonitoringPositionDTO position, long checkpointId, AvailabilityType availabilityType)
        {
            CheckpointId = checkpointId;
            Position = position;
            AvailabilityType = availabilityType;
            // Only ImUnavailable selects the first key. Any other availability type gets the
            // second key.
            Message = new MultiLanguageLabel { Key = availabilityType == AvailabilityType.ImUnavailable ? TranslationKey.SelectAvailabilityDuration_YouAreUnavailbleForThe : TranslationKey.SelectAvailabilityDuration_YouHaveTimeUntilYourTurn };
            ImmediatelyButton = new LoadingMultiLanguageButtonFrame { Key = TranslationKey.SelectAvailabilityDuration_Immediately };
            // The one- and three-minute buttons switch keys the same way as Message. The five- to
            // twenty-five-minute buttons and the immediately button use one key whatever the type.
            OneMinuteButton = new LoadingMultiLanguageButtonFrame { Key = availabilityType == AvailabilityType.ImUnavailable ? TranslationKey.SelectAvailabilityDuration_InOneMinute : TranslationKey.SelectAvailabilityDuration_OneMinute };
            ThreeMinutesButton = new LoadingMultiLanguageButtonFrame { Key = availabilityType == AvailabilityType.ImUnavailable ? TranslationKey.SelectAvailabilityDuration_InThreeMinutes : TranslationKey.SelectAvailabilityDuration_ThreeMinutes };
            FiveMinutesButton = new LoadingMultiLanguageButtonFrame { Key = TranslationKey.SelectAvailabilityDuration_InFiveMinutes };
            TenMinutesButton = new LoadingMultiLanguageButtonFrame { Key = TranslationKey.SelectAvailabilityDuration_InTenMinutes };
            FifteenMinutesButton = new LoadingMultiLanguageButtonFrame { Key = TranslationKey.SelectAvailabilityDuration_InFifteenMinutes };
            TwentyMinutesButton = new LoadingMultiLanguageButtonFrame { Key = TranslationKey.SelectAvailabilityDuration_InTwentyMinutes };
            TwentyFiveMinutesButton = new LoadingMultiLanguageButtonFrame { Key = TranslationKey.SelectAvailabilityDuration_InTwentyFiveMinutes };
            // This reads the AvailabilityType property, so it must stay after that property is
            // assigned above. In the ImUnavailable case, seven choices remain visible.
            if (AvailabilityType == AvailabilityType.ImUnavailable)
                ImmediatelyButton.Hide();
        }
    }
}
