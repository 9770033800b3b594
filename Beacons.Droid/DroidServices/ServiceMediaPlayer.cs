/*
 * Loads one alert sound when created and plays it in a loop, with a repeating vibration, until it
 * is stopped. The sound is the MonitoringAlert URI from the JSON map in AppSettings.Sounds,
 * otherwise the packaged simple_notification_alert resource. Errors while loading, starting or
 * stopping are swallowed.
 */
using Android.App;
using Android.Content;
using Android.Media;
using Android.OS;
using Beacons.Core;
using Beacons.Core.Servicies;
using Java.Lang;
using Newtonsoft.Json;
using System.Collections.Generic;
using Exception = System.Exception;
using Application = Android.App.Application;

namespace Beacons.Droid.DroidServices
{
	public class ServiceMediaPlayer : MediaPlayer
	{
		private Vibrator VibratorService => (Vibrator)Application.Context.GetSystemService(Context.VibratorService);

		public bool SignalPlaying { get; private set; }

		public ServiceMediaPlayer()
		{
			try
			{
				// If loading fails, the player stays unprepared and StartPlaySound's Start call
				// throws into its empty catch, leaving SignalPlaying false.
				SetDataSource(Application.Context, GetUriBySoundType());
				Prepare();
			}
			catch (Exception)
			{
			}
		}

		private Android.Net.Uri GetUriBySoundType()
		{
			if (string.IsNullOrEmpty(AppSettings.Sounds))
			{
				return Android.Net.Uri.Parse("android.resource://" + Application.Context.PackageName + "/" + Resource.Raw.simple_notification_alert);
			}

			var translationVm = JsonConvert.DeserializeObject<Dictionary<SoundType, string>>(AppSettings.Sounds);
			if (translationVm == null)
			{
				return Android.Net.Uri.Parse("android.resource://" + Application.Context.PackageName + "/" + Resource.Raw.simple_notification_alert);
			}
			else if (translationVm.ContainsKey(SoundType.MonitoringAlert))
			{
				return Android.Net.Uri.Parse(translationVm[SoundType.MonitoringAlert]);
			}
			else
			{
				return Android.Net.Uri.Parse("android.resource://" + Application.Context.PackageName + "/" + Resource.Raw.simple_notification_alert);
			}
		}

		private void TryVibrate()
		{
			if (VibratorService == null)
			{
				return;
			}

			if (VibratorService.HasVibrator)
			{
				// Pattern: 0 ms delay, 200 ms on, 425 ms off; repeat index 0 loops the whole
				// pattern until Cancel.
				VibratorService.Vibrate(new long[] { 0, 200, 425 }, 0);
			}
		}

		private void TryCancelVibrate()
		{
			if (VibratorService == null)
			{
				return;
			}

			if (VibratorService.HasVibrator)
			{
				VibratorService.Cancel();
			}
		}

		public void StartPlaySound()
		{
			try
			{
				Looping = true;
				Start();
				SignalPlaying = true;
			}
			catch
			{

			}

			// Vibration starts even when playback failed.
			TryVibrate();
		}

		public void StopPlaySound()
		{
			try
			{
				SignalPlaying = false;
				Stop();
				// Calling Prepare after Stop returns the player to the prepared state, so a later
				// StartPlaySound can play it again.
				Prepare();
			}
			catch
			{
			}

			TryCancelVibrate();
		}
	}
}
