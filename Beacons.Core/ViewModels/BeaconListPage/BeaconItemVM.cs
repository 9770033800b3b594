/*
 * Builds the display model for one beacon row from a BeaconDTO. The constructor turns the DTO into
 * ready-made label frames and stores the DTO for later use. Dates are shown in the current
 * culture's short date format, or as translated fallback text when they are missing. Battery text
 * appends the percentage only when it is known. BeaconId is the key the list controller uses to
 * match this row against ranged beacons, and IsActive starts off so the row is shown inactive
 * until that match is made.
 */
using System;
using Beacons.Core.Languages;
using Beacons.Core.Servicies;
using Beacons.Core.ViewModels._common;
using EnCore.Presentation;
using EnCore.Presentation.Frames;
using Models;

namespace Beacons.Core.ViewModels.BeaconListPage
{
    public class BeaconItemVM : ItemVM
    {
        public TextFrame BeaconTitle { get; private set; }
        public MultiLanguageLabel LastSignal { get; private set; }
        public MultiLanguageLabel Battery { get; private set; }
        public MultiLanguageLabel Id { get; private set; }
        public IndicatorFrame IsActive { get; private set; }
        public string BeaconId { get; private set; }

        public BeaconDTO beaconDTO { get; private set; }

        public BeaconItemVM(BeaconDTO beacon)
        {
            beaconDTO = beacon;
            BeaconTitle = new TextFrame { Text = beacon.Name };
            // GetDateOrUnknown is evaluated once here, so the label keeps the language that was
            // current when the row was built.
            LastSignal = new MultiLanguageLabel { Key = TranslationKey.Monitoring_BeaconList_LastSignal, Parameter = GetDateOrUnknown(beacon.LastSignalDate) };
            // Traced: with battery 80 the parameter is the date text, a space, then ", 80%"; with
            // no battery value it is the date text followed by a single space.
            Battery = new MultiLanguageLabel { Key = TranslationKey.Monitoring_BeaconList_Battery, Parameter = GetDateOrUnknown(beacon.LastChargeDate) + " " + GetBeaconBattery(beacon) };
            // Major and Minor go in as two separate format parameters for the Id translation.
            Id = new MultiLanguageLabel { Key = TranslationKey.Monitoring_BeaconList_Id, Parameters = new object[] { beacon.Major, beacon.Minor } };
            IsActive = new IndicatorFrame { Exists = false };
            // Plain string concatenation of the two numbers, e.g. Major 5 and Minor 12 give "512";
            // it must equal what a ranged beacon's GetId() returns for the row to light up.
            BeaconId = beacon.Major.ToString() + beacon.Minor.ToString();
        }

        private string GetBeaconBattery(BeaconDTO beacon)
        {
            if (beacon.Battery.HasValue)
                return $", {beacon.Battery.Value}%";
            else return "";
        }

        private string GetDateOrUnknown(DateTime? date)
        {
            // Only the date part is kept, and "d" formats it with the current culture's short date
            // pattern.
            if (date.HasValue)
                return date.Value.Date.ToString("d");
            else
                return Language.Translate(TranslationKey.Monitoring_CheckpointMonitoring_DistanceUnknown);
        }

        /// <summary>
        /// Resolved on every access, so each call reads whatever language is current at that
        /// moment.
        /// </summary>
        private ILanguagePack Language => Service<ILanguageService>.GetInstance().CurrentLanguage;
    }
}
