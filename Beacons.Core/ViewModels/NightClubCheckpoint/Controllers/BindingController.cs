/*
 * Drives the night-club checkpoint page. On bind it finds the live line whose id matches the
 * page's line. It keeps the waiting time and a once-per-day fully-booked warning in step with that
 * line, and mirrors the application's positions for this line and checkpoint into the page's list.
 * Bulk refreshes come through Application.PositionsUpdated and single changes through the shop's
 * PositionChanged; both reuse existing list items, matched by position id. Network-state checks
 * are switched off from Bind until Unbind, which also detaches both event handlers.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Beacons.Core.Languages;
using Beacons.Core.Servicies;
using Beacons.Core.ViewModels.CreateNewVisitor;
using Beacons.Core.ViewModels.PositionActions;
using Beacons.Core.ViewModels.SelectCheckpoint;
using EnCore;
using EnCore.Presentation;
using Newtonsoft.Json;

namespace Beacons.Core.ViewModels.NightClubCheckpoint.Controllers
{
    public class BindingController : global::EnCore.Presentation.BindingController<INightClubCheckpointPageView, NightClubCheckpointPageVM>
	{
		private INightClubCheckpointPageView _view;
		private ILine _currentLine;
		protected override void Bind()
		{
			_view = View;
            // Stays true for the page's whole lifetime; Unbind sets it back to false.
            Application.IgnoreNetworkState = true;  
            // The list source must exist before the first refresh below, which adds and removes
            // items on it.
            Frame.PositionsItems.DataSource = new ObservableCollection<PositionItemVM>();
            // When no live line has the page's line id, _currentLine stays null, and both the line
            // handler and the bulk refresh then do nothing.
            _currentLine = Application.CurrentLines.FirstOrDefault(x => x.LineData.Id == Frame.Line.Id);
			if(_currentLine != null)
			{
				SubscribeOnPropertyChanged(_currentLine, nameof(_currentLine.LineData), OnLineChanged);
			}
			// Called once directly so the waiting time and the full-line check run at bind time
			// and not only on the first change.
			OnLineChanged();
			Application.PositionsUpdated += Application_PositionsUpdated;
			Application_PositionsUpdated();
			Application.CurrentShop.PositionChanged += CurrentShop_PositionChanged;
			Frame.PositionsItems.ItemClick = OnPersonsItemsClick;
            Frame.CreateVisitor.Execute = OnCreateVisitorClick;
        }

        /// <summary>
        /// Reconciles the list with the current positions. It sets the head count, updates or adds
        /// one item per matching position, and then drops items whose position is gone, so existing
        /// item objects are kept rather than rebuilt.
        /// </summary>
        void Application_PositionsUpdated()
		{
			if(_currentLine != null)
			{
				// LineId is turned into text to match LineData.Id. The query is deferred, so Sum,
				// the foreach and Any below each run it again.
				var linePositions = Application.Positions.Where(x => x.PositionData.LineId.ToString() == _currentLine.LineData.Id && x.PositionData.CheckoutId == Frame.Checkpoint.Id);
                if(linePositions != null)
                {
					// Total registered persons of all matching positions: positions of 2 and 3
					// persons show 5.
					Frame.PersonsInLine.Text = linePositions.Sum(x => x.PositionData.RegisteredPersonsQuantity).ToString();

                    foreach (var position in linePositions)
                    {
						var positionItem = Frame.PositionsItems.DataSource.FirstOrDefault(x => x.Position.PositionData.PositionId == position.PositionData.PositionId);
                        if (positionItem != null)
                        {
							positionItem.Update(position, Frame.Line.TimeZoneOffset);
                        }
                        else
                        {
							positionItem = new PositionItemVM(position, Frame.Line, Frame.Checkpoint, OpenSelectCheckpoint);
							Frame.PositionsItems.DataSource.Add(positionItem);
                        }
                    }

                    // A copy is iterated because removing from the collection while enumerating it
                    // would throw.
                    var itemsList = Frame.PositionsItems.DataSource.ToList(); 
					foreach (var positionItem in itemsList)
                    {
						if (!linePositions.Any(x => x.PositionData.PositionId == positionItem.Position.PositionData.PositionId))
                        {
							Frame.PositionsItems.DataSource.Remove(positionItem);
                        }
                    }
                }
			}
		}

        private void OpenSelectCheckpoint(Action<long> obj)
        {
            _view?.ShowSelectCheckpointPage(new SelectCheckpointPageVM(obj));
        }

        /// <summary>
        /// An existing item is refreshed whatever its checkpoint. A new item is added only when the
        /// position's checkout id is this page's checkpoint; only the checkpoint is compared here,
        /// not the line.
        /// </summary>
        private void CurrentShop_PositionChanged(IPosition position)
		{
			var positionItem = Frame.PositionsItems.DataSource.FirstOrDefault(x => x.Position.PositionData.PositionId == position.PositionData.PositionId);
            if (positionItem != null)
            {
				positionItem.Update(position, Frame.Line.TimeZoneOffset);
            }
			else if(position.PositionData.CheckoutId == Frame.Checkpoint.Id) {
                positionItem = new PositionItemVM(position, Frame.Line, Frame.Checkpoint, OpenSelectCheckpoint); 
                Frame.PositionsItems.DataSource.Add(positionItem);
            }
		}

		private void OnLineChanged()
		{ 
			if(_currentLine != null ) {
				CheckFullLine();
				RunOnUIThread(() => {
					Frame.WaitingTime.Value = _currentLine.LineData.WaitingTime;
				});
			}
		}

		/// <summary>
		/// Shows the fully-booked message at most once per local calendar day per line, and only
		/// while the line has no free time slots. The last-shown time of each line id is kept as
		/// JSON in AppSettings.FullLineShownMessages. If a line was last shown yesterday, its entry
		/// is set to now and the message appears; if it was shown earlier today, the method returns
		/// before showing or saving anything.
		/// </summary>
		private void CheckFullLine()
		{
			if (!_currentLine.LineData.HasFreeTimeSlots)
			{
				Dictionary<string, DateTime> allShownMessages;
				if (AppSettings.FullLineShownMessages != null)
				{
                    allShownMessages = JsonConvert.DeserializeObject<Dictionary<string, DateTime>>(AppSettings.FullLineShownMessages);
                    if (allShownMessages.ContainsKey(_currentLine.LineData.Id))
                    {
                        var lineShowDate = allShownMessages[_currentLine.LineData.Id];
                        if (lineShowDate.Date == DateTime.Now.Date)
                            return;
                    }
                    allShownMessages[_currentLine.LineData.Id] = DateTime.Now;
                }
                else
                {
                    allShownMessages = new Dictionary<string, DateTime>();
                    allShownMessages.Add(_currentLine.LineData.Id, DateTime.Now);
                }

				Frame.ShowError(Language.Translate(Languages.TranslationKey.LineIsFullyBooked));
				AppSettings.FullLineShownMessages = JsonConvert.SerializeObject(allShownMessages);
			}
        }

        private void OnPersonsItemsClick(PositionItemVM itemVM)
        {
            _view.OpenPositionActionsPage(new PositionActionsPageVM(itemVM.Position, Frame.Line, LineMonitoringMode.NightClub));
        }

        private void OnCreateVisitorClick()
        {
            if (Frame.Line != null)
            {
                // Adding is refused when the line is finishing, overcharged or not active, or when
                // it lists join modes and none of them is SMS, email or screen call. A null mode
                // list passes this check, and a null Line skips it entirely.
                if (Frame.Line.Finishing || Frame.Line.Overcharged || Frame.Line.NotActive ||
                     (Frame.Line.Modes != null && !Frame.Line.Modes.Any(x =>
                         x == LineJoinMode.Sms ||
                         x == LineJoinMode.Email ||
                         x == LineJoinMode.ScreenCall)))
                {
                    Frame.ShowError(Language.Translate(Languages.TranslationKey.LineIsClosedOrOvercharged));
                    return;
                }
            }

            _view.OpenCreateNewVisitorPage(new CreateNewVisitorPageVM(_currentLine));
        }

        protected override void Unbind()
        {
			Application.PositionsUpdated -= Application_PositionsUpdated;
			Application.CurrentShop.PositionChanged -= CurrentShop_PositionChanged;
            Application.IgnoreNetworkState = false;
			base.Unbind();
        }

        private ILanguagePack Language => Service<ILanguageService>.GetInstance().CurrentLanguage;
    }
}
