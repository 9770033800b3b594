/*
 * Settings screen activity. InitializeControls looks up the four proxy edit fields and their hint
 * labels for the controllers to use, and BindControls attaches view-model frames to layout views,
 * applies fonts and shows saved sound names. Each Change…Sound method opens the system document
 * picker for audio with its own request code. OnActivityResult maps that code back to a sound type
 * and text frame, takes persistable read permission on the chosen URI, shows the file's display
 * name, and stores the URI and the name in two JSON dictionaries in AppSettings keyed by
 * SoundType. ResetToDefault clears both of those settings.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Database;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Hardware;
using Android.Net;
using Android.Runtime;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using AndroidX.Core.Content;
using AndroidX.Core.View;
using AndroidX.Fragment.App;
using Beacons.Core;
using Beacons.Core.Models;
using Beacons.Core.Servicies;
using Beacons.Core.ViewModels;
using Beacons.Core.ViewModels.Lesson;
using Beacons.Core.ViewModels.Settings;
using Beacons.Core.ViewModels._common;
using Beacons.Droid.Views._base;
using Beacons.Droid.Views.Lesson;
using Beacons.Droid.Views.Lesson.Pages;
using Camera2Barcode;
using Camera2Barcode.Frames;
using Camera2Barcode.Views;
using EnCore.Presentation;
using EnCore.Presentation.Android;
using EnCore.Presentation.Frames;
using EnCore.SystemExtentions;
using Newtonsoft.Json;
using static Android.Views.ViewGroup;

namespace Beacons.Droid.Views.Settings
{
    /// <summary>
    /// The screen is locked to portrait, and the listed configuration changes (screen size,
    /// orientation, keyboard hidden) are delivered to the running activity instead of restarting
    /// it.
    /// </summary>
    [Activity(Theme = "@style/Theme.BeaconMonitor.Main", ScreenOrientation = ScreenOrientation.Portrait, ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation | ConfigChanges.KeyboardHidden)]
    public class SettingsActivity : BindableActivity<SettingsPageVM>, ISettingsPageView
    {
        /// <summary>
        /// These public properties are filled in InitializeControls and read by the controllers, so
        /// they stay null until that method has run.
        /// </summary>
        public AndroidX.AppCompat.Widget.AppCompatEditText ProxyAddressField { get; set; }
        public AndroidX.AppCompat.Widget.AppCompatEditText ProxyPortField { get; set; }
        public AndroidX.AppCompat.Widget.AppCompatEditText ProxyLoginField { get; set; }
        public AndroidX.AppCompat.Widget.AppCompatEditText ProxyPasswordField { get; set; }
        public TextView ProxyAddressHint { get; set; }
        public TextView ProxyPortHint { get; set; }
        public TextView ProxyLoginHint { get; set; }
        public TextView ProxyPasswordHint { get; set; }
      

        public override int LayoutResource => Resource.Layout.activity_settings;
        /// <summary>
        /// The notification view is looked up again on every access rather than cached.
        /// </summary>
        public override ConnectionLostNotificationView ConnectionLostNotification
        {
            get => FindViewById<ConnectionLostNotificationView>(Resource.Id.connection_lost_notification);
        }

        /// <summary>
        /// The base initialization runs first, then each control is looked up by layout id. A
        /// lookup returns null if the id is not in activity_settings.
        /// </summary>
        public override void InitializeControls()
        {
            base.InitializeControls();

            ProxyAddressField = FindViewById<AndroidX.AppCompat.Widget.AppCompatEditText>(Resource.Id.proxy_address_field);
            ProxyPortField = FindViewById<AndroidX.AppCompat.Widget.AppCompatEditText>(Resource.Id.proxy_port_field);
            ProxyLoginField = FindViewById<AndroidX.AppCompat.Widget.AppCompatEditText>(Resource.Id.proxy_login_field);
            ProxyPasswordField = FindViewById<AndroidX.AppCompat.Widget.AppCompatEditText>(Resource.Id.proxy_password_field);
            ProxyAddressHint = FindViewById<TextView>(Resource.Id.proxy_address_hint);
            ProxyPortHint = FindViewById<TextView>(Resource.Id.proxy_port_hint);
            ProxyLoginHint = FindViewById<TextView>(Resource.Id.proxy_login_hint);
            ProxyPasswordHint = FindViewById<TextView>(Resource.Id.proxy_password_hint);
        }


        /// <summary>
        /// The sound, language and proxy-panel frames are bound by child view id, while the proxy
        /// fields are bound through the instances cached in InitializeControls. RestoreSounds runs
        /// after binding and sets the sound frames' Text from the saved names.
        /// </summary>
        public override void BindControls()
        {
            this.BindFrameToChildView(Resource.Id.alert_sound_field, ViewModel.AlertSound);
            this.BindFrameToChildView(Resource.Id.on_time_sound_field, ViewModel.OnTimeSound);
            this.BindFrameToChildView(Resource.Id.late_sound_field, ViewModel.LateSound);
            this.BindFrameToChildView(Resource.Id.in_advance_sound_field, ViewModel.InAdvanceSound);
            this.BindFrameToChildView(Resource.Id.error_sound_field, ViewModel.ErrorSound);
            this.BindFrameToChildView(Resource.Id.alert_sound_change_field, ViewModel.AlertSoundText);
            this.BindFrameToChildView(Resource.Id.on_time_sound_change_field, ViewModel.OnTimeSoundText);
            this.BindFrameToChildView(Resource.Id.late_sound_change_field, ViewModel.LateSoundText);
            this.BindFrameToChildView(Resource.Id.in_advance_sound_change_field, ViewModel.InAdvanceSoundText);
            this.BindFrameToChildView(Resource.Id.error_sound_change_field, ViewModel.ErrorSoundText);
            this.BindFrameToChildView(Resource.Id.switch_sound_button, ViewModel.SwitchToDefaultButton);
            this.BindFrameToChildView(Resource.Id.language_hint, ViewModel.LanguageHint);
            this.BindFrameToChildView(Resource.Id.language_edit_field, ViewModel.LanguageItems);
            this.BindFrameToChildView(Resource.Id.use_proxy_text, ViewModel.UseProxyText);
            this.BindFrameToChildView(Resource.Id.use_proxy_checkbox, ViewModel.UseProxyCheckBox);
            this.BindFrameToChildView(Resource.Id.proxy_panel, ViewModel.ProxyPanel);

            this.BindFrame(ProxyAddressField, ViewModel.ProxyPanel.Address);
            this.BindFrame(ProxyPortField, ViewModel.ProxyPanel.Port);
            this.BindFrame(ProxyLoginField, ViewModel.ProxyPanel.Login);
            this.BindFrame(ProxyPasswordField, ViewModel.ProxyPanel.Password);

            SetupTypefaces();
            RestoreSounds();
        }

        /// <summary>
        /// Every sound field, proxy field and proxy hint gets the same Roboto Regular, normal-style
        /// typeface.
        /// </summary>
        private void SetupTypefaces()
        {
            this.ApplyTypeface(Resource.Id.alert_sound_field, Font.RobotoRegular, TypefaceStyle.Normal);
            this.ApplyTypeface(Resource.Id.on_time_sound_field, Font.RobotoRegular, TypefaceStyle.Normal);
            this.ApplyTypeface(Resource.Id.late_sound_field, Font.RobotoRegular, TypefaceStyle.Normal);
            this.ApplyTypeface(Resource.Id.in_advance_sound_field, Font.RobotoRegular, TypefaceStyle.Normal);
            this.ApplyTypeface(Resource.Id.error_sound_field, Font.RobotoRegular, TypefaceStyle.Normal);
            this.ApplyTypeface(Resource.Id.alert_sound_change_field, Font.RobotoRegular, TypefaceStyle.Normal);
            this.ApplyTypeface(Resource.Id.on_time_sound_change_field, Font.RobotoRegular, TypefaceStyle.Normal);
            this.ApplyTypeface(Resource.Id.late_sound_change_field, Font.RobotoRegular, TypefaceStyle.Normal);
            this.ApplyTypeface(Resource.Id.in_advance_sound_change_field, Font.RobotoRegular, TypefaceStyle.Normal);
            this.ApplyTypeface(Resource.Id.error_sound_change_field, Font.RobotoRegular, TypefaceStyle.Normal);
            this.ApplyTypeface(Resource.Id.proxy_address_field, Font.RobotoRegular, TypefaceStyle.Normal);
            this.ApplyTypeface(Resource.Id.proxy_port_field, Font.RobotoRegular, TypefaceStyle.Normal);
            this.ApplyTypeface(Resource.Id.proxy_login_field, Font.RobotoRegular, TypefaceStyle.Normal);
            this.ApplyTypeface(Resource.Id.proxy_password_field, Font.RobotoRegular, TypefaceStyle.Normal);
            this.ApplyTypeface(Resource.Id.proxy_address_hint, Font.RobotoRegular, TypefaceStyle.Normal);
            this.ApplyTypeface(Resource.Id.proxy_port_hint, Font.RobotoRegular, TypefaceStyle.Normal);
            this.ApplyTypeface(Resource.Id.proxy_login_hint, Font.RobotoRegular, TypefaceStyle.Normal);
            this.ApplyTypeface(Resource.Id.proxy_password_hint, Font.RobotoRegular, TypefaceStyle.Normal);
        }

        /// <summary>
        /// The request codes are 1 = InAdvance, 2 = Late, 3 = MonitoringAlert, 4 = OnTime and 5 =
        /// Error. They must match the branches in OnActivityResult, or the result will go to the
        /// wrong sound or be ignored.
        /// </summary>
        public void ChangeInAdvanceAlertSound()
        {
            OpenAudioGallery(1);
        }

        public void ChangeLateAlertSound()
        {
            OpenAudioGallery(2);
        }

        public void ChangeMonitoringAlertSound()
        {
            OpenAudioGallery(3);
        }

        public void ChangeOnTimeAlertSound()
        {
            OpenAudioGallery(4);
        }

        public void ChangeErrorSound()
        {
            OpenAudioGallery(5);
        }

        private void OpenAudioGallery(int requestCode)
        {
            var intent = new Intent(Intent.ActionOpenDocument);
            intent.SetType("audio/*");
            intent.SetAction(Intent.ActionOpenDocument);
            StartActivityForResult(intent, requestCode);
        }

        /// <summary>
        /// Each branch requires Result.Ok, so a cancelled pick or an unknown request code changes
        /// nothing. The base handler is called in every case.
        /// </summary>
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            if (requestCode == 1 && resultCode == Result.Ok)
            {
                HandleReceivedIntent(data, ViewModel.InAdvanceSound, SoundType.InAdvance);
            }
            else if (requestCode == 2 && resultCode == Result.Ok)
            {
                HandleReceivedIntent(data, ViewModel.LateSound, SoundType.Late);
            }
            else if (requestCode == 3 && resultCode == Result.Ok)
            {
                HandleReceivedIntent(data, ViewModel.AlertSound, SoundType.MonitoringAlert);
            }
            else if (requestCode == 4 && resultCode == Result.Ok)
            {
                HandleReceivedIntent(data, ViewModel.OnTimeSound, SoundType.OnTime);
            }
            else if (requestCode == 5 && resultCode == Result.Ok)
            {
                HandleReceivedIntent(data, ViewModel.ErrorSound, SoundType.Error);
            }
            base.OnActivityResult(requestCode, resultCode, data);
        }

        /// <summary>
        /// data.Data is the chosen document's URI. Taking persistable read permission keeps access
        /// to it after this activity finishes, which matters because the URI string is saved in
        /// AppSettings. The name can be null when GetFileName finds none, and it is written to the
        /// frame and the settings as it is.
        /// </summary>
        private void HandleReceivedIntent(Intent data, MultiLanguageTextEditorFrame textEditor, SoundType soundType)
        {
            Android.Net.Uri uri = data.Data;
            ContentResolver.TakePersistableUriPermission(uri, ActivityFlags.GrantReadUriPermission);
            string name = GetFileName(uri);
            textEditor.Text = name;

            AddOrUpdateSound(soundType, uri, name);
        }

        private string GetFileName(Android.Net.Uri uri)
        {

            string path = uri.ToString();
            Java.IO.File file = new Java.IO.File(path);

            var filePath = file.AbsolutePath;
            string displayName = null;

            if (path.StartsWith("content://"))
            {
                ICursor cursor = null;
                try
                {
                    // A null projection asks for all columns. The finally block closes the cursor
                    // even when the query or the column read throws.
                    cursor = ContentResolver.Query(uri, null, null, null, null);
                    if (cursor != null && cursor.MoveToFirst())
                    {
                        displayName = cursor.GetString(cursor.GetColumnIndex("_display_name"));
                    }
                }
                finally
                {
                    cursor?.Close();
                }

            }
            else if (path.StartsWith("file://"))
            {
                displayName = file.Name;
            }
            return displayName;

        }

        /// <summary>
        /// The store is two parallel maps keyed by SoundType: Sounds holds URI strings and
        /// SoundsName holds display names, each serialized as JSON. If Sounds is empty or missing,
        /// both maps start over with only this entry. Example: with Sounds = {Late: uri1}, picking
        /// an Error sound adds Error to both maps, while picking Late again overwrites uri1 and its
        /// name.
        /// </summary>
        private void AddOrUpdateSound(SoundType soundType, Android.Net.Uri uri, string name)
        {
            Dictionary< SoundType, string > sounds;
            Dictionary<SoundType, string> soundsName;

            if (AppSettings.Sounds.IsNullOrEmpty())
            {
                sounds = new Dictionary<SoundType, string> { { soundType, uri.ToString() } };
                soundsName = new Dictionary<SoundType, string> { { soundType, name } };
            }
            else
            {
                sounds = JsonConvert.DeserializeObject<Dictionary<SoundType, string>>(AppSettings.Sounds);
                soundsName = JsonConvert.DeserializeObject<Dictionary<SoundType, string>>(AppSettings.SoundsName);

                // A stored JSON "null" deserializes to null, and that case is handled like empty
                // settings by starting both maps fresh.
                if (sounds == null)
                {
                    sounds = new Dictionary<SoundType, string> { { soundType, uri.ToString() } };
                    soundsName = new Dictionary<SoundType, string> { { soundType, name } };
                }
                else
                {
                    // Only sounds is checked for the key, and soundsName is updated in the same
                    // branch on the basis that both maps hold the same keys.
                    if (sounds.ContainsKey(soundType))
                    {
                        sounds[soundType] = uri.ToString();
                        soundsName[soundType] = name;
                    }
                    else
                    {
                        sounds.Add(soundType, uri.ToString());
                        soundsName.Add(soundType, name);
                    }
                }
            }

            // Both settings are rewritten in full after every change.
            AppSettings.Sounds = JsonConvert.SerializeObject(sounds);
            AppSettings.SoundsName = JsonConvert.SerializeObject(soundsName);
        }

        /// <summary>
        /// Both stored maps are cleared. The text already shown in the sound fields is not changed
        /// here.
        /// </summary>
        public void ResetToDefault()
        {
            AppSettings.Sounds = null;
            AppSettings.SoundsName = null;
        }

        /// <summary>
        /// Only display names are restored, not URIs. Each of the five types is copied into its
        /// frame (MonitoringAlert goes to AlertSound) only when it is present and non-empty, so
        /// missing entries leave the frame's current text as it is.
        /// </summary>
        private void RestoreSounds()
        {
            if (!AppSettings.SoundsName.IsNullOrEmpty())
            {
                Dictionary<SoundType, string> soundsName = JsonConvert.DeserializeObject<Dictionary<SoundType, string>>(AppSettings.SoundsName);
                if(soundsName != null)
                {
                    if(soundsName.ContainsKey(SoundType.Error) && !soundsName[SoundType.Error].IsNullOrEmpty())
                    {
                        ViewModel.ErrorSound.Text = soundsName[SoundType.Error];
                    }

                    if (soundsName.ContainsKey(SoundType.MonitoringAlert) && !soundsName[SoundType.MonitoringAlert].IsNullOrEmpty())
                    {
                        ViewModel.AlertSound.Text = soundsName[SoundType.MonitoringAlert];
                    }

                    if (soundsName.ContainsKey(SoundType.Late) && !soundsName[SoundType.Late].IsNullOrEmpty())
                    {
                        ViewModel.LateSound.Text = soundsName[SoundType.Late];
                    }

                    if (soundsName.ContainsKey(SoundType.InAdvance) && !soundsName[SoundType.InAdvance].IsNullOrEmpty())
                    {
                        ViewModel.InAdvanceSound.Text = soundsName[SoundType.InAdvance];
                    }

                    if (soundsName.ContainsKey(SoundType.OnTime) && !soundsName[SoundType.OnTime].IsNullOrEmpty())
                    {
                        ViewModel.OnTimeSound.Text = soundsName[SoundType.OnTime];
                    }
                }
            }
        }
    }
}
