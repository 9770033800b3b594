/*
 * Holds the display state for one visitor row in a multi-visitor checkpoint list. The constructor
 * builds empty or keyed frames for the name, person count, reserved time slot and last-added flag,
 * keeps the position and line it was given, and copies the position's identity once.
 */
using Beacons.Core.Languages;
using Beacons.Core.Models;
using Beacons.Core.Servicies;
using Beacons.Core.ViewModels._common;
using EnCore.Presentation;
using EnCore.Presentation.Frames;

namespace Beacons.Core.ViewModels.MultiVisitorsCheckpoint
{
    public class VisitorItemVM : ItemVM
    {
        public TextFrame Name { get; private set; }
        public MultiLanguageNumericLabel PerconsCount { get; private set; }
        public MultiLanguageLabel ReservedTimeSlot { get; private set; }
        public IndicatorFrame IsLastAdded { get; private set; }

        public PositionIdentity PositionIdentity { get; private set; }
        internal IPosition Position { get; private set; }
        internal LineDTO Line { get; private set; }

        public VisitorItemVM(IPosition position, LineDTO line)
            : base()
        {
            Position = position;
            Line = line;
            Name = new TextFrame();
            // The count label gets separate translation keys for one person and for several
            // persons.
            PerconsCount = new MultiLanguageNumericLabel() {
                SingleKey = TranslationKey.Monitoring_ShopMonitoringPage_SinglePerson,
                MultiKey = TranslationKey.Monitoring_ShopMonitoringPage_MultiPersons
            };
            ReservedTimeSlot = new MultiLanguageLabel() {
                Key = TranslationKey.Monitoring_MultiVisitorsCheckpoint_ReservedTimeSlot
            };
            IsLastAdded = new IndicatorFrame();
            // This is read only here, so a later change to the position's data does not update it.
            // A null position or PositionData throws at this line.
            PositionIdentity = position.PositionData.PositionIdentity;
        }
    }
}
