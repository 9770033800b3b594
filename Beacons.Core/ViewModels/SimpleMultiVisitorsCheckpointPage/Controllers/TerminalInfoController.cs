/*
 * While bound, starts terminal updates in the application and, on each update, shows a paper
 * roll-out warning for an enabled terminal with a thermal printer that is low on tickets. Warnings
 * appear at most once every ten minutes. After the user follows a warning to the terminal page, no
 * more warnings appear until the next Bind.
 */
using System;
using System.Collections.Generic;
using Beacons.Core.Extentions;
using Beacons.Core.Languages;
using Beacons.Core.Servicies;
using Beacons.Core.ViewModels.TerminalPage;
using Beacons.Core.ViewModels.TerminalPaperRollOutPage;
using EnCore.Presentation;
using Models;

namespace Beacons.Core.ViewModels.SimpleMultiVisitorsCheckpointPage.Controllers
{
    public class TerminalInfoController : BindingController<ISimpleMultiVisitorsCheckpointPageView, SimpleMultiVisitorsCheckpointPageVM>
    {
        /// <summary>
        /// Cleared when the user follows a warning to the terminal page; Bind sets it again.
        /// </summary>
        private bool _needRepeatMessage;
        private ILanguagePack Language => Service<ILanguageService>.GetInstance().CurrentLanguage;
        private DateTime _lastShowPaperRollOut;

        protected override void Bind()
        {
            // The default DateTime makes the first ten-minute check pass at once.
            _lastShowPaperRollOut = default;
            _needRepeatMessage = true;
            Application.StartUpdateTerminals();
            Application.CurrentTerminalsUpdated += UpdateTerminals;
        }

        private void UpdateTerminals()
        {
            if (Application.CurrentTerminals != null)
            {
                // Iterates over a copy of the application's terminal list.
                List<TerminalDTO> terminals = new List<TerminalDTO>(Application.CurrentTerminals);
                foreach (TerminalDTO terminal in terminals)
                {
                    // The timestamp is updated when a warning is shown, so other low terminals in
                    // the same update are skipped until ten minutes pass.
                    if (terminal.IsEnable && HasWarning(terminal) && _needRepeatMessage && (DateTime.Now - _lastShowPaperRollOut) > TimeSpan.FromMinutes(10))
                    {
                        _lastShowPaperRollOut = DateTime.Now;
                        View?.ShowTerminalPaperRollOut(new TerminalPaperRollOutPageVM(terminal, () =>
                        {
                            _needRepeatMessage = false;
                            View?.ShowTerminalPage(new TerminalPageVM(terminal));
                        }));
                    }
                }
            }
        }

        private bool HasWarning(TerminalDTO terminal)
        {
            // Warns when the ticket count is at or below the notification level. Example: 10
            // tickets with a level of 10 warns, 11 does not; terminals without a thermal printer
            // never warn.
            return terminal.HasThermalPrinter && !(terminal.Tickets > terminal.MinTicketsLevelNotification);
        }

        protected override void Unbind()
        {
            // Stops the terminal updates and detaches the handler added in Bind.
            Application.StopUpdateTerminals();
            Application.CurrentTerminalsUpdated -= UpdateTerminals;
            base.Unbind();
        }
    }
}
