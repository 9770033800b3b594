/*
 * Shows one visitor's reservation at the checkpoint and the accept or decline choice for it. The
 * constructor fixes line-wide settings: chat button visibility and the additional field name. Each
 * UpdateVisitorPanel call rebinds both buttons' actions and fills the data, either from a position
 * object or from raw reservation values. It then calls UpdateVisitorPanelButtons to pick the
 * indicator, message and buttons for the check-in type. Every call replaces the previous Execute
 * actions, so a tap only ever acts on the most recent visitor.
 */
using EnCore.Presentation.Frames;
using System;
using Beacons.Core.Languages;
using Beacons.Core.Models;
using Beacons.Core.ViewModels._common;

namespace Beacons.Core.ViewModels.SimpleMultiVisitorsCheckpointPage
{
    public class VisitorPanelFrame : Frame
    {

        public IndicatorFrame TooLateIconIndicator { get; private set; }
        public IndicatorFrame TooEarlyIndicator { get; private set; }
        public IndicatorFrame OnTimeIndicator { get; private set; }

        public MultiLanguageLabel TimeMessage { get; private set; }

        public TextFrame ReservedTimeSlot { get; private set; }

        public TextFrame PersonsCount { get; } = new TextFrame();

        public TextFrame Code { get; private set; }

        public TextFrame AdditionalInfoName { get; } = new TextFrame();
        public TextFrame AdditionalInfoValue { get; } = new TextFrame();

        public MultiLanguageLabel CommentText { get; } = new MultiLanguageLabel()
        {
            Key = TranslationKey.Monitoring_SelectAppoinmentDateTime_Comments
        };

        public TextFrame Comment { get; } = new TextFrame();

        public MultiLanguageLabel StaffCommentText { get; } = new MultiLanguageLabel()
        {
            Key = TranslationKey.Monitoring_SelectAppoinmentDateTime_InternalComments
        };

        public TextFrame StaffComment { get; } = new TextFrame();

        public TextFrame Name { get; } = new TextFrame();

        public ValueFrame<LanguageKey> Language { get; } = new ValueFrame<LanguageKey>();

        public MultiLanguageButton AcceptButton { get; private set; }

        public MultiLanguageButton DeclineButton { get; private set; }
        public MultiLanguageButton ChatButton { get; private set; }

        internal LineDTO Line { get; private set; }

        public VisitorPanelFrame(LineDTO line)
        {
            Line = line;
            TooLateIconIndicator = new IndicatorFrame();
            TooEarlyIndicator = new IndicatorFrame();
            OnTimeIndicator = new IndicatorFrame();
            TimeMessage = new MultiLanguageLabel();
            ReservedTimeSlot = new TextFrame();
            Code = new TextFrame();

            AcceptButton = new MultiLanguageButton()
            {
                Key = TranslationKey.Monitoring_CheckInPage_AcceptAnyway
            };

            DeclineButton = new MultiLanguageButton()
            {
                Key = TranslationKey.Monitoring_SimpleMultiVisitorsCheckpoint_Decline,
            };

            ChatButton = new MultiLanguageButton()
            {
                Key = TranslationKey.PositionAction_OpenChat,
            };

            // The chat button is hidden once here when the line lacks chat; no later update shows
            // it again.
            if (!Line.SupportsChat)
                ChatButton.Hide();

            // The field name belongs to the line, not the visitor, so it is set once; whether it
            // is visible is decided per visitor from the value.
            AdditionalInfoName.Text = Line.AdditionalFieldName;


        }

        /// <summary>
        /// Copies a position's data into the text frames. Each optional label and value pair
        /// (additional info, comment, staff comment) and the name is shown or hidden depending on
        /// whether its text is empty.
        /// </summary>
        public void UpdateVisitorData(Servicies.IPosition position)
        {

            PersonsCount.Text = position.PositionData.RegisteredPersonsQuantity.ToString();

            // The reserved slot appears only when both interval ends are set; its text comes from
            // the position's own formatting with the line.
            if (position.PositionData.PostponedCallIntervalBegin != null && position.PositionData.PostponedCallIntervalEnd != null)
            {
                ReservedTimeSlot.ShowAndEnable();
                ReservedTimeSlot.Text = position.GetTimeString(Line);
            }
            else
                ReservedTimeSlot.Hide();

            Code.Text = position.PositionData.ReservationCode;

            AdditionalInfoValue.Text = position.PositionData.AdditionalFieldValue;

            Comment.Text = position.PositionData.Comment;

            StaffComment.Text = position.PositionData.StaffComment;

            // Label and value both hide when the value is null or empty, so a field name is never
            // shown without a value.
            AdditionalInfoName.SetHidden(string.IsNullOrEmpty(AdditionalInfoValue.Text));
            AdditionalInfoValue.SetHidden(string.IsNullOrEmpty(AdditionalInfoValue.Text));
            Comment.SetHidden(string.IsNullOrEmpty(Comment.Text));
            CommentText.SetHidden(string.IsNullOrEmpty(Comment.Text));
            StaffComment.SetHidden(string.IsNullOrEmpty(StaffComment.Text));
            StaffCommentText.SetHidden(string.IsNullOrEmpty(StaffComment.Text));

            Name.Text = position.PositionData.GetCustomerName();
            // IsNullOrWhiteSpace also covers null and empty, so a name made only of spaces is
            // hidden as well.
            Name.SetHidden(string.IsNullOrEmpty(Name.Text) || string.IsNullOrWhiteSpace(Name.Text));

            // Parsing ignores case, so "en" and "EN" both match En; any unparsable text, including
            // null, falls back to En.
            if (Enum.TryParse(position.PositionData.Language, true, out LanguageKey output))
            {
                Language.Value = output;
            }
            else
            {
                Language.Value = LanguageKey.En;
            }
        }


