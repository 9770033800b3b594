/*
 * Wraps one checkpoint's data, notifies when that data is replaced, and sends start, finish and
 * change requests using its id. Its display options come from the monitoring settings stored as
 * JSON in AppSettings.LinesSettings. They are looked up first by the checkpoint's line id and then
 * by its own id, with defaults when nothing is stored.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Beacons.Core.Models;
using Newtonsoft.Json;

namespace Beacons.Core.Servicies.Implementation
{
    public class Checkpoint : BaseNotifyPropertyChanged, ICheckpoint
    {
        private CheckpointDTO _checkpointData;

        public CheckpointDTO CheckpointData => _checkpointData;

        public bool ReadQrWithCamera => Settings?.ReadQrWithCamera ?? false;

        /// <summary>
        /// The defaults apply when nothing was saved for this checkpoint: no camera, a delay of 5,
        /// and vibration and sound both on.
        /// </summary>
        public int DisplayDelayForValidPosition => Settings?.DisplayDelayForValidPosition ?? 5;

        public bool VibrateWhenNextGroup => Settings?.VibrateWhenNextGroup ?? true;

        public bool PlaySoundOnEachScan => Settings?.PlaySoundOnEachScan ?? true;

        // What the checkpoint monitoring settings page saved for this checkpoint
        private CheckpointMonitoringSettings Settings
        {
            // The whole JSON is parsed again on every read, so each option property costs one
            // deserialization; the first matching line wins.
            get
            {
                if (string.IsNullOrEmpty(AppSettings.LinesSettings))
                    return null;
                var lineSettings = JsonConvert.DeserializeObject<LineMonitoringSettings[]>(AppSettings.LinesSettings)
                    .FirstOrDefault(x => x.LineId == CheckpointData.LineId);
                CheckpointMonitoringSettings settings = null;
                // A line without a checkpoint dictionary, or one without this checkpoint's id,
                // leaves settings null.
                lineSettings?.Checkpoints?.TryGetValue(CheckpointData.Id, out settings);
                return settings;
            }
        }

        public Checkpoint(CheckpointDTO data)
        {
            this._checkpointData = data;
        }

        public void Update(CheckpointDTO checkpointDTO)
        {
            // A DTO equal under == to the current one raises no change.
            if (_checkpointData == checkpointDTO)
            {
                return;
            }
            _checkpointData = checkpointDTO;
            FirePropertyChanged(nameof(CheckpointData));
        }

        public Task StartCheckpoint()
        {
            return Api.Request(x => x.StartCheckpoint(CheckpointData.Id));
        }

        public Task FinishCheckpoint()
        {
            return Api.Request(x => x.FinishCheckpoint(CheckpointData.Id));
        }

        public Task ApplyChanges(string hostName, DateTime startTime, DateTime endTime)
        {
            // Only the hour and minute are sent, without padding: 09:05 gives "9" and "5", and
            // seconds and the date are dropped.
            var request = new ApplyCheckpointChangesRequest
            {
                CheckpointId = CheckpointData.Id,
                HostName = hostName,
                StartTime = new TimeDTO { Hours = startTime.Hour.ToString(), Minutes = startTime.Minute.ToString() },
                ClosingTime = new TimeDTO { Hours = endTime.Hour.ToString(), Minutes = endTime.Minute.ToString() }
            };
            return Api.Request(x => x.ApplyChekcpointChanges(request));
        }
    }
}
