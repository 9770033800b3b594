/*
 * Plays notification sounds and vibration patterns, taking each sound from a JSON map in
 * AppSettings.Sounds or falling back to a bundled raw resource. The one-shot methods create a new
 * Ringtone on each call and catch and report their own exceptions. The alert loop keeps one
 * Ringtone and one Vibrator in fields, so StopPlayLoopAlertSound can stop what
 * StartPlayLoopAlertSound began.
 */
namespace Beacons.Droid.Services
{
    using Android.Media;
    using Android.OS;
    using Beacons.Core.Extentions;
    using Beacons.Core.Servicies;
    using Beacons.Core;
    using Newtonsoft.Json;
    using Beacons.Core.Localization;
    using global::System;
    using global::System.Collections.Generic;
    using Android.Net;
    using global::System.Threading;
    using global::System.Threading.Tasks;

    public class SignalizationService : ISignalizationService
    {
        private readonly Android.Content.Context _context;

        public SignalizationService(Android.Content.Context context)
        {
            _context = context;
        }

        /// <summary>
        /// An empty setting, a null map or a map without soundType all yield an android.resource
        /// URI for defaultSoundRes under this package; otherwise the stored string is parsed as it
        /// is. Malformed JSON throws, and the calling play method's catch handles it.
        /// </summary>
        private Android.Net.Uri GetUriBySoundType(SoundType soundType, int defaultSoundRes)
        {
            Android.Net.Uri uri;

            if (AppSettings.Sounds.IsNullOrEmpty())
                uri = uri = Android.Net.Uri.Parse("android.resource://" + _context.PackageName + "/" + defaultSoundRes);
            else
            {
                var sounds = JsonConvert.DeserializeObject<Dictionary<SoundType, string>>(AppSettings.Sounds);

                if (sounds == null)
                    uri = Android.Net.Uri.Parse("android.resource://" + _context.PackageName + "/" + defaultSoundRes);
                else if (sounds.ContainsKey(soundType))
                    uri = Android.Net.Uri.Parse(sounds[soundType]);
                else
                    uri = Android.Net.Uri.Parse("android.resource://" + _context.PackageName + "/" + defaultSoundRes);
            }

            return uri;
        }

        public void PlayInAdvanceSound()
        {
            try
            {
                var uri = GetUriBySoundType(SoundType.InAdvance, Beacons.Droid.Resource.Raw.left_minutes_15);
                var player = RingtoneManager.GetRingtone(_context, uri);
                player.Play();
            }
            catch (Exception ex)
            {
                ex.ReportIfNeededAndContinue();
            }
        }

        public void PlayLateSound(int count)
        {
            try
            {
                var uri = GetUriBySoundType(SoundType.Late, Beacons.Droid.Resource.Raw.left_minutes_15);
                var player = RingtoneManager.GetRingtone(_context, uri);
                player.Play();
            }
            catch (Exception ex)
            {
                ex.ReportIfNeededAndContinue();
            }
        }

        public void PlayOnTimeSound(int count)
        {
            try
            {
                var uri = GetUriBySoundType(SoundType.OnTime, Beacons.Droid.Resource.Raw.left_seconds_20);
                var player = RingtoneManager.GetRingtone(_context, uri);
                player.Play();
            }
            catch (Exception ex)
            {
                ex.ReportIfNeededAndContinue();
            }
        }

        public void PlayAlertSound()
        {
            try
            {
                // Returns early while the previous alert is still sounding, so repeated calls from
                // the loop never overlap playback.
                if (_alertRingtone != null && _alertRingtone.IsPlaying)
                    return;

                var uri = GetUriBySoundType(SoundType.MonitoringAlert, Beacons.Droid.Resource.Raw.movement);
                // Kept in a field so the check above and StopPlayLoopAlertSound can reach the
                // ringtone that is currently playing.
                _alertRingtone = RingtoneManager.GetRingtone(_context, uri);
                _alertRingtone.Play();
            }
            catch (Exception ex)
            {
                ex.ReportIfNeededAndContinue();
            }
        }

