/*
 * Describes one checkpoint through its raw data and its display and scan settings, with actions to
 * start, finish and edit it. Update takes new CheckpointDTO data synchronously, while
 * StartCheckpoint, FinishCheckpoint and ApplyChanges return tasks that can be awaited.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Beacons.Core.Models;

namespace Beacons.Core.Servicies
{
	public interface ICheckpoint : INotifyPropertyChanged
	{
		bool ReadQrWithCamera { get; }
		int DisplayDelayForValidPosition { get; }
		bool VibrateWhenNextGroup { get; }
		bool PlaySoundOnEachScan { get; }
		CheckpointDTO CheckpointData { get; }
		Task StartCheckpoint();
		Task FinishCheckpoint();
		Task ApplyChanges(string hostName, DateTime startTime, DateTime endTime);
		void Update(CheckpointDTO checkpointDTO);
	}
}
