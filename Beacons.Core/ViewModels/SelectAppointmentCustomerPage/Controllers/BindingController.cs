/*
 * Drives the customer picker for a new appointment. Typing a phone number searches customers and
 * merges the results into the list. Clicking an item selects it, opens its info panel and copies
 * its number into the search field. The create button books the appointment for the selected
 * customer, reloads the line's appointments for that date and closes the flow. _selectedItem, set
 * by clicks, is the customer the create button uses. The new-customer button passes the collected
 * appointment details and the typed number on to the creation page.
 */
using Beacons.Core.ViewModels.CreateNewCustomerPage;
using EnCore;
using EnCore.Presentation;
using System;
using System.Linq;

namespace Beacons.Core.ViewModels.SelectAppointmentCustomerPage.Controllers
{
    public class BindingController : BindingController<ISelectAppointmentCustomerPageView, SelectAppointmentCustomerPageVM>
    {
        protected override void Bind()
        {
            SubscribeOnPropertyChanged(Frame.PhoneNumber, nameof(Frame.PhoneNumber.Text), OnPhoneNumberChanged);
            // Each handler is also called once right after subscribing, so the list and the button
            // match the initial values.
            OnPhoneNumberChanged();
            Frame.Customers.ItemClick = OnCustomerItemClick;
            Frame.NewCustomerButton.Execute = OnNewCustomerButtonClick;
            Frame.CreateAppointmentButton.Execute = OnCreateAppointmentButtonClick;
            SubscribeOnPropertyChanged(Frame.Customers, nameof(Frame.Customers.SelectedItems), OnSelectedCustomerChanged);
            OnSelectedCustomerChanged();
        }

        /// <summary>
        /// Set only by OnCustomerItemClick; read by the create handler.
        /// </summary>
        CustomerItemVM _selectedItem;

        private async void OnCreateAppointmentButtonClick()
        {
            if (_selectedItem != null)
            {
                // Showing the indicator and disabling the button prevents a second request while
                // this one runs. The finally block restores both, whether the call succeeds or
                // fails.
                Frame.CustomersLoadingIndicator.Exists = true;
                Frame.CreateAppointmentButton.ShowButDisable();

                try
                {
                    var customer = _selectedItem.Customer;
                    // int.Parse throws if the line id is not numeric. The catch below turns that,
                    // like any failure of the create or reload call, into the generic
                    // unknown-error message.
                    await Application.CreateAppointment(Application.CurrentShop.ShopData.Id,
                        int.Parse(Frame.Line.LineData.Id),
                        Frame.ServiceTime, Frame.ServicesIds,
                        Frame.Comment, Frame.InternalComment, Frame.Visitors,
                        customer);

                    // The reload finishes before the views close, so the appointment list already
                    // includes the new booking.
                    await Frame.Line.LoadAppointments(Frame.ServiceDate.Date);
                    View.CloseAllAfterAppoitments();
                }
                catch (Exception)
                {
                    Frame.ShowError(Language.Translate(Beacons.Core.Languages.TranslationKey.Monitoring_DataLoading_UnknownError));
                }
                finally
                {
                    Frame.CustomersLoadingIndicator.Exists = false;
                    Frame.CreateAppointmentButton.ShowAndEnable();
                }
            }
        }

        private void OnSelectedCustomerChanged()
        {
            // The button is enabled whenever at least one item is selected, and shown but disabled
            // otherwise.
            if (Frame.Customers.SelectedItems.Length > 0)
                Frame.CreateAppointmentButton.ShowAndEnable();
            else
                Frame.CreateAppointmentButton.ShowButDisable();
        }


        private void OnNewCustomerButtonClick()
        {
            View.ShowCreateNewCustomerPage(new CreateNewCustomerPageVM(Frame.Line,
            Frame.ServicesIds, Frame.Comment, Frame.InternalComment,
            Frame.ServiceDate, Frame.ServiceTime, Frame.PhoneNumber.Text));
        }

        private void OnCustomerItemClick(CustomerItemVM obj)
        {
            _selectedItem = obj;
            // Hides every item's info panel first, so only the clicked item's panel is open.
            Frame.Customers.DataSource.Foreach(x =>
            {
                x.CustomerInfoPanel.Hide();
            });

            // Setting Text changes the property watched in Bind, so the search is refreshed with
            // this customer's number.
            Frame.PhoneNumber.Text = obj.Customer.PhoneNumber;

            obj.CustomerInfoPanel.ShowAndEnable();
            Frame.CreateAppointmentButton.ShowAndEnable();
        }

        private async void OnPhoneNumberChanged()
        {
            // Fewer than 4 displayed characters clears the list and skips the search. For example,
            // "123" clears it and "1234" searches. The search itself uses Text, not DisplayText.
            if (Frame.PhoneNumber.DisplayText.IsNullOrEmpty() || Frame.PhoneNumber.DisplayText.Length < 4)
            {
                Frame.Customers.DataSource.Clear();
                return;
            }
            Frame.CustomersLoadingIndicator.Exists = true;

            try
            {
                var customers = await Application.GetCustomers(Frame.PhoneNumber.Text);

                // A null result leaves the current list unchanged.
                if (customers != null)
                {
                    // Customers missing an email, a first name or a last name are left out. This
                    // is a deferred query, so each FirstOrDefault below runs it again over
                    // customers.
                    var filteredCustomers = customers.Where(x => !x.Email.IsNullOrEmpty() && 
                    !x.FirstName.IsNullOrEmpty() && !x.LastName.IsNullOrEmpty());

                    foreach (var customer in filteredCustomers)
                    {
                        // Items are matched by customer Id: an existing item gets the fresh
                        // customer data, and an unknown Id is appended.
                        var item = Frame.Customers.DataSource.FirstOrDefault(x => x.Customer.Id == customer.Id);
                        if (item is null)
                        {
                            Frame.Customers.DataSource.Add(new CustomerItemVM(customer));
                        }
                        else
                        {
                            item.Customer = customer;
                        }
                    }

                    // The loop runs over a copy so that removing from DataSource does not modify
                    // the collection being enumerated. Any item whose Id is absent from the
                    // filtered results is dropped.
                    foreach (var item in new System.Collections.ObjectModel.ObservableCollection<CustomerItemVM>(Frame.Customers.DataSource))
                    {
                        var customer = filteredCustomers.FirstOrDefault(x => x.Id == item.Customer.Id);
                        if (customer == null)
                            Frame.Customers.DataSource.Remove(item);
                    }
                }
            }
            catch (Exception)
            {
                Frame.ShowError(Language.Translate(Beacons.Core.Languages.TranslationKey.Monitoring_DataLoading_UnknownError));
            }
            finally
            {
                Frame.CustomersLoadingIndicator.Exists = false;
            }
        }


        /// <summary>
        /// Resolved on each access, so error text uses the language current when the error is
        /// shown.
        /// </summary>
        private Servicies.ILanguagePack Language => Service<Servicies.ILanguageService>.GetInstance().CurrentLanguage;
    }
}