        public void PlayErrorSound()
        {
            try
            {
                var uri = GetUriBySoundType(SoundType.Error, 2131689472);
                var player = RingtoneManager.GetRingtone(_context, uri);
                player.Play();
            }
            catch (Exception ex)
            {
                ex.ReportIfNeededAndContinue();
            }
        }

        public void Vibrate(int count)
        {
            try
            {
                var vibrator = (Vibrator)_context.GetSystemService(Android.Content.Context.VibratorService);

                if (vibrator.HasVibrator)
                {
                    // Counts 1 to 3 each pick a pattern; any other value gives one 365 ms buzz.
                    // Pattern entries alternate wait and vibrate times in milliseconds: {36, 365,
                    // 300, 365} waits 36, buzzes 365, pauses 300, then buzzes 365. A repeat index
                    // of -1 plays the pattern once.
                    switch (count.ToString())
                    {
                        case "1":
                            vibrator.Vibrate(365L);
                            break;
                        case "2":
                            vibrator.Vibrate(new long[] { 36L, 365L, 300L, 365L }, -1);
                            break;
                        case "3":
                            vibrator.Vibrate(new long[] { 36L, 365L, 300L, 365L, 300L, 365L }, -1);
                            break;
                        default:
                            vibrator.Vibrate(365L);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                ex.ReportIfNeededAndContinue();
            }
        }

        public void Vibrate3Count()
        {
            try
            {
                var vibrator = (Vibrator)_context.GetSystemService(Android.Content.Context.VibratorService);

                if (vibrator.HasVibrator)
                {
                    vibrator.Vibrate(new long[] { 36L, 365L, 300L, 365L, 300L, 365L }, -1);
                }
            }
            catch (Exception ex)
            {
                ex.ReportIfNeededAndContinue();
            }
        }

        public bool SignalIsPlaying { get; private set; }

        private Ringtone _alertRingtone;

        private Vibrator _vibrator;

        /// <summary>
        /// Incremented each time a loop starts; a running loop that sees a newer value exits, so
        /// only the latest loop keeps playing.
        /// </summary>
        private int _loopGeneration;

        public void StartPlayLoopAlertSound()
        {
            try
            {
                // The flag must be set before the loop starts, because LoopAlert checks it on
                // entry and would otherwise exit at once.
                SignalIsPlaying = true;
                StartLoop();
            }
            catch (Exception)
            {
            }

            // Repeat index 0 makes the {0, 200, 425} pattern (a 200 ms buzz, then a 425 ms pause)
            // repeat until StopPlayLoopAlertSound calls Cancel. This part runs outside the try, so
            // its errors reach the caller.
            _vibrator = (Vibrator)_context.GetSystemService(Android.Content.Context.VibratorService);

            //Enable vibrate
            if (_vibrator.HasVibrator)
                _vibrator.Vibrate(new long[] { 0L, 200L, 425L }, 0);
        }

        /// <summary>
        /// Being async void, this launches the loop without the start method waiting on it; the
        /// first PlayAlertSound runs synchronously before the first await.
        /// </summary>
        private async void StartLoop()
        {
            await LoopAlert();
        }

        private async Task LoopAlert()
        {
            var generation = ++_loopGeneration;

            // Tries to play the alert every 900 ms. Because PlayAlertSound skips while the tone is
            // playing, a longer tone plays to its end before the next one starts.
            while (SignalIsPlaying && generation == _loopGeneration)
            {
                PlayAlertSound();

                await Task.Delay(900);
            }
        }

        public void StopPlayLoopAlertSound()
        {
            // Clearing the flag ends the loop after its current delay, while the ringtone and the
            // vibration are stopped here at once.
            SignalIsPlaying = false;
            if (_alertRingtone != null && _alertRingtone.IsPlaying)
                _alertRingtone.Stop();

            if (_vibrator != null && _vibrator.HasVibrator)
                _vibrator.Cancel();
        }
    }
}