        /// <summary>
        /// This overload works from a position object. On accept, an InService visitor finishes
        /// service at the checkpoint and any other type registers the position, and both then hide
        /// the panel. Both buttons are hidden before the call is made.
        /// </summary>
        public void UpdateVisitorPanel(Servicies.IPosition position, CheckInType type, long checkpointId, int? minutes = null)
        {


            AcceptButton.Execute = () =>
            {
                AcceptButton.Hide(); DeclineButton.Hide();
                if (type == CheckInType.InService)
                {
                    position.FinishService(checkpointId);
                }
                else
                {
                    position.RegisterPosition(checkpointId);
                }
                this.Hide();

            };

            // Declining only hides the panel; nothing is sent.
            DeclineButton.Execute = () =>
            {
                this.Hide();
            };

            UpdateVisitorData(position);
            UpdateVisitorPanelButtons(type, minutes);

        }

        /// <summary>
        /// This overload works from raw reservation values. Accept always registers through the
        /// application whatever the type, passing the line id parsed as a long. Name, comments and
        /// the additional value are hidden because this path has none of them.
        /// </summary>
        public void UpdateVisitorPanel(long positionId, DateTime positionStartTime, DateTime positionStopTime, string code, int visitorsCount, CheckInType type, long checkpointId, int? minutes = null)
        {


            AcceptButton.Execute = () =>
            {
                AcceptButton.Hide(); DeclineButton.Hide();
                Application.RegisterPosition(positionId, code, checkpointId, long.Parse(Line.Id));
                this.Hide();
            };

            DeclineButton.Execute = () =>
            {
                this.Hide();
            };

            PersonsCount.Text = visitorsCount.ToString();
            // Both ends are shifted by the line's hour offset, e.g. 09:00 and 10:00 UTC with
            // offset 1 give "10:00 - 11:00".
            ReservedTimeSlot.Text = positionStartTime.AddHours(Line.TimeZoneOffset).ToString("HH:mm") + " - " + positionStopTime.AddHours(Line.TimeZoneOffset).ToString("HH:mm");
            ReservedTimeSlot.ShowAndEnable();
            Code.Text = code;

            AdditionalInfoName.Hide();
            AdditionalInfoValue.Hide();
            CommentText.Hide();
            Comment.Hide();
            StaffCommentText.Hide();
            StaffComment.Hide();
            Name.Hide();


            UpdateVisitorPanelButtons(type, minutes);

        }

        /// <summary>
        /// Turns on exactly one of the three indicators and sets the message for the check-in type.
        /// Early and Late read minutes.Value, which throws when minutes is null, so callers must
        /// pass it for those types. OnTime hides both buttons and leaves the previous message
        /// parameter in place. InService reuses the on-time indicator with a finish-service message
        /// and a yes button. Any other value changes nothing.
        /// </summary>
        public void UpdateVisitorPanelButtons(CheckInType type, int? minutes = null)
        {
            switch (type)
            {
                case CheckInType.Early:
                    this.TooLateIconIndicator.Exists = false;
                    this.TooEarlyIndicator.Exists = true;
                    this.OnTimeIndicator.Exists = false;
                    this.TimeMessage.Key = TranslationKey.Monitoring_CheckInPage_MessageToEarly;
                    this.TimeMessage.Parameter = Converters.WaitingTimeDisplayText(minutes.Value);
                    this.AcceptButton.Key = TranslationKey.Monitoring_CheckInPage_AcceptAnyway;
                    this.AcceptButton.ShowAndEnable();
                    this.DeclineButton.ShowAndEnable();

                    break;
                case CheckInType.OnTime:
                    this.TooLateIconIndicator.Exists = false;
                    this.TooEarlyIndicator.Exists = false;
                    this.OnTimeIndicator.Exists = true;
                    this.TimeMessage.Key = TranslationKey.Monitoring_CheckInPage_MessageOnTime;
                    this.AcceptButton.Hide();
                    this.DeclineButton.Hide();
                    break;
                case CheckInType.Late:
                    this.TooLateIconIndicator.Exists = true;
                    this.TooEarlyIndicator.Exists = false;
                    this.OnTimeIndicator.Exists = false;
                    this.TimeMessage.Key = TranslationKey.Monitoring_CheckInPage_MessageTooLate;
                    this.TimeMessage.Parameter = Converters.WaitingTimeDisplayText(minutes.Value);
                    this.AcceptButton.Key = TranslationKey.Monitoring_CheckInPage_AcceptAnyway;
                    this.AcceptButton.ShowAndEnable();
                    this.DeclineButton.ShowAndEnable();
                    break;
                case CheckInType.InService:
                    this.TooLateIconIndicator.Exists = false;
                    this.TooEarlyIndicator.Exists = false;
                    this.OnTimeIndicator.Exists = true;
                    this.TimeMessage.Key = TranslationKey.Monitoring_CheckInPage_FinishService;
                    this.AcceptButton.Key = TranslationKey.Monitoring_MultiVisitorsCheckpoint_NextGroupQuestion_YesButtonText;
                    this.AcceptButton.ShowAndEnable();
                    this.DeclineButton.ShowAndEnable();
                    break;
                default:
                    break;
            }
        }




    }
}
