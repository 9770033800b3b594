/*
 * Builds the paper-roll alert for one terminal: a title with the terminal name, a message with its
 * current ticket count, and Yes and Later buttons. Yes runs the caller's action and then whatever
 * Later's Execute currently holds. When a binding controller has set Later to close the view,
 * accepting therefore both acts and closes.
 */
using Beacons.Core.Languages;
using Beacons.Core.ViewModels._common;
using EnCore.Presentation;
using EnCore.Presentation.Frames;
using Models;
using System;

namespace Beacons.Core.ViewModels.TerminalPaperRollOutPage
{
    public class TerminalPaperRollOutPageVM : EnCore.Presentation.PageVM
    {
        public MultiLanguageLabel Title { get; private set; }
        public MultiLanguageLabel Message { get; private set; }
        public MultiLanguageButton YesButton { get; private set; }
        public MultiLanguageButton LaterButton { get; private set; }

        public TerminalPaperRollOutPageVM(TerminalDTO terminal, Action onYesAction)
        {
            Title = new MultiLanguageLabel
            {
                Key = TranslationKey.Monitoring_Terminal_PaperRollAlert,
                Parameters = new[] { terminal.Name },
            };

            Message = new MultiLanguageLabel
            {
                Key = TranslationKey.Monitoring_Terminal_PaperRollAlert_Change,
                Parameters = new[] { terminal.Tickets.ToString() },
            };

            YesButton = new MultiLanguageButton
            {
                Key = TranslationKey.Monitoring_Terminal_PaperRollAlert_ChangeYes,
            };

            LaterButton = new MultiLanguageButton
            {
                Key = TranslationKey.Monitoring_Terminal_PaperRollAlert_ChangeLater,
            };

            // The caller's action runs first and the Later handler second. The null-conditional
            // call leaves Yes working even if Later has not been bound yet.
            YesButton.Execute = new Action(() =>
            {
                onYesAction.Invoke();
                LaterButton.Execute?.Invoke();
            });
        }
    }
}
