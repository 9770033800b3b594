/*
 * Drives the date-and-time step of booking or editing an appointment. Bind wires the handlers,
 * builds the visitor-count list and starts an asynchronous load of the line's available dates.
 * Once the load finishes, Dates is filled and one date is preselected, and each change of the
 * selected date rebuilds Times through a property-change subscription. Next then either opens the
 * customer page with the chosen values for a new appointment, or saves the edit and closes the
 * view.
 */
using System;
using System.Linq;
using Beacons.Core.Languages;
using Beacons.Core.Models;
using Beacons.Core.Servicies;
using EnCore.Presentation;
using System.Collections.ObjectModel;
using Beacons.Core.ViewModels.CreateNewVisitor;

namespace Beacons.Core.ViewModels.SelectAppointmentDateTimePage.Controllers
{
    public class BindingController : EnCore.Presentation.BindingController<ISelectAppointmentDateTimePageView, SelectAppointmentDateTimePageVM>
    {
        private ISelectAppointmentDateTimePageView _view;
        /// <summary>
        /// Stays 1 unless a number item is clicked, so 1 is what gets sent when the number list is
        /// hidden.
        /// </summary>
        private int _selectedVisitorsNumber = 1;

        protected override void Bind()
		{
            _view = View;
			SubscribeOnPropertyChanged(Frame.Dates, nameof(Frame.Dates.SelectedItemIndex), OnSelectedDateChanged);
            // Called once directly because the subscription only reacts to later changes. Dates
            // has no items yet here, so the load below is what fills it.
            OnSelectedDateChanged();
			Frame.NextButton.Execute = OnNextButton;

            CreateNumbers();
            Frame.Numbers.ItemClick = OnNumbersClick;
            LoadDateTimes();
		}

        void CreateNumbers()
        {
            Frame.Numbers.DataSource = new ObservableCollection<NumberItemVM>();
            // Offers 1 through MaxParticipantsNumber inclusive. For example, a maximum of 4 gives
            // items 1, 2, 3 and 4, and a maximum below 1 leaves the list empty.
            for (int i = 1; i <= Frame.Line.LineData.MaxParticipantsNumber; i++)
                Frame.Numbers.DataSource.Add(new NumberItemVM(i));
        }

        void OnNumbersClick(NumberItemVM item)
        {
            _selectedVisitorsNumber = int.Parse(item.Number.Text);
        }
        
        /// <summary>
        /// Rebuilds the time options for the selected date. When editing, the appointment's current
        /// time is reselected by matching its text. Otherwise, or if that time is no longer
        /// offered, the first time is selected.
        /// </summary>
        private void OnSelectedDateChanged()
		{
			if (Frame.Dates != null && !Frame.Dates.Items.IsNullOrEmpty())
			{
				var date = Frame.Dates.Items[Frame.Dates.SelectedItemIndex].Value;
				Frame.Times.Items.Clear();
				foreach (var t in date.Times)
				{
					Frame.Times.Items.Add(new EnCore.Presentation.SelectorOption<ServiceTimeDTO>(t, t.Text));
				}
				if (Frame.Appointment != null)
				{
					var time = date.Times.FirstOrDefault(x => x.Text == Frame.Appointment.AppointmentData.Time.Text);
					if (time != null)
					{
                        Frame.Times.SelectedItemIndex = Frame.Times.Items.IndexOf(Frame.Times.Items.FirstOrDefault(x => x.Value == time));
					}
					else
					{
                        Frame.Times.SelectedItemIndex = 0;
					}
				}
				else
				{
					Frame.Times.SelectedItemIndex = 0;
				}
			}
		}

		private async void LoadDateTimes()
		{
			try
			{
				// Dates are filled only after this await completes. A failure shows a generic
				// error and leaves the selectors unchanged.
				await Frame.Line.LoadServiceDateTimes(Frame.ServicesIds);
                UpdateServiceDateTimes();
            }
			catch (Exception)
			{
                Frame.ShowError(Language.Translate(TranslationKey.Monitoring_DataLoading_UnknownError));
            }
            finally
			{
                Frame.LoadingIndicator.Exists = false;
			}
		}

		private void OnNextButton()
		{
			// Both selectors must have items and an in-range selection, because their selected
			// values are read by index below.
			if (Frame.Dates != null && Frame.Dates.Items.Count > 0 && Frame.Dates.SelectedItemIndex >= 0 && Frame.Dates.SelectedItemIndex < Frame.Dates.Items.Count &&
				Frame.Times != null && Frame.Times.Items.Count > 0 && Frame.Times.SelectedItemIndex >= 0 && Frame.Times.SelectedItemIndex < Frame.Times.Items.Count)
			{
                // No appointment means a new booking, so the chosen values travel forward to the
                // customer page instead of being saved here.
                if (Frame.Appointment == null)
				    _view.ShowSelectAppointmentCustomerPage(new SelectAppointmentCustomerPage.SelectAppointmentCustomerPageVM(
                        Frame.Line, 
                        Frame.ServicesIds, 
                        Frame.Comments.Text, 
                        Frame.InternalComments.Text, 
                        Frame.Dates.Items[Frame.Dates.SelectedItemIndex].Value, 
                        Frame.Times.Items[Frame.Times.SelectedItemIndex].Value, 
                        _selectedVisitorsNumber));
				else
				{
					UpdateAppointment();
				}
            }
            else
            {
                Frame.ShowError(Language.Translate(TranslationKey.Monitoring_DataLoading_UnknownError));
            }
		}

