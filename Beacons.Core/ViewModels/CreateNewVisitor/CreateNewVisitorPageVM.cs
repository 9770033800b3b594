/*
 * Builds the new-visitor form for a line: a title chosen by the line's monitoring mode, name and
 * surname editors with voice-recognition commands, language and visitor-count lists, a group
 * caption, and an add button that starts disabled. The lists stay empty here. The binding
 * controller fills them, wires every command and enables the button once both names are entered.
 */
using System;
using Beacons.Core.Languages;
using Beacons.Core.Servicies;
using Beacons.Core.ViewModels._common;
using EnCore;
using EnCore.Presentation;
using EnCore.Presentation.Frames;

namespace Beacons.Core.ViewModels.CreateNewVisitor
{
    public class CreateNewVisitorPageVM : PageVM
    {
        #region Properties

        public MultiLanguageLabel Title { get; private set; }
        public MultiLanguageTextEditorFrame Name { get; private set; }
        public CommandFrame StartVoiceRecognitionOfName { get; private set; }
        public MultiLanguageTextEditorFrame SurName { get; private set; }
        public CommandFrame StartVoiceRecognitionOfSurname { get; private set; }
        public ListFrame<LanguageItemVM> Languages { get; private set; }
        public ListFrame<NumberItemVM> Numbers { get; private set; }
        public TextFrame Group { get; } = new TextFrame();
        public MultiLanguageButton CreateNewVisitorButton { get; private set; }
        /// <summary>
        /// Assigned by the binding controller, which points it at the same handler as the add
        /// button.
        /// </summary>
        public Action ShowEnterPhoneNumberPageIfNeeded { get; internal set; }

        internal ILine Line { get; private set; }

        #endregion

        public CreateNewVisitorPageVM(ILine line)
        {
            Line = line;

            // NightClub monitoring gets its own title; every other mode uses the checkpoint title.
            Title = new MultiLanguageLabel
            {
                Key = Line.LineData.MonitoringMode.ToLineMonitoringMode() == LineMonitoringMode.NightClub
                    ? TranslationKey.NightClub_NewVisitor_Title
                    : TranslationKey.Checkpoint_NewVisitor_Title
            };

            Name = new MultiLanguageTextEditorFrame
            {
                Key = TranslationKey.Monitoring_Appoinments_Name
            };

            StartVoiceRecognitionOfName = new CommandFrame();

            SurName = new MultiLanguageTextEditorFrame
            {
                Key = TranslationKey.Monitoring_NewCustomer_LastName
            };

            StartVoiceRecognitionOfSurname = new CommandFrame();

            Languages = new ListFrame<LanguageItemVM>();

            CreateNewVisitorButton = new MultiLanguageButton
            {
                Key = TranslationKey.Monitoring_MultiVisitorsCheckpoint_AddVisitor
            };
            CreateNewVisitorButton.ShowButDisable();

            // The line's participants caption is used when present; a null or empty template falls
            // back to the translated group caption.
            Group.Text = Line?.LineData?.LineParticipantsCaptionTemplate;
            if (Group.Text.IsNullOrEmpty())
                Group.Text = LanguagePackExtentionMessage.Translate(Language, TranslationKey.Monitoring_SimpleMultiVisitorsCheckpoint_Group);

            Numbers = new ListFrame<NumberItemVM>();
            // When the line does not manage participant counts, the caption and the count list are
            // hidden, and the controller keeps its default of one visitor.
            if (!line.LineData.ManageParticipantsNumber)
            {
                Group.Hide();
                Numbers.Hide();
            }
        }

        private ILanguagePack Language => Service<ILanguageService>.GetInstance().CurrentLanguage;
    }
}
