/*
 * Keeps the settings page's five sound editors in step with the view and with the stored sound
 * map. For each editor, Bind wires two handlers. When the editor becomes active, it asks the view
 * to change that sound. When its text is cleared, it drops that sound's entry from
 * AppSettings.Sounds, a JSON map from SoundType to string. The reset button clears all five texts
 * and then tells the view to reset.
 */
using System;
using System.Collections.Generic;
using Beacons.Core.Servicies;
using EnCore.Presentation;
using EnCore.SystemExtentions;
using Newtonsoft.Json;

namespace Beacons.Core.ViewModels.Settings.Controllers
{
    public class BindingController : BindingController<ISettingsPageView, SettingsPageVM>
    {
        protected override void Bind()
        {
            SubscribeOnPropertyChanged(Frame.InAdvanceSound, nameof(Frame.InAdvanceSound.Active), () =>
            {
                OnSoundActiveChanged(Frame.InAdvanceSound, View.ChangeInAdvanceAlertSound);
            });
            SubscribeOnPropertyChanged(Frame.InAdvanceSound, nameof(Frame.InAdvanceSound.Text), () =>
            {
                OnSoundTextChanged(Frame.InAdvanceSound, SoundType.InAdvance);
            });
            SubscribeOnPropertyChanged(Frame.LateSound, nameof(Frame.LateSound.Active), () =>
            {
                OnSoundActiveChanged(Frame.LateSound, View.ChangeLateAlertSound);
            });
            SubscribeOnPropertyChanged(Frame.LateSound, nameof(Frame.LateSound.Text), () =>
            {
                OnSoundTextChanged(Frame.LateSound, SoundType.Late);
            });
            SubscribeOnPropertyChanged(Frame.OnTimeSound, nameof(Frame.OnTimeSound.Active), () =>
            {
                OnSoundActiveChanged(Frame.OnTimeSound, View.ChangeOnTimeAlertSound);
            });
            SubscribeOnPropertyChanged(Frame.OnTimeSound, nameof(Frame.OnTimeSound.Text), () =>
            {
                OnSoundTextChanged(Frame.OnTimeSound, SoundType.OnTime);
            });
            SubscribeOnPropertyChanged(Frame.AlertSound, nameof(Frame.AlertSound.Active), () =>
            {
                OnSoundActiveChanged(Frame.AlertSound, View.ChangeMonitoringAlertSound);
            });
            SubscribeOnPropertyChanged(Frame.AlertSound, nameof(Frame.AlertSound.Text), () =>
            {
                OnSoundTextChanged(Frame.AlertSound, SoundType.MonitoringAlert);
            });
            SubscribeOnPropertyChanged(Frame.ErrorSound, nameof(Frame.ErrorSound.Active), () =>
            {
                OnSoundActiveChanged(Frame.ErrorSound, View.ChangeErrorSound);
            });
            SubscribeOnPropertyChanged(Frame.ErrorSound, nameof(Frame.ErrorSound.Text), () =>
            {
                OnSoundTextChanged(Frame.ErrorSound, SoundType.Error);
            });
            // The reset button is wired after the subscriptions, so the clears it makes go through
            // the Text handlers above.
            Frame.SwitchToDefaultButton.Execute = OnSwitchToDefault;
        }

        /// <summary>
        /// Each cleared text reaches its Text handler, which removes that sound's stored entry. The
        /// view, if one is attached, is then told to reset.
        /// </summary>
        private void OnSwitchToDefault()
        {
            Frame.AlertSound.Text = string.Empty;
            Frame.LateSound.Text = string.Empty;
            Frame.OnTimeSound.Text = string.Empty;
            Frame.InAdvanceSound.Text = string.Empty;
            Frame.ErrorSound.Text = string.Empty;
            View?.ResetToDefault();
        }

        /// <summary>
        /// Reacts only when the editor turns active; turning inactive does nothing, and a null view
        /// callback is skipped.
        /// </summary>
        private void OnSoundActiveChanged(ITextEditorFrame textEditorFrame, Action onChangeSound)
        {
            if (textEditorFrame.Active)
                onChangeSound?.Invoke();
        }

        /// <summary>
        /// Acts only when the editor's text is empty and a map is stored, so a non-empty text
        /// leaves the stored map untouched. Example: with entries for Late and Error stored,
        /// clearing LateSound rewrites the map with only the Error entry.
        /// </summary>
        private void OnSoundTextChanged(ITextEditorFrame textEditorFrame, SoundType soundType)
        {
            if (!textEditorFrame.Text.IsNullOrEmpty() || AppSettings.Sounds.IsNullOrEmpty())
                return;
            var sounds = JsonConvert.DeserializeObject<Dictionary<SoundType, string>>(AppSettings.Sounds);
            if (sounds != null && sounds.ContainsKey(soundType))
                sounds.Remove(soundType);
            AppSettings.Sounds = JsonConvert.SerializeObject(sounds);
        }
    }
}
