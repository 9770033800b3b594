/*
 * Builds the view models for choosing the customer of a new appointment. The page holds a
 * phone-number editor, a customer list with its loading indicator, and buttons to add a customer
 * or create the appointment. It also keeps the line, service ids, comments, date, time and visitor
 * count passed in from the date-and-time step in internal properties that only its constructor
 * sets. Each customer row owns a detail panel that starts hidden.
 */
using Beacons.Core.Languages;
using Beacons.Core.Models;
using Beacons.Core.Servicies;
using Beacons.Core.ViewModels._common;
using EnCore;
using EnCore.Presentation;
using EnCore.Presentation.Frames;
using System;
using System.Collections.ObjectModel;

namespace Beacons.Core.ViewModels.SelectAppointmentCustomerPage
{
	/// <summary>
	/// List row for one customer. Its frames are filled once from the DTO in the constructor and
	/// are not refreshed if the DTO changes later.
	/// </summary>
	public class CustomerItemVM : EnCore.Presentation.ItemVM
	{
		public EnCore.Presentation.Frames.TextFrame PhoneNumber {get; private set;}
		public EnCore.Presentation.Frames.TextFrame FullName {get; private set;}
		public FullCustomerInfoPanelFrame CustomerInfoPanel {get; private set;}

		internal CustomerDTO Customer {get; set;}

		public CustomerItemVM(CustomerDTO customer)
		{
			Customer = customer;
			PhoneNumber = new EnCore.Presentation.Frames.TextFrame() { Text = Customer.PhoneNumber };
			// C# concatenation treats a null part as empty, so a null last name gives e.g. "Ann "
			// with a trailing space rather than an exception.
			FullName = new EnCore.Presentation.Frames.TextFrame() { Text = Customer.FirstName + " " + Customer.LastName };
			CustomerInfoPanel = new FullCustomerInfoPanelFrame(Customer);
            // The detail panel is built for every row but starts hidden, so only the phone and
            // name show until the panel is shown.
            CustomerInfoPanel.Hide();
		}
	}

	/// <summary>
	/// Captioned gender and email fields for one customer, filled once at construction. Captions
	/// come from translation keys and values are plain text.
	/// </summary>
	public class FullCustomerInfoPanelFrame : EnCore.Presentation.Frames.Frame
	{
        public MultiLanguageLabel GenderText { get; private set; }
        public EnCore.Presentation.Frames.TextFrame Gender { get; private set; }
        public MultiLanguageLabel EmailText { get; private set; }
		public EnCore.Presentation.Frames.TextFrame Email { get; private set; }

		public FullCustomerInfoPanelFrame(CustomerDTO customer)
		{
			GenderText = new MultiLanguageLabel() { Key = TranslationKey.Monitoring_NewCustomer_Gender };
			Gender = new EnCore.Presentation.Frames.TextFrame() { Text = ConvertGender(customer.Gender) };
            EmailText = new MultiLanguageLabel() { Key = TranslationKey.Monitoring_Appoinments_Email };
			Email = new EnCore.Presentation.Frames.TextFrame() { Text = customer.Email };
			// When the email is null or empty, its caption and value are hidden together so no
			// blank row appears.
			if (customer.Email.IsNullOrEmpty())
			{
				EmailText.Hide();
				Email.Hide();
			}
		}

		/// <summary>
		/// Maps the numeric gender to a translated word. 0 gives the male text, and any other
		/// value, such as 1 or -1, gives the female text.
		/// </summary>
		private string ConvertGender(int gender)
		{
			if (gender == 0)
			{
				return Language.Translate(TranslationKey.Monitoring_NewCustomer_Male);
            }
            return Language.Translate(TranslationKey.Monitoring_NewCustomer_Female);
        }

		private ILanguagePack Language
		{
			get { return System.Service<ILanguageService>.GetInstance().CurrentLanguage; }
		}
	}

	public class SelectAppointmentCustomerPageVM : EnCore.Presentation.PageVM
	{
		public EnCore.Presentation.Frames.TextFrame Title { get; private set; }
		public MultiLanguageTextEditorFrame PhoneNumber { get; private set; }
		public ListFrame<CustomerItemVM> Customers { get; private set; }
		public MultiLanguageButton NewCustomerButton { get; private set; }
		public MultiLanguageButton CreateAppointmentButton { get; private set; }
		public IndicatorFrame CustomersLoadingIndicator { get; private set; }

		internal string Comment { get; private set; }
		internal string InternalComment { get; private set; }
		internal ILine Line { get; private set; }
		internal long[] ServicesIds { get; private set; }
		internal ServiceDateTimeDTO ServiceDate { get; private set; }
		internal ServiceTimeDTO ServiceTime { get; private set; }
        internal int Visitors { get; private set; }

        public SelectAppointmentCustomerPageVM(ILine line, long[] servicesIds, string comment, string internatComment, ServiceDateTimeDTO date, ServiceTimeDTO time, int visitors)
		{
			Comment = comment;
			InternalComment = internatComment;
			Line = line;
			ServicesIds = servicesIds;
			ServiceDate = date;
			ServiceTime = time;
            Visitors = visitors;
			Title = new EnCore.Presentation.Frames.TextFrame() { Text = line.LineData.Name };
			PhoneNumber = new MultiLanguageTextEditorFrame() { Key = TranslationKey.Monitoring_SelectAppoinmentCustomer_PhoneNumber };
			// The list starts with an empty collection, so rows can be added to DataSource without
			// replacing it.
			Customers = new ListFrame<CustomerItemVM>() { DataSource = new ObservableCollection<CustomerItemVM>() };
			NewCustomerButton = new MultiLanguageButton() { Key = TranslationKey.Monitoring_SelectAppoinmentCustomer_NewCustomer };
			CreateAppointmentButton = new MultiLanguageButton() { Key = TranslationKey.Monitoring_SelectAppoinmentCustomer_Create };
			CustomersLoadingIndicator = new IndicatorFrame();
		}
	}
}
