/*
 * Shows the checkpoint-monitoring settings page. Each setting is a title label bound next to its
 * switch or value view: camera QR reading, vibration for the next group, a sound on each scan, a
 * delay for valid positions, the number of participants in memory and the last sync date. Changes
 * are saved through the view model's SaveChanges action when the user leaves by back or by the
 * toolbar's up arrow, since BaseActivity routes up to OnBackPressed.
 */
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using AndroidX.AppCompat.App;
using Beacons.Core.ViewModels.CheckpointMonitoringSettings;
using Beacons.Droid.Views._base;

namespace Beacons.Droid.Views.CheckpointMonitoringSettings
{
    /// <summary>
    /// SingleTask launch mode makes Android reuse an existing instance of this activity instead of
    /// stacking a new one.
    /// </summary>
    [Activity(Theme = "@style/Theme.BeaconMonitor.Main",
        LaunchMode = LaunchMode.SingleTask,
        ScreenOrientation = ScreenOrientation.Portrait,
        ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.KeyboardHidden | ConfigChanges.ScreenSize)]
    public class CheckpointMonitoringSettingsActivity : BindableActivity<CheckpointMonitoringSettingsPageVM>, ICheckpointMonitoringSettingsPageView
    {
        public override int LayoutResource => Resource.Layout.activity_checkpoint_monitoring_settings;
        public override ConnectionLostNotificationView ConnectionLostNotification => FindViewById<ConnectionLostNotificationView>(Resource.Id.ConnectionLostNotification);

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        /// <summary>
        /// Each title view is bound to its label frame, and each paired view to its switch or value
        /// frame.
        /// </summary>
        public override void BindControls()
        {
            this.BindFrameToChildView(Resource.Id.ReadQrWithCameraTitle, ViewModel.ReadQrWithCamera);
            this.BindFrameToChildView(Resource.Id.ReadQrWithCameraSwitch, ViewModel.SwitchReadWithCamera);
            this.BindFrameToChildView(Resource.Id.VibrateWhenNextGroupTitle, ViewModel.VibrateWhenNextGroup);
            this.BindFrameToChildView(Resource.Id.VibrateWhenNextGroupSwitch, ViewModel.SwitchVibrateWhenNextGroup);
            this.BindFrameToChildView(Resource.Id.PlaySoundOnEachScanTitle, ViewModel.PlaySoundOnEachScan);
            this.BindFrameToChildView(Resource.Id.PlaySoundOnEachScanSwitch, ViewModel.SwitchPlaySoundOnEachScan);
            this.BindFrameToChildView(Resource.Id.DisplayDelayForValidPositionTitle, ViewModel.DisplayDelayForValidPosition);
            this.BindFrameToChildView(Resource.Id.DelayForValidPositionSetting, ViewModel.DelayForValidPosition);
            this.BindFrameToChildView(Resource.Id.ParticipantsNumberInMemoryTitle, ViewModel.ParticipantsNumberInMemory);
            this.BindFrameToChildView(Resource.Id.LastSyncDateTitle, ViewModel.LastSyncDate);

            SetupTypefaces();
        }

        /// <summary>
        /// Only the title labels get the Roboto Regular font; the switches and value views keep
        /// their layout styling.
        /// </summary>
        private void SetupTypefaces()
        {
            this.ApplyTypeface(Resource.Id.ReadQrWithCameraTitle, Font.RobotoRegular, TypefaceStyle.Normal);
            this.ApplyTypeface(Resource.Id.VibrateWhenNextGroupTitle, Font.RobotoRegular, TypefaceStyle.Normal);
            this.ApplyTypeface(Resource.Id.PlaySoundOnEachScanTitle, Font.RobotoRegular, TypefaceStyle.Normal);
            this.ApplyTypeface(Resource.Id.ParticipantsNumberInMemoryTitle, Font.RobotoRegular, TypefaceStyle.Normal);
            this.ApplyTypeface(Resource.Id.DisplayDelayForValidPositionTitle, Font.RobotoRegular, TypefaceStyle.Normal);
            this.ApplyTypeface(Resource.Id.LastSyncDateTitle, Font.RobotoRegular, TypefaceStyle.Normal);
        }

        public override void OnBackPressed()
        {
            // SaveChanges is invoked only if set, and before base.OnBackPressed so the save runs
            // while the activity is still alive.
            ViewModel.SaveChanges?.Invoke();

            base.OnBackPressed();
        }
    }
}
