/*
 * Keeps the appointments page in step with the application: the line selector follows the current
 * lines, and the list follows the selected line and date. Line updates, selection or date changes,
 * deletions and a repeating timer all lead to UpdateAppointmentsByTimer, which merges the line's
 * appointments into the list by id. Add and edit go to a service choice page when a line has
 * several services, otherwise to the date-time page.
 */
using Beacons.Core.Languages;
using Beacons.Core.Servicies;
using Beacons.Core.ViewModels.SelectAppointmentDateTimePage;
using EnCore;
using EnCore.Presentation;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Beacons.Core.ViewModels.AppointmentsPage.Controllers
{
    public class BindingController : BindingController<IAppointmentsPage, AppointmentsPageVM>
    {
        private ITimer _appointmentsTimer;

        protected override void Bind()
        {
            Application.CurrentLinesUpdated += UpdateLines;
            SubscribeOnLinesChanged();
            SubscribeOnPropertyChanged(Frame.Lines, nameof(Frame.Lines.SelectedItemIndex), UpdateAppointments);
            SubscribeOnValueChanged(Frame.Date, UpdateAppointments);
            Frame.AddAppointment.Execute = OnAddAppointment;
            _appointmentsTimer = Timer.Main.Repeat(UpdateAppointmentsByTimer, 5000);
        }

        /// <summary>
        /// Runs as async void so Bind need not wait; failures are caught here, since an exception
        /// leaving an async void method would not reach Bind.
        /// </summary>
        private async void SubscribeOnLinesChanged()
        {
            try
            {
                await Application.SubscribeOnLinesChanged();
            }
            catch (Exception)
            {
                Frame.ShowError(Language.Translate(TranslationKey.Monitoring_DataLoading_UnknownError));
            }
        }

        private void OnAddAppointment()
        {
            // Guards against a selection of -1 or past the end, as when the selector is still
            // empty; a bad index shows a plain error text.
            if (Frame.Lines.SelectedItemIndex > -1 && Frame.Lines.SelectedItemIndex < Frame.Lines.Items.Count)
            {
                var line = Frame.Lines.Items[Frame.Lines.SelectedItemIndex].Value;
                // Several services mean the user picks them first; with one or none, the date-time
                // page opens with all service ids, or null ids when Services is null, and no
                // appointment.
                if ((line.Services != null) && (line.Services.Length > 1))
                {
                    View?.OpenServicesChoicePage(new ServicesChoice.ServicesChoicePageVM(line, LineJoinMode.Appointment, Frame.Date.Value));
                    return;
                }
                View?.ShowSelectAppoinmentDateTimePage(new SelectAppointmentDateTimePageVM(line, Frame.Date.Value, line.Services?.Select(x => x.LineServiceData.Id).ToArray(), null));
                return;
            }
            Frame.ShowError("Invalid selected line index!");
        }

        private void OnEditAppointment(AppointmentItemVM itemVM)
        {
            // Same branching as adding, but the direct path hands over the item's appointment; the
            // services page is not given it.
            var line = Frame.Lines.Items[Frame.Lines.SelectedItemIndex].Value;
            if ((line.Services != null) && (line.Services.Length > 1))
            {
                View?.OpenServicesChoicePage(new ServicesChoice.ServicesChoicePageVM(line, LineJoinMode.Appointment, Frame.Date.Value));
                return;
            }
            View?.ShowSelectAppoinmentDateTimePage(new SelectAppointmentDateTimePageVM(line, Frame.Date.Value, line.Services?.Select(x => x.LineServiceData.Id).ToArray(), itemVM.Appointment));
        }

        private void OnRemoveAppointment(AppointmentItemVM itemVM)
        {
            // The first callback deletes by the appointment's id and the second does nothing, so
            // nothing is removed until the confirmation runs the first.
            View.ShowConfirmationMessage(new Confirmation.ConfirmationPageVM
                (TranslationKey.Monitoring_Appoinments_RemoveAppointment_Confirmation,
                new string[0],
                () =>
                {
                    RemoveAppointment(itemVM.Appointment.AppointmentData.Id);
                },
                () => { }));
        }

        /// <summary>
        /// The list indicator is shown for the delete and cleared in finally, so it goes off on
        /// both success and failure; errors show a translated message.
        /// </summary>
        private async void RemoveAppointment(string appointmentId)
        {
            Frame.AppointmentsLoadingIndicator.Exists = true;
            try
            {
                await Application.DeleteAppointment(appointmentId);
                UpdateAppointments();
            }
            catch (Exception)
            {
                Frame.ShowError(Language.Translate(TranslationKey.Monitoring_DataLoading_UnknownError));
            }
            finally
            {
                Frame.AppointmentsLoadingIndicator.Exists = false;
            }
        }

        private ILanguagePack Language => Service<ILanguageService>.GetInstance().CurrentLanguage;

        /// <summary>
        /// Merges CurrentLines into the selector in two passes, each over a copy: lines allowing
        /// future-date appointments are added or get fresh LineData, then options whose id is
        /// absent from CurrentLines are removed.
        /// </summary>
        private void UpdateLines()
        {
            var selectedIndex = Frame.Lines.SelectedItemIndex;
            foreach (var line in new List<ILine>(Application.CurrentLines).Where(x => x.LineData.AllowAppointmentsForFutureDate))
            {
                // Membership uses SelectorOption's Equals, while the update below finds the option
                // by LineData id and copies only LineData, keeping the option object.
                if (Frame.Lines.Items.Contains(new SelectorOption<ILine>(line)))
                {
                    Frame.Lines.Items.First(x => x.Value.LineData.Id == line.LineData.Id).Value.LineData = line.LineData;
                }
                else
                {
                    Frame.Lines.Items.Add(new SelectorOption<ILine>(line, line.LineData.Name));
                }
            }
            foreach (var line in new ObservableCollection<SelectorOption<ILine>>(Frame.Lines.Items))
            {
                if ((Application.CurrentLines.FirstOrDefault(x => x.LineData.Id == line.Value.LineData.Id)) == null)
                {
                    Frame.Lines.Items.Remove(line);
                }
            }
            // Keeps the old selection if it still fits, else 0; e.g. index 3 with two options left
            // becomes 0.
            Frame.Lines.SelectedItemIndex = ((selectedIndex >= 0) && (selectedIndex < Frame.Lines.Items.Count)) ? selectedIndex : 0;
            Frame.LoadingIndicator.Exists = false;
            // One line needs no choice, so the selector and label hide; any other count, zero
            // included, shows them.
            if (Frame.Lines.Items.Count == 1)
            {
                Frame.Lines.Hide();
                Frame.Line.Hide();
            }
            else
            {
                Frame.Lines.ShowAndEnable();
                Frame.Line.ShowAndEnable();
            }
            Frame.Items.ShowAndEnable();
            UpdateAppointmentsByTimer();
        }

        private void UpdateAppointments()
        {
            Frame.AppointmentsLoadingIndicator.Exists = true;
            UpdateAppointmentsByTimer();
            Frame.AppointmentsLoadingIndicator.Exists = false;
        }

        /// <summary>
        /// Reconciles the list by appointment id instead of rebuilding it: known items update in
        /// place, new ones get handlers, and items no longer loaded are dropped. Skipped when the
        /// index is out of range, the date is MinValue, or Appointments stays null.
        /// </summary>
        private async void UpdateAppointmentsByTimer()
        {
            if (Frame.Lines != null && Frame.Lines.SelectedItemIndex >= 0 && Frame.Lines.SelectedItemIndex < Frame.Lines.Items.Count)
            {
                var line = Frame.Lines.Items[Frame.Lines.SelectedItemIndex].Value;
                if (Frame.Date.Value != DateTime.MinValue)
                {
                    await line.LoadAppointments(Frame.Date.Value);
                    if(line.Appointments != null)
                    {
                        foreach (var appointment in line.Appointments)
                        {
                            var item = Frame.Items.DataSource.FirstOrDefault(x => x.Appointment.AppointmentData.Id == appointment.AppointmentData.Id);
                            if (item != null)
                            {
                                item.Update(appointment);
                            }
                            else
                            {
                                item = new AppointmentItemVM(appointment);
                                item.EditButton.Execute = () => OnEditAppointment(item);
                                item.RemoveButton.Execute = () => OnRemoveAppointment(item);
                                Frame.Items.DataSource.Add(item);
                            }
                        }

                        // Iterates a copy because removal happens inside the loop; e.g. listed ids
                        // 1, 2, 3 with loaded 1, 3 drops only 2.
                        foreach (var item in new ObservableCollection<AppointmentItemVM>(Frame.Items.DataSource))
                        {
                            if (!line.Appointments.Any(x => x.AppointmentData.Id == item.Appointment.AppointmentData.Id))
                            {
                                Frame.Items.DataSource.Remove(item);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Detaches the lines handler, then awaits unsubscription and ignores its failure; the
        /// timer is disposed only after that await, and base.Unbind runs last.
        /// </summary>
        protected override async void Unbind()
        {
            Application.CurrentLinesUpdated -= UpdateLines;
            try
            {
                await Application.UnSubscribeOnLines();
            }
            catch (Exception)
            {
            }
            _appointmentsTimer.Dispose();
            _appointmentsTimer = null;
            base.Unbind();
        }
    }
}
