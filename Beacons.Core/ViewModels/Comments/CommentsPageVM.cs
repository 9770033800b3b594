/*
 * Holds a visitor's earlier joining choices while it shows a title, a free-text comment editor,
 * and OK and Ignore buttons. The constructor copies the line, join mode, names, language, visitor
 * count, service ids and optional time slot into internal properties so that later steps can read
 * them. It then builds the frames. The label and the buttons carry translation keys, whereas the
 * editor hint is translated once, at construction, from the current language. No button actions
 * are set here.
 */
using Beacons.Core.Languages;
using Beacons.Core.Servicies;
using Beacons.Core.ViewModels._common;
using EnCore;
using EnCore.Presentation;
using EnCore.Presentation.Frames;
using System;

namespace Beacons.Core.ViewModels.Comments
{
    public class CommentsPageVM : PageVM
    {
        #region Properties

        public MultiLanguageLabel Title { get; private set; }
        public TextEditorFrame Comment { get; private set; }
        public MultiLanguageButton OkButton { get; private set; }
        public MultiLanguageButton IgnoreButton { get; private set; }

        #region Availability

        internal ILine Line { get; private set; }

        internal string Name { get; private set; }

        internal string Surname { get; private set; }

        internal string Language { get; private set; }

        internal int Visitors { get; private set; }

        internal long[] ServicesIds { get; private set; }

        internal LineJoinMode JoinMode { get; private set; }

        /// <summary>
        /// Null when no time slot was picked; the new-visitor controller passes default(long?) on
        /// every path that opens this page.
        /// </summary>
        internal long? TimeSlotId { get; private set; }

        #endregion

        #endregion

        public CommentsPageVM(ILine line, LineJoinMode joinMode, string name, string surname, string language, int visitors, long[] servicesIds, long? timeSlotId = null)
        {
            Line = line;
            Name = name;
            Surname = surname;
            Language = language;
            Visitors = visitors;
            ServicesIds = servicesIds;
            JoinMode = joinMode;
            TimeSlotId = timeSlotId;

            Title = new MultiLanguageLabel
            {
                Key = TranslationKey.Comment_Title
            };

            Comment = new TextEditorFrame
            {
                Hint = LanguagePackExtentionMessage.Translate(CurrentLanguage, TranslationKey.Comment_Description)
            };

            // The OK button reuses the translation key of the monitoring error dialog's OK.
            OkButton = new MultiLanguageButton
            {
                Key = TranslationKey.Monitoring_Error_Ok
            };

            IgnoreButton = new MultiLanguageButton
            {
                Key = TranslationKey.Comment_Ignore
            };
        }

        private ILanguagePack CurrentLanguage => Service<ILanguageService>.GetInstance().CurrentLanguage;
    }
}
