/*
 * Warns when the checkpoint's line has no free time slots, at most once per calendar day for each
 * line. The time each line's warning was last shown is kept in settings as a JSON dictionary keyed
 * by line id.
 */
using Beacons.Core.Languages;
using Beacons.Core.Servicies;
using EnCore.Presentation;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Beacons.Core.ViewModels.SimpleMultiVisitorsCheckpointPage.Controllers
{
    public class LinesChangedController : FrameController<SimpleMultiVisitorsCheckpointPageVM>
    {
        private ILine _currentLine;

        private ILanguagePack Language => Service<ILanguageService>.GetInstance().CurrentLanguage;

        protected override void Bind()
        {
            // Only a line whose id matches the checkpoint's line is watched; if there is none,
            // OnLineChanged still runs once and does nothing.
            _currentLine = Application.CurrentLines.FirstOrDefault(x => x.LineData.Id == Frame.Checkpoint.LineId);

            if (_currentLine != null)
            {
                SubscribeOnPropertyChanged(_currentLine, nameof(_currentLine.LineData), OnLineChanged);
            }

            OnLineChanged();
        }

        private void OnLineChanged()
        {
            if (_currentLine != null && !_currentLine.LineData.HasFreeTimeSlots)
            {
                Dictionary<string, DateTime> lineShownMessages;

                // Example: the stored entry for this line dated today returns without a message;
                // an entry from yesterday is overwritten with now and the message is shown.
                if (AppSettings.FullLineShownMessages != null)
                {
                    lineShownMessages = JsonConvert.DeserializeObject<Dictionary<string, DateTime>>(AppSettings.FullLineShownMessages);

                    if (lineShownMessages.ContainsKey(_currentLine.LineData.Id))
                    {
                        if (lineShownMessages[_currentLine.LineData.Id].Date == DateTime.Now.Date)
                        {
                            return;
                        }
                    }
                    lineShownMessages[_currentLine.LineData.Id] = DateTime.Now;
                }
                else
                {
                    // With nothing stored yet, a new dictionary holding only this line is created.
                    lineShownMessages = new Dictionary<string, DateTime>
                    {
                        { _currentLine.LineData.Id, DateTime.Now }
                    };
                }

                Frame.ShowError(Language.Translate(TranslationKey.LineIsFullyBooked));
                // The updated dictionary is written back after the message is shown.
                AppSettings.FullLineShownMessages = JsonConvert.SerializeObject(lineShownMessages);
            }
        }
    }
}
