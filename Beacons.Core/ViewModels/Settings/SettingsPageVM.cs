/*
 * Builds every frame of the settings page: the title, the language selector with its hint, five
 * labelled sound editors, a reset button, and the proxy checkbox with its panel. Only the proxy
 * checkbox and panel read stored values here. The language list and the sound editors' texts start
 * empty, and the page's controllers fill or handle them. Each frame is created once and cannot be
 * replaced from outside, since every setter is private.
 */
using Beacons.Core.Languages;
using Beacons.Core.ViewModels._common;
using EnCore.Presentation;
using EnCore.Presentation.Frames;
using Beacons.Core.Servicies;

namespace Beacons.Core.ViewModels.Settings
{
    public class SettingsPageVM : PageVM
    {
        public MultiLanguageLabel Title { get; private set; }
        public SelectorFrame<ILanguage> LanguageItems { get; private set; }
        public MultiLanguageLabel LanguageHint { get; private set; }
        public MultiLanguageLabel AlertSoundText { get; private set; }
        public MultiLanguageTextEditorFrame AlertSound { get; private set; }
        public MultiLanguageLabel OnTimeSoundText { get; private set; }
        public MultiLanguageTextEditorFrame OnTimeSound { get; private set; }
        public MultiLanguageLabel LateSoundText { get; private set; }
        public MultiLanguageTextEditorFrame LateSound { get; private set; }
        public MultiLanguageLabel InAdvanceSoundText { get; private set; }
        public MultiLanguageTextEditorFrame InAdvanceSound { get; private set; }
        public MultiLanguageLabel ErrorSoundText { get; private set; }
        public MultiLanguageTextEditorFrame ErrorSound { get; private set; }
        public MultiLanguageButton SwitchToDefaultButton { get; private set; }
        public MultiLanguageLabel UseProxyText { get; private set; }
        public CheckBoxFrame UseProxyCheckBox { get; private set; }
        public ProxyPanelFrame ProxyPanel { get; private set; }

        public SettingsPageVM()
        {
            Title = new MultiLanguageLabel
            {
                Key = TranslationKey.Settings_Title
            };
            // Starts with no options; LanguageController fills it and sets the selected index.
            LanguageItems = new SelectorFrame<ILanguage>();
            LanguageHint = new MultiLanguageLabel
            {
                Key = TranslationKey.Monitoring_LoginPage_Language
            };
            // Each sound label is paired with an editor. The label key names the sound, while
            // every editor carries the same Settings_ByDefault key whatever sound it edits.
            AlertSoundText = new MultiLanguageLabel
            {
                Key = TranslationKey.Settings_MonitoringAlert
            };
            // In the binding controller, AlertSound, OnTimeSound, LateSound, InAdvanceSound and
            // ErrorSound map to SoundType MonitoringAlert, OnTime, Late, InAdvance and Error. An
            // empty text in one of them removes the stored entry for that type.
            AlertSound = new MultiLanguageTextEditorFrame
            {
                Key = TranslationKey.Settings_ByDefault
            };
            OnTimeSoundText = new MultiLanguageLabel
            {
                Key = TranslationKey.Settings_InTimePosition
            };
            OnTimeSound = new MultiLanguageTextEditorFrame
            {
                Key = TranslationKey.Settings_ByDefault
            };
            LateSoundText = new MultiLanguageLabel
            {
                Key = TranslationKey.Settings_LatePosition
            };
            LateSound = new MultiLanguageTextEditorFrame
            {
                Key = TranslationKey.Settings_ByDefault
            };
            InAdvanceSoundText = new MultiLanguageLabel
            {
                Key = TranslationKey.Settings_InAdvancePosition
            };
            InAdvanceSound = new MultiLanguageTextEditorFrame
            {
                Key = TranslationKey.Settings_ByDefault
            };
            ErrorSoundText = new MultiLanguageLabel
            {
                Key = TranslationKey.Settings_ErrorPosition
            };
            ErrorSound = new MultiLanguageTextEditorFrame
            {
                Key = TranslationKey.Settings_ByDefault
            };
            SwitchToDefaultButton = new MultiLanguageButton
            {
                Key = TranslationKey.Settings_ResetToDefaultSounds
            };
            UseProxyText = new MultiLanguageLabel
            {
                Key = TranslationKey.Monitoring_LoginPage_UseProxy
            };
            // Takes the stored proxy flag, so the checkbox reopens in its saved state;
            // ProxyController then shows or hides ProxyPanel from it.
            UseProxyCheckBox = new CheckBoxFrame
            {
                Checked = AppSettings.UseProxy
            };
            ProxyPanel = new ProxyPanelFrame();
        }
    }
}
