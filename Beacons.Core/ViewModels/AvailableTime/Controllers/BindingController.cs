/*
 * Binds the available-time page. Whenever the page's slot array changes, it keeps only slots that
 * start today, groups them by start hour into hour rows sorted ascending, and marks one row as
 * selected. Tapping a minute slot then routes by join mode: to the comments page, to phone or
 * email entry, or straight to joining the line for screen calls. The empty message follows whether
 * the hour list has items. The selected row index is shared between rebuilding the list and click
 * handling, so a selection survives data reloads.
 */
using Beacons.Core.Extentions;
using Beacons.Core.Models;
using EnCore.Presentation;
using EnCore.Presentation.Frames;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using ConnectionBase.Entities;
using Beacons.Core.Languages;
using Beacons.Core.Servicies;

namespace Beacons.Core.ViewModels.AvailableTime.Controllers
{
    public class BindingController : BindingController<IAvailableTimePageView, AvailableTimePageVM>
    {
        private IAvailableTimePageView _view;
        /// <summary>
        /// Written by SelectTimeAction and read by JoinLine, which runs after it.
        /// </summary>
        private TimeSlotDTO _selectedTimeSlot;

        /// <summary>
        /// Position of the selected hour row. Rebuilds of the list reuse it when it is still in
        /// range.
        /// </summary>
        private int _currentSelectedIndex;

        protected override void Bind ()
        {
            _view = this.View;

            _currentSelectedIndex = 0;

            this.Frame.EmptyMessage.Hide();
            this.SubscribeOnValueChanged(this.Frame.Data, OnTimeSlotsChanged);
            // The subscription only reacts to later changes, so data already present at bind time
            // is rendered explicitly here.
            OnTimeSlotsChanged();

            this.Frame.HoursIntervalsItems.ItemClick =  OnItemClick;

            this.SubscribeOnDataSourceChanged(this.Frame.HoursIntervalsItems, OnDataSourceChanged);
        }

        private void OnTimeSlotsChanged() {
            try {
                // No data yet: the current list is left untouched.
                if(this.Frame.Data.Value == null)
                    return;

                var hoursIntervalList = new ObservableCollection<HourIntervalItemVM>();
                // The set removes repeated hours. Example: slots at 9:00, 9:30 and 11:15 give {9,
                // 11}, which becomes the rows "9 h" and "11 h".
                var dataTimeHour = new System.Collections.Generic.HashSet<int>();
                // Only slots whose start date equals today's local date are kept. This query is
                // lazy and is re-run for every hour in the loop below.
                var todayData = this.Frame.Data.Value.Where(x => x.IntervalStartTime.Date == DateTime.Now.Date);
                foreach (var d in todayData)
                {
                    dataTimeHour.Add(d.IntervalStartTime.Hour);
                }
                foreach (var hour in dataTimeHour.OrderBy(x => x).ToList())
                {
                    // Every row gets at least one slot, because its hour came from these same
                    // slots. The row reads its first slot for its caption.
                    var dataTimeSlots = todayData.Where<TimeSlotDTO>(time => time.IntervalStartTime.Hour == hour).ToArray<TimeSlotDTO>();
                    hoursIntervalList.Add(new HourIntervalItemVM(dataTimeSlots, SelectTimeAction));
                }

                if (!hoursIntervalList.IsNullOrEmpty())
                {
                    // Falls back to the first row when the list has shrunk. Example: index 3 with
                    // only 2 rows becomes 0.
                    _currentSelectedIndex = _currentSelectedIndex < hoursIntervalList.Count ? _currentSelectedIndex : 0;
                    hoursIntervalList[_currentSelectedIndex].IsSelected.Exists = true;
                }

                // The whole collection is replaced, so minute items and their selected flags are
                // rebuilt from scratch.
                this.Frame.HoursIntervalsItems.DataSource = hoursIntervalList;
            }
            catch (Exception ex) {
                // Any failure while building is reported and swallowed, and the previous list
                // stays in place.
                ex.ReportIfNeededAndContinue();
            }
        }

        private void OnDataSourceChanged ()
        {
            if (this.Frame.HoursIntervalsItems.DataSource.IsNullOrEmpty())
            {
                this.Frame.EmptyMessage.ShowAndEnable();
            }
            else
            {
                this.Frame.EmptyMessage.Hide();
            }
        }

        /// <summary>
        /// Single selection: clears every row, marks the clicked one, and stores its index for
        /// later rebuilds.
        /// </summary>
        private void OnItemClick (HourIntervalItemVM itemVM)
        {
            foreach (HourIntervalItemVM item in this.Frame.HoursIntervalsItems.DataSource)
            {
                item.IsSelected.Exists = false;
            }

            itemVM.IsSelected.Exists = true;

            _currentSelectedIndex = this.Frame.HoursIntervalsItems.DataSource.IndexOf(itemVM); 
        }

