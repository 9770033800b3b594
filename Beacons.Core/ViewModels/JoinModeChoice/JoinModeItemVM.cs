/*
 * Maps a join mode to the translation key of its list label. ScreenCall, NfcCard and PaperTicket
 * share the screen label, and any other mode leaves the label's Key unset.
 */
using Beacons.Core.Languages;
using Beacons.Core.Servicies;
using Beacons.Core.ViewModels._common;
using EnCore.Presentation;

namespace Beacons.Core.ViewModels.JoinModeChoice
{
    public class JoinModeItemVM : ItemVM
    {
        public MultiLanguageLabel Name { get; private set; }
        /// <summary>
        /// Kept so the click handler knows which mode was chosen, because the label alone does not
        /// tell the three screen-type modes apart.
        /// </summary>
        internal LineJoinMode JoinMode { get; private set; }

        public JoinModeItemVM(LineJoinMode joinMode)
        {
            JoinMode = joinMode;

            Name = new MultiLanguageLabel();
            switch (joinMode)
            {
                case LineJoinMode.Email:
                    Name.Key = TranslationKey.JoinModeChoice_Email;
                    break;
                case LineJoinMode.Sms:
                    Name.Key = TranslationKey.JoinModeChoice_SMS;
                    break;
                case LineJoinMode.ScreenCall:
                case LineJoinMode.NfcCard:
                case LineJoinMode.PaperTicket:
                    Name.Key = TranslationKey.JoinModeChoice_Screen;
                    break;
            }
        }
    }
}
