/*
 * Keeps the frame's connection-lost notice in step with the saved lost-connection time and the
 * ignore flag. Bind hooks the ignore-network event and starts a repeating main timer, and both
 * call the same update. Unbind removes both.
 */
using System;
using Beacons.Core.Languages;
using Beacons.Core.Servicies;
using EnCore.Presentation;

namespace Beacons.Core.Controllers
{
    /// <summary>
    /// Shows on every page for how long the data connection has been lost (AppSettings.ConnectionLostSeconds),
    /// unless the page ignores the network state.
    /// </summary>
    public class ConnectionController : FrameController<IPageVM>
    {
        private ITimer _timer;

        protected override void Bind()
        {
            Application.IgnoreNetworkStateChanged += UpdateNotification;
            _timer = EnCore.Timer.Main.Repeat(UpdateNotification, 1000);
            // Applies the current state at once, without waiting for the timer.
            UpdateNotification();
        }

        protected override void Unbind()
        {
            Application.IgnoreNetworkStateChanged -= UpdateNotification;
            _timer?.Dispose();
            base.Unbind();
        }

        private void UpdateNotification()
        {
            // Seconds are rounded up to whole minutes: 61 gives (61+59)/60 = 2, 60 gives 1 and 1
            // gives 1. Zero or less hides the notice.
            if (AppSettings.ConnectionLostSeconds > 0 && !Application.IgnoreNetworkState)
                Frame.ShowConnectionLostNotification(Language.Translate(TranslationKey.Monitoring_ConnectionLostNotification, (AppSettings.ConnectionLostSeconds + 59) / 60));
            else
                Frame.HideConnectionLostNotification();
        }

        private ILanguagePack Language => Service<ILanguageService>.GetInstance().CurrentLanguage;
    }
}