		/// <summary>
		/// Saves the edited appointment. Only if that succeeds does it reload the line's
		/// appointments for the selected date and close the view; a failure shows an error and
		/// keeps the page open.
		/// </summary>
		private async void UpdateAppointment()
		{
			Frame.LoadingIndicator.Exists = true;
			// The button stays disabled while the request is pending, and finally re-enables it
			// whatever the outcome.
			Frame.NextButton.ShowButDisable();
			try
			{
				// Only the selected time option is sent with the update. The selected date is used
				// just for the reload that follows.
				await Application.UpdateAppointment(Frame.Appointment.AppointmentData.Id,
					int.Parse(Frame.Line.LineData.Id), 
					Frame.Times.Items[Frame.Times.SelectedItemIndex].Value, 
					Frame.ServicesIds, 
					Frame.Comments.Text,
                    Frame.InternalComments.Text,
                    _selectedVisitorsNumber);
				await Frame.Line.LoadAppointments(Frame.Dates.Items[Frame.Dates.SelectedItemIndex].Value.Date);
				_view.Close();
			}
			catch (Exception)
			{
				Frame.ShowError(Language.Translate(TranslationKey.Monitoring_DataLoading_UnknownError));
            }
            finally
            {
                Frame.LoadingIndicator.Exists = false;
				Frame.NextButton.ShowAndEnable();
            }
        }

		/// <summary>
		/// Fills Dates from the loaded service dates and preselects one. Times is then rebuilt
		/// through the SelectedItemIndex subscription made in Bind.
		/// </summary>
		private void UpdateServiceDateTimes()
		{
            if (Frame.Line.ServiceDateTimes != null && Frame.Line.ServiceDateTimes.Length > 0)
			{
				Frame.Dates.Items.Clear();
				foreach (var serviceDateTime in Frame.Line.ServiceDateTimes)
				{
					Frame.Dates.Items.Add(new EnCore.Presentation.SelectorOption<ServiceDateTimeDTO>(serviceDateTime, serviceDateTime.Date.ToString("dd MMM yyyy")));
				}
				if (Frame.Appointment != null)
				{
					// Matching uses exact DateTime equality, so a stored date with a different
					// time of day finds no match and the first date is chosen.
					var serviceDateTime = Frame.Line.ServiceDateTimes.FirstOrDefault(x => x.Date == Frame.Appointment.Date);
					if (serviceDateTime != null)
					{
                        Frame.Dates.SelectedItemIndex = Frame.Dates.Items.IndexOf(Frame.Dates.Items.FirstOrDefault(x => x.Value == serviceDateTime));
					}
					else
					{
                        Frame.Dates.SelectedItemIndex = 0;
					}
				}
                else
                {
                    var serviceDateTime = Frame.Line.ServiceDateTimes.FirstOrDefault(x => x.Date == Frame.Date);
					if (serviceDateTime != null)
					{
                        Frame.Dates.SelectedItemIndex = Frame.Dates.Items.IndexOf(Frame.Dates.Items.FirstOrDefault(x => x.Value == serviceDateTime));
					}
					else
					{
                        Frame.Dates.SelectedItemIndex = 0;
					}
				}
			}
            else
            {
				// No dates were offered. When editing, a single option built from the
				// appointment's own date and time keeps the current slot selectable.
				if (Frame.Appointment != null)
				{
					Frame.Dates.Items.Clear();
                    Frame.Dates.Items.Add(new EnCore.Presentation.SelectorOption<ServiceDateTimeDTO>(
						new ServiceDateTimeDTO { Date = Frame.Appointment.Date, Times = new[] { new ServiceTimeDTO { Id = Frame.Appointment.AppointmentData.Time.Id, Text = Frame.Appointment.AppointmentData.Time.Text } } }, 
						Frame.Appointment.Date.ToString("dd MMM yyyy")));
					Frame.Dates.SelectedItemIndex = 0;
				}
                else
                {
                    // A new booking with no dates has nothing to choose, so Next is disabled.
                    Frame.NextButton.ShowButDisable();
                }
            }
        }

        private ILanguagePack Language
		{
			get { return System.Service<ILanguageService>.GetInstance().CurrentLanguage; }
		}
	}
}