        /// <summary>
        /// Callback given to every minute item. If the line allows user comments, every handled
        /// mode goes to the comments page with the slot id. Otherwise Sms opens phone entry, Email
        /// opens email entry, and ScreenCall joins immediately. Any other join mode does nothing.
        /// </summary>
        private void SelectTimeAction(TimeSlotDTO timeSlot) {
            _selectedTimeSlot = timeSlot;

            switch (Frame.JoinMode)
            {
                case LineJoinMode.Sms:
                    if (Frame.Line.LineData.AppointmentAllowUserComment)
                        _view?.OpenCommentsPage(new Comments.CommentsPageVM(Frame.Line, Frame.JoinMode, Frame.Name, Frame.Surname, Frame.Language, Frame.Visitors, Frame.ServicesIds, _selectedTimeSlot.Id));
                    else
                        _view?.OpenEnterPhoneNumberPage(new EnterPhoneNumber.EnterPhoneNumberPageVM(Frame.Line, Frame.Name, Frame.Surname, Frame.Language, Frame.Visitors, Frame.ServicesIds, _selectedTimeSlot.Id, null));
                    return;
                case LineJoinMode.Email:
                    if (Frame.Line.LineData.AppointmentAllowUserComment)
                        _view?.OpenCommentsPage(new Comments.CommentsPageVM(Frame.Line, Frame.JoinMode, Frame.Name, Frame.Surname, Frame.Language, Frame.Visitors, Frame.ServicesIds, _selectedTimeSlot.Id));
                    else
                        _view?.OpenEnterEmailPage(new EnterEmailPage.EnterEmailPageVM(Frame.Line, Frame.Name, Frame.Surname, Frame.Language, Frame.Visitors, Frame.ServicesIds, _selectedTimeSlot.Id, null));
                    return;
                case LineJoinMode.ScreenCall:
                    if (Frame.Line.LineData.AppointmentAllowUserComment)
                        _view?.OpenCommentsPage(new Comments.CommentsPageVM(Frame.Line, Frame.JoinMode, Frame.Name, Frame.Surname, Frame.Language, Frame.Visitors, Frame.ServicesIds, _selectedTimeSlot.Id));
                    else
                        JoinLine();
                    return;
            }
        }

        /// <summary>
        /// Async void, so every exception has to be caught here. It shows progress and locks all
        /// slot buttons, joins as a screen call with the chosen slot id, and closes the page on
        /// success. The finally block always removes the progress message and unlocks the buttons.
        /// </summary>
        private async void JoinLine ()
        {
            try 
            {
                _view.ShowInProgressMessage(Language.Translate(TranslationKey.NightClubCheckpoint_JoiningInProgress));
                DisableButtons();

                await this.Frame.Line.JoinLine(LineJoinMode.ScreenCall, this.Frame.Visitors, null, null, this.Frame.Language, this.Frame.Name, this.Frame.Surname, this.Frame.ServicesIds, _selectedTimeSlot.Id);

                _view?.Close();
            }
            catch (InvallidStateException ex)
            {
                // State errors carry an error code, which is turned into a user-facing message.
                var errorMessage = ex.HandleErrorCodeException();
                this.Frame.ShowError(errorMessage);
            }
            catch (Exception ex)
            {
                // Any other error is reported, then a generic translated error is shown.
                ex.ReportIfNeededAndContinue((x) => 
                {
                    this.Frame.ShowError(Language.Translate(TranslationKey.Monitoring_DataLoading_UnknownError));
                });
            }
            finally 
            {
                _view.HideInProgressMessage();
                EnableButtons();
            }

            
        }

        /// <summary>
        /// Disables every hour row and every minute button beneath it, so no other slot can be
        /// picked while joining.
        /// </summary>
        private void DisableButtons ()
        {
            foreach(HourIntervalItemVM hourVM in this.Frame.HoursIntervalsItems.DataSource)
            {
                foreach (var itemVM in hourVM.MinutesItems.DataSource)
                {
                    itemVM.ShowButDisable();
                }

                hourVM.ShowButDisable();
            }

            this.Frame.ButtonsDisabledIndicator.Exists = true;
        }

        /// <summary>
        /// Reverses DisableButtons over the current hour rows and clears the indicator.
        /// </summary>
        private void EnableButtons ()
        {
            foreach(HourIntervalItemVM hourVM in this.Frame.HoursIntervalsItems.DataSource)
            {
                foreach (var itemVM in hourVM.MinutesItems.DataSource)
                {
                    itemVM.ShowAndEnable();
                }

                hourVM.ShowAndEnable();
            }

            this.Frame.ButtonsDisabledIndicator.Exists = false;
        }

        /// <summary>
        /// Looked up on every access, so it reflects the language current at that moment.
        /// </summary>
        private Beacons.Core.Servicies.ILanguagePack Language => Service<ILanguageService>.GetInstance().CurrentLanguage;
    }
}
