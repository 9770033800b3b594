/*
 * Builds the check-in result page for a visitor: reservation details, optional comments and a
 * status shown through indicators with a localized message. The first constructor pulls the
 * details from a position and a line and passes them to the second. The second fills the frames,
 * hides empty sections and picks indicators, message and buttons from the check-in type. The two
 * callbacks are stored for the binding controller to call on close or accept.
 */
using System;
using Beacons.Core.Languages;
using Beacons.Core.Servicies;
using Beacons.Core.ViewModels._common;
using EnCore;
using EnCore.Presentation;
using EnCore.Presentation.Frames;

namespace Beacons.Core.ViewModels.CheckInPage
{
	public class CheckInPageVM : PageVM
	{
		public MultiLanguageLabel Group { get; } = new MultiLanguageLabel
		{ Key = TranslationKey.Monitoring_SimpleMultiVisitorsCheckpoint_Group };

		public MultiLanguageNumericLabel PersonsCount { get; } = new MultiLanguageNumericLabel
		{
			SingleKey = Languages.TranslationKey.Monitoring_ShopMonitoringPage_SinglePerson,
			MultiKey = Languages.TranslationKey.Monitoring_ShopMonitoringPage_MultiPersons
		};

		public MultiLanguageLabel TimeRange { get; } = new MultiLanguageLabel
		{ Key = Languages.TranslationKey.Monitoring_VisitorInfo_TimeSlot };

		public TextFrame ReservedTimeSlot { get; } = new TextFrame();

		public MultiLanguageLabel ReservationCodeText { get; } = new MultiLanguageLabel
		{ Key = Languages.TranslationKey.Monitoring_SimpleMultiVisitorsCheckpoint_ReservationCode };

		public TextFrame Code { get; } = new TextFrame();

		public TextFrame AdditionalInfoName { get; } = new TextFrame();
		public TextFrame AdditionalInfoValue { get; } = new TextFrame();

		public MultiLanguageLabel CommentText { get; } = new MultiLanguageLabel
		{ Key = Languages.TranslationKey.Monitoring_SelectAppoinmentDateTime_Comments };
		public TextFrame Comment { get; } = new TextFrame();
		public MultiLanguageLabel StaffCommentText { get; } = new MultiLanguageLabel
		{ Key = Languages.TranslationKey.Monitoring_SelectAppoinmentDateTime_InternalComments};
		public TextFrame StaffComment { get; } = new TextFrame();

		/// <summary>
		/// Created in the constructor; for each of the four handled types the switch below makes
		/// exactly one of the three indicators exist.
		/// </summary>
		public IndicatorFrame TooLateIconIndicator { get; private set; }
		public IndicatorFrame TooEarlyIndicator { get; private set; }

		public IndicatorFrame OnTimeIndicator { get; private set; }

		public MultiLanguageLabel Message { get; private set; }

		public MultiLanguageButton AcceptAnywayButton { get; private set; }
		public MultiLanguageButton CloseButton { get; private set; }

		internal Action OnClosed { get; private set; }
		internal Action OnAccepted { get; private set; }

		/// <summary>
		/// Takes the person count, reservation code and comments from the position data. The
		/// additional field's name comes from the line, and the time string comes from the position
		/// for that line.
		/// </summary>
		public CheckInPageVM(CheckInType type, Action onCancel, Action onContinue, IPosition position, Models.LineDTO line, Int32? minutes = null)
			: this(type, onCancel, onContinue, position.PositionData.RegisteredPersonsQuantity, position.GetTimeString(line),
				position.PositionData.ReservationCode, line.AdditionalFieldName, position.PositionData.AdditionalFieldValue,
				position.PositionData.Comment, position.PositionData.StaffComment, minutes)
		{
		}

		public CheckInPageVM(CheckInType type, Action onCancel, Action onContinue, 
			int persons, String timeSlot, String code, String addInfoName = null,
			String addInfoValue = null, String comment = null, string staffComment = null, Int32? minutes = null)
		{
			OnClosed = onCancel;
			OnAccepted = onContinue;

			TooLateIconIndicator = new IndicatorFrame();
			TooEarlyIndicator = new IndicatorFrame();
			OnTimeIndicator = new IndicatorFrame();

			Message = new MultiLanguageLabel();

			AcceptAnywayButton = new MultiLanguageButton
			{
				Key = TranslationKey.Monitoring_CheckInPage_AcceptAnyway
			};

			CloseButton = new MultiLanguageButton
			{
				Key = TranslationKey.Monitoring_CheckInPage_Close
			};

			PersonsCount.Parameters = new Object[]
			{
				persons
			};

			ReservedTimeSlot.Text = timeSlot;

			Code.Text = code;

			AdditionalInfoName.Text = addInfoName;
			AdditionalInfoValue.Text = addInfoValue;

			AdditionalInfoValue.SetHidden(
				AdditionalInfoValue.Text.IsNullOrEmpty());

			// The name is hidden based on whether the value is empty. A field that has a name but
			// no value therefore shows neither the name nor the value.
			AdditionalInfoName.SetHidden(
				AdditionalInfoValue.Text.IsNullOrEmpty());

			Comment.Text = comment;

			Comment.SetHidden(
				Comment.Text.IsNullOrEmpty());

			// The caption and the text are hidden together when the comment is null or empty; the
			// staff comment below follows the same rule.
			CommentText.SetHidden(
				Comment.Text.IsNullOrEmpty());

			StaffComment.Text = staffComment;

			StaffComment.SetHidden(
				StaffComment.Text.IsNullOrEmpty());

			StaffCommentText.SetHidden(
				StaffComment.Text.IsNullOrEmpty());

			switch (type)
			{
				// Early and Late read minutes.Value, so callers must pass minutes for these types.
				// The value is formatted as an hour string for the message.
				case CheckInType.Early:
					TooLateIconIndicator.Exists = false;
					TooEarlyIndicator.Exists = true;
					OnTimeIndicator.Exists = false;
					Message.Key = TranslationKey.Monitoring_CheckInPage_MessageToEarly;

					Message.Parameter = minutes.Value.MinutesToHourString();
					break;
				case CheckInType.OnTime:
					TooLateIconIndicator.Exists = false;
					TooEarlyIndicator.Exists = false;
					OnTimeIndicator.Exists = true;

					// On time hides both buttons. The binding controller closes this page on its
					// own when the on-time indicator exists.
					AcceptAnywayButton.Hide();
					CloseButton.Hide();

					Message.Key = TranslationKey.Monitoring_CheckInPage_MessageOnTime;
					break;
				case CheckInType.Late:
					TooLateIconIndicator.Exists = true;
					TooEarlyIndicator.Exists = false;
					OnTimeIndicator.Exists = false;
					Message.Key = TranslationKey.Monitoring_CheckInPage_MessageTooLate;

					Message.Parameter = minutes.Value.MinutesToHourString();
					break;

				// In service also turns on the on-time indicator, which makes the binding
				// controller schedule an automatic close. It keeps both buttons and relabels
				// accept with the yes-button text.
				case CheckInType.InService:
					TooLateIconIndicator.Exists = false;
					TooEarlyIndicator.Exists = false;
					OnTimeIndicator.Exists = true;
					Message.Key = TranslationKey.Monitoring_CheckInPage_FinishService;
					AcceptAnywayButton.Key = TranslationKey
						.Monitoring_MultiVisitorsCheckpoint_NextGroupQuestion_YesButtonText;
					break;
			}

			// Called once Key and Parameter are final for the chosen type.
			Message.UpdateText();
		}
	}
}
