/*
 * Watches the terminals list while the multi-visitor checkpoint page is bound and prompts about
 * low ticket stock. Bind starts terminal updates and subscribes to CurrentTerminalsUpdated, and
 * Unbind stops and unsubscribes. On each update, an enabled terminal with a warning opens a paper
 * roll-out page, at most once every ten minutes across all terminals. When that page's callback
 * runs, it opens the terminal's page and turns off further prompts until the next Bind.
 */
using System;
using EnCore.Presentation;
using Beacons.Core.Languages;
using System.Collections.Generic;
using Models;
using Beacons.Core.Common;
using Beacons.Core.Models;
using Beacons.Core.Servicies;
using EnCore.BaseExceptions;
using System.Net.Http;
using Beacons.Core.ViewModels.TerminalPaperRollOutPage;
using Beacons.Core.ViewModels.TerminalPage;

namespace Beacons.Core.ViewModels.MultiVisitorsCheckpoint.Controllers
{
	public class TerminalInfoController : BindingController<IMultiVisitorsCheckpointPageView, MultiVisitorsCheckpointPageVM>
	{
		private bool _needRepeatMessage;
		private DateTime _lastShowPaperRollOut;
		protected override void Bind()
		{
            // new DateTime() is DateTime.MinValue, so the first warning after binding is shown at
            // once.
            _lastShowPaperRollOut = new DateTime();
			_needRepeatMessage = true;
			Application.StartUpdateTerminals();    
            Application.CurrentTerminalsUpdated += UpdateTerminals;
        }

        private void UpdateTerminals()
        {
            if (Application.CurrentTerminals != null)
            {
                // Iterates a copy of the list rather than CurrentTerminals directly.
                List<TerminalDTO> terminals = new List<TerminalDTO>(Application.CurrentTerminals);
                foreach (TerminalDTO terminal in terminals)
                {
                    if (terminal.IsEnable)
                    {
						if (HasWarning(terminal) && _needRepeatMessage &&
                            DateTime.Now - _lastShowPaperRollOut > TimeSpan.FromMinutes(10))
                        {
						    // Once a prompt is shown, later terminals in the same pass fail the
						    // ten-minute check.
						    _lastShowPaperRollOut = DateTime.Now;
                            View?.ShowTerminalPaperRollOut(new TerminalPaperRollOutPageVM(terminal,() =>
                            {
                                _needRepeatMessage = false;                                
                                View?.ShowTerminalPage(new TerminalPageVM(terminal));
                            }));
                        }
					}
                }
            }
			

        }

		private bool HasWarning(TerminalDTO terminal)
		{
			// Only thermal-printer terminals warn, and only when Tickets is at or below the
			// threshold. With a threshold of 20, a count of 20 warns and 21 does not.
			return terminal.HasThermalPrinter
				&& !(terminal.Tickets > terminal.MinTicketsLevelNotification);
		}

		protected override void Unbind()
		{
			Application.StopUpdateTerminals();
            Application.CurrentTerminalsUpdated -= UpdateTerminals;
			base.Unbind();
		}

        private ILanguagePack Language
        {
            get { return Service<ILanguageService>.GetInstance().CurrentLanguage; }
        }
    }
}
