/*
 * Drives the new-customer form: each change to name, last name, gender or email reruns validation.
 * Validation trims the email, checks it against a pattern and enables the create button only when
 * all four fields pass. Pressing the button builds a CustomerDTO and calls
 * Application.CreateAppointment with the shop, line, time, services and comments carried by the
 * page view model. It then reloads that day's appointments and closes the appointment pages. A
 * loading indicator and a disabled button cover the request, and any failure shows one generic
 * translated error.
 */
using Beacons.Core.Languages;
using Beacons.Core.Models;
using Beacons.Core.Servicies;
using EnCore;
using EnCore.Presentation;
using System;
using System.Text.RegularExpressions;

namespace Beacons.Core.ViewModels.CreateNewCustomerPage.Controllers
{
    public class BindingController : EnCore.Presentation.BindingController<ICreateNewCustomerPageView, CreateNewCustomerPageVM>
    {
        #region Methods

        protected override void Bind()
        {
            SubscribeOnPropertyChanged(Frame.Name, nameof(Frame.Name.Text), ValidateFields);
            SubscribeOnPropertyChanged(Frame.LastName, nameof(Frame.LastName.Text), ValidateFields);
            SubscribeOnPropertyChanged(Frame.Gender, nameof(Frame.Gender.Text), ValidateFields);
            SubscribeOnPropertyChanged(Frame.Email, nameof(Frame.Email.Text), ValidateFields);
            // Run once now so the button state matches the initial form before any edit.
            ValidateFields();

            Frame.CreateNewCustomerButton.Execute = OnCreateButton;
        }

        private void ValidateFields()
        {
            if(!Frame.Email.Text.IsNullOrEmpty())
            {
                Frame.Email.Text = Frame.Email.Text.Trim();
                Frame.IsEmailValid.Exists = Regex.IsMatch(Frame.Email.Text, @"\A(?:[a-z0-9!#$%&'*+/=?^_`{|}~-]+(?:\.[a-z0-9!#$%&'*+/=?^_`{|}~-]+)*@(?:[a-z0-9](?:[a-z0-9-]*[a-z0-9])?\.)+[a-z0-9](?:[a-z0-9-]*[a-z0-9])?)\Z", RegexOptions.IgnoreCase);
            }
            else
            {
                Frame.IsEmailValid.Exists = false;
            }
            // Phone is not part of this check.
            if(!Frame.Name.Text.IsNullOrEmpty() && !Frame.LastName.Text.IsNullOrEmpty() &&
               !Frame.Gender.Text.IsNullOrEmpty() && Frame.IsEmailValid.Exists)
            {
                Frame.CreateNewCustomerButton.ShowAndEnable();
            }
            else
            {
                Frame.CreateNewCustomerButton.ShowButDisable();
            }
        }

        private async void OnCreateButton()
        {
            Frame.LoadingIndicator.Exists = true;
            // Disabling the button first stops a second press from starting another request while
            // this one runs.
            Frame.CreateNewCustomerButton.ShowButDisable();
            try
            {
                Frame.Name.Text = Frame.Name.Text.Trim();
                Frame.LastName.Text = Frame.LastName.Text.Trim();

                var newCustomer = new CustomerDTO
                {
                    LastName = Frame.LastName.Text,
                    FirstName = Frame.Name.Text,
                    Gender = ConvertGenger(),
                    Email = Frame.Email.Text,
                    PhoneNumber = Frame.Phone.Text
                };

                // A non-numeric line id makes Int32.Parse throw, which lands in the catch below
                // and shows the generic error.
                await Beacons.Core.Application.CreateAppointment(
                        Beacons.Core.Application.CurrentShop.ShopData.Id,
                        Int32.Parse(Frame.Line.LineData.Id),
                        Frame.ServiceTime,
                        Frame.ServicesIds,
                        Frame.Comment,
                        Frame.InternalComment,
                        1,
                        newCustomer);

                await Frame.Line.LoadAppointments(Frame.ServiceDate.Date);
                View.CloseAllAfterAppoitments();
            }
            catch(Exception)
            {
                Frame.ShowError(LanguagePackExtentionMessage.Translate(Language,
                    TranslationKey.Monitoring_DataLoading_UnknownError));
            }
            finally
            {
                Frame.LoadingIndicator.Exists = false;
                // This also runs on success, after the view has been closed.
                Frame.CreateNewCustomerButton.ShowAndEnable();
            }
        }

        private int ConvertGenger()
        {
            // Index 1 is the "male" option in the page view model and maps to 0; every other
            // index, including 0 ("not selected"), maps to 1.
            if(Frame.Gender.SelectedValueIndex == 1)
                return 0; //Male;
            else
                return 1; //Female;
        }

        private ILanguagePack Language => Service<ILanguageService>.GetInstance().CurrentLanguage;

        #endregion
    }
}
