/*
 * Groups the four proxy editors (address, port, login and password), each labelled by its
 * translation key and preloaded from AppSettings.
 */
using Beacons.Core.Languages;
using Beacons.Core.ViewModels._common;
using EnCore.Presentation.Frames;

namespace Beacons.Core.ViewModels.Settings
{
    public class ProxyPanelFrame : Frame
    {
        public MultiLanguageTextEditorFrame Address { get; private set; }
        public MultiLanguageTextEditorFrame Port { get; private set; }
        public MultiLanguageTextEditorFrame Login { get; private set; }
        public MultiLanguageTextEditorFrame Password { get; private set; }
        
        /// <summary>
        /// The stored values are read once, here at construction, so later changes to AppSettings
        /// appear only in a newly built panel. Edits made in these editors are written back by
        /// ProxyController.
        /// </summary>
        public ProxyPanelFrame()
        {
            Address = new MultiLanguageTextEditorFrame
            {
                Key = TranslationKey.Monitoring_LoginPage_ProxyAddress,
                Text = AppSettings.ProxyAddress
            };
            Port = new MultiLanguageTextEditorFrame
            {
                Key = TranslationKey.Monitoring_LoginPage_ProxyPort,
                Text = AppSettings.ProxyPort
            };
            Login = new MultiLanguageTextEditorFrame
            {
                Key = TranslationKey.Monitoring_LoginPage_ProxyLogin,
                Text = AppSettings.ProxyLogin
            };
            Password = new MultiLanguageTextEditorFrame
            {
                Key = TranslationKey.Monitoring_LoginPage_ProxyPassword,
                Text = AppSettings.ProxyPassword
            };
        }
    }
}
