/*
 * Watches terminal-list updates while the controller is bound and warns about paper roll-out on
 * enabled terminals that have a thermal printer and whose ticket count is at or below their
 * notification level. Bind starts the updates and subscribes; Unbind stops them and unsubscribes.
 * Warnings are limited to one per ten minutes and stop for the rest of the binding once the user
 * continues from a warning to the terminal page.
 */
namespace Beacons.Core.ViewModels.CheckpointMonitoringPage.Controllers
{
    using System;
    using Beacons.Core.ViewModels._common;
    using Beacons.Core.ViewModels.TerminalPage;
    using global::Models;
    using EnCore;
    using EnCore.Presentation;
    using System.Collections.Generic;
    using global::Beacons.Core.Extentions;
    using global::Beacons.Core.Servicies;
    using Beacons.Core.ViewModels.TerminalPaperRollOutPage;
    using Beacons.Core.Languages;

    public class TerminalInfoController : BindingController<ICheckpointMonitoringPageView, CheckpointMonitoringPageVM>
    {
        private bool _needRepeatMessage;
        private DateTime _lastShowPaperRollOut;

        private ILanguagePack Language => Service<ILanguageService>.GetInstance().CurrentLanguage;

        protected override void Bind()
        {
            // DateTime's default value lies far in the past, so the first qualifying terminal is
            // warned about immediately.
            _lastShowPaperRollOut = default(DateTime);
            _needRepeatMessage = true;
            Application.StartUpdateTerminals();
            Application.CurrentTerminalsUpdated += UpdateTerminals;
        }

        private void UpdateTerminals()
        {
            if (Application.CurrentTerminals != null)
            {
                // Loops over a copy, so replacing or changing Application.CurrentTerminals during
                // the loop cannot disturb this enumeration.
                var terminalDTOList = new List<TerminalDTO>(Application.CurrentTerminals);
                foreach (TerminalDTO terminal in terminalDTOList)
                {
                    // The timestamp is set before the page opens, so any other qualifying terminal
                    // in the same pass fails the ten-minute check. At most one warning is shown
                    // per update.
                    if (terminal.IsEnable && HasWarning(terminal) && _needRepeatMessage && DateTime.Now - _lastShowPaperRollOut > TimeSpan.FromMinutes(10))
                    {
                        _lastShowPaperRollOut = DateTime.Now;
                        this.View?.ShowTerminalPaperRollOut(new TerminalPaperRollOutPageVM(terminal, () => {
                            // Once the user continues to the terminal page, no further warnings
                            // appear until the controller is bound again.
                            _needRepeatMessage = false;
                            View?.ShowTerminalPage(new TerminalPageVM(terminal));
                            }));
                    }
                }
            }
        }

        /// <summary>
        /// Uses "at or below", so a terminal with 50 tickets and a level of 50 already triggers the
        /// warning.
        /// </summary>
        private bool HasWarning(TerminalDTO terminal) => terminal.HasThermalPrinter && terminal.Tickets <= terminal.MinTicketsLevelNotification;

        protected override void Unbind()
        {
            Application.StopUpdateTerminals();
            Application.CurrentTerminalsUpdated -= UpdateTerminals;
            base.Unbind();
        }
    }
}
