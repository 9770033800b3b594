/*
 * Builds the new-customer form and keeps the appointment context in internal properties for the
 * binding controller, which validates the form and submits the appointment. That context is the
 * line, service ids, comments, date and time. Phone is prefilled from the caller and the other
 * text fields start empty. The gender combobox gets three options, with "not selected" chosen, and
 * its display text is wrapped so that placeholder shows as nothing. Two indicators act as flags:
 * one for email validity, one for the loading state.
 */
using System;
using System.Collections.ObjectModel;
using Beacons.Core.Languages;
using Beacons.Core.Models;
using Beacons.Core.Servicies;
using Beacons.Core.ViewModels._common;
using EnCore.Presentation;
using EnCore.Presentation.Frames;

namespace Beacons.Core.ViewModels.CreateNewCustomerPage
{
    public class CreateNewCustomerPageVM : PageVM
    {
        #region Properties

        public MultiLanguageLabel Title { get; private set; }
        public MultiLanguageTextEditorFrame Phone { get; private set; }
        public MultiLanguageTextEditorFrame LastName { get; private set; }
        public MultiLanguageTextEditorFrame Name { get; private set; }
        public ComboboxFrame Gender { get; private set; }
        public MultiLanguageTextEditorFrame Email { get; private set; }
        public MultiLanguageButton CreateNewCustomerButton { get; private set; }
        public IndicatorFrame IsEmailValid { get; private set; }
        public IndicatorFrame LoadingIndicator { get; private set; }

        #region Availability

        internal string Comment { get; private set; }
        internal string InternalComment { get; private set; }

        internal ILine Line { get; private set; }

        internal long[] ServicesIds { get; private set; }

        /// <summary>
        /// The controller uses ServiceDate's Date to reload appointments after creation and passes
        /// ServiceTime to CreateAppointment.
        /// </summary>
        internal ServiceDateTimeDTO ServiceDate { get; private set; }

        internal ServiceTimeDTO ServiceTime { get; private set; }

        #endregion

        #endregion

        public CreateNewCustomerPageVM(ILine line, long[] servicesIds, string comment, string internatComment,
            ServiceDateTimeDTO date, ServiceTimeDTO time, string phone)
        {
            Comment = comment;
            InternalComment = internatComment;
            Line = line;
            ServicesIds = servicesIds;
            ServiceDate = date;
            ServiceTime = time;
            Title = new MultiLanguageLabel { Key = TranslationKey.Monitoring_SelectAppoinmentCustomer_NewCustomer };

            Phone = new MultiLanguageTextEditorFrame
            {
                Key = TranslationKey.Monitoring_Appoinments_Phone,
                Text = phone
            };

            LastName = new MultiLanguageTextEditorFrame
            {
                Key = TranslationKey.Monitoring_NewCustomer_LastName
            };

            Name = new MultiLanguageTextEditorFrame
            {
                Key = TranslationKey.Monitoring_Appoinments_Name
            };

            Gender = new ComboboxFrame
            {
                Hint = LanguagePackExtentionMessage.Translate(Language,
                    TranslationKey.Monitoring_NewCustomer_Gender)
            };
            TuneDisplayText(Gender);
            // Option order matters: the controller maps index 1 to male and any other index to
            // female, so inserting or reordering options changes the stored gender.
            Gender.Options = new ObservableCollection<ComboboxOption>(
                new ComboboxOption[] {
                    new ComboboxOption(null, LanguagePackExtentionMessage.Translate(
                        Language, TranslationKey.Monitoring_NewCustomer_NotSelected)),
                    new ComboboxOption("male", LanguagePackExtentionMessage.Translate(
                        Language, TranslationKey.Monitoring_NewCustomer_Male)),
                    new ComboboxOption("female", LanguagePackExtentionMessage.Translate(
                        Language, TranslationKey.Monitoring_NewCustomer_Female)),
                }
            );
            // Index 0 is the option with a null value and the "not selected" caption.
            Gender.SelectedValueIndex = 0;

            Email = new MultiLanguageTextEditorFrame
            {
                Key = TranslationKey.Monitoring_Appoinments_Email
            };

            CreateNewCustomerButton = new MultiLanguageButton
            {
                Key = TranslationKey.Monitoring_SelectAppoinmentCustomer_Create
            };

            // Both indicators are used through Exists: validation sets IsEmailValid, and
            // LoadingIndicator is on while the request runs.
            IsEmailValid = new IndicatorFrame();
            LoadingIndicator = new IndicatorFrame();
        }

        /// <summary>
        /// Wraps whatever GetDisplayText the frame already has. The old delegate produces the text;
        /// if that text equals the "not selected" translation for the current language, looked up
        /// on each call, null is returned instead. This way the placeholder caption is never shown
        /// as a value.
        /// </summary>
        private void TuneDisplayText(ComboboxFrame frame)
        {
            var defaultGetDisplayText = frame.GetDisplayText;

            frame.GetDisplayText = (text) =>
            {
                var displayText = defaultGetDisplayText(text);
                return displayText == LanguagePackExtentionMessage.Translate(Language, TranslationKey.Monitoring_NewCustomer_NotSelected) ? null : displayText;
            };
        }
        /// <summary>
        /// Resolved from the service locator on each access rather than cached.
        /// </summary>
        private ILanguagePack Language => Service<ILanguageService>.GetInstance().CurrentLanguage;
    }
}
