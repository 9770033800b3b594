/*
 * One reading of a ranged beacon, rendered as text frames: the time and date of its last ranging,
 * power, distance and battery. The values are captured when the item is created and do not follow
 * later changes to the beacon.
 */
using EnCore.Presentation;
using EnCore.Presentation.Frames;
using System;
using System.Globalization;

namespace Beacons.Core.ViewModels.BeaconInfoPage
{
    public class BeaconInfoItemVM : ItemVM
    {
        #region Properties
        public TextFrame Time { get; private set; }

        public TextFrame Date { get; private set; }

        public TextFrame Power { get; private set; }

        public TextFrame Distance { get; private set; }

        public TextFrame Battery { get; private set; }
        #endregion

        #region Public methods
        public BeaconInfoItemVM (IBeacon beacon)
        {
            // Long time ("T") and short date ("d") patterns, formatted with the process-wide
            // default thread culture.
            this.Time = new TextFrame() { Text = beacon.LastRangedTime.ToString("T", CultureInfo.DefaultThreadCurrentCulture) };
            this.Date = new TextFrame() { Text = beacon.LastRangedTime.ToString("d", CultureInfo.DefaultThreadCurrentCulture) };
            this.Power = new TextFrame() { Text = $"{beacon.Power} dbm" };
            // Rounded to one decimal place. Example: a distance of 2.46 gives "2.5 m".
            this.Distance = new TextFrame() { Text = $"{Math.Round(beacon.Distance, 1)} m" };

            // A null battery gives an empty string. Otherwise the text starts with a comma and
            // space, e.g. ", 85%", so it can follow other text directly.
            this.Battery = new TextFrame() { Text = (beacon.Battery == null) ? "" : $", {beacon.Battery}%" };
        }
        #endregion
    }
}
