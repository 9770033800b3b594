/*
 * Page model for the current shop's appointments: a title from the shop name, a line selector with
 * its label, a date with its label, an add button, the appointment list and two loading
 * indicators. The page indicator starts on and the list starts hidden, so the page shows only
 * loading until a controller fills the lines and reveals the list.
 */
using Beacons.Core.Languages;
using Beacons.Core.Servicies;
using Beacons.Core.ViewModels._common;
using EnCore.Presentation;
using EnCore.Presentation.Frames;
using System;
using System.Collections.ObjectModel;

namespace Beacons.Core.ViewModels.AppointmentsPage
{
    public class AppointmentsPageVM : PageVM
    {
        public TextFrame Title { get; private set; }
        public MultiLanguageLabel Line { get; private set; }
        public SelectorFrame<ILine> Lines { get; private set; }
        public MultiLanguageLabel DateText { get; private set; }
        public ValueFrame<DateTime> Date { get; private set; }
        public MultiLanguageButton AddAppointment { get; private set; }
        public ListFrame<AppointmentItemVM> Items { get; private set; }
        public IndicatorFrame LoadingIndicator { get; private set; }
        public IndicatorFrame AppointmentsLoadingIndicator { get; private set; }

        public AppointmentsPageVM()
        {
            Title = new TextFrame() { Text = Application.CurrentShop.ShopData.Name };
            Line = new MultiLanguageLabel() { Key = TranslationKey.Monitoring_Appoinments_Line };
            // Starts with an empty option collection for the controller to fill.
            Lines = new SelectorFrame<ILine>()
            {
                Items = new ObservableCollection<SelectorOption<ILine>>()
            };
            DateText = new MultiLanguageLabel() { Key = TranslationKey.Monitoring_Appoinments_Date };
            // Starts at the current local time; shown as day, abbreviated month and four-digit
            // year, though Value keeps the time part.
            Date = new ValueFrame<DateTime>()
            {
                Value = DateTime.Now,
                ValueToString = (date) => date.ToString("dd MMM yyyy")
            };
            AddAppointment = new MultiLanguageButton() { Key = TranslationKey.Monitoring_Appoinments_AddAppointment };
            Items = new ListFrame<AppointmentItemVM>();
            Items.Hide();
            LoadingIndicator = new IndicatorFrame() { Exists = true };
            AppointmentsLoadingIndicator = new IndicatorFrame();
        }
    }
}
