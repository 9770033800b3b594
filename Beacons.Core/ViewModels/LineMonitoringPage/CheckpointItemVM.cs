/*
 * Wraps one checkpoint record as a list item with a name text, a translated status label whose
 * parameter is the formatted status time, and a command that opens checkpoint management. Update
 * changes the values inside these same frames, so bound views show the new data in place.
 */
using System;
using EnCore.Presentation;
using EnCore.Presentation.Frames;
using Beacons.Core.Models;
using Beacons.Core.Languages;
using Beacons.Core.ViewModels._common;

namespace Beacons.Core.ViewModels.LineMonitoringPage
{
	public class CheckpointItemVM : ItemVM
	{
		public TextFrame Name { get; private set; }
		public MultiLanguageLabel Status { get; private set; }
		public CommandFrame ShowCheckpointManagement { get; private set; }
		public CheckpointDTO Checkpoint { get; private set; }

		public CheckpointItemVM(CheckpointDTO checkpoint, Action showCheckpointManagement)
		{
			Checkpoint = checkpoint;
			Name = new TextFrame { Text = Checkpoint.Name };
			Status = new MultiLanguageLabel { Key = Checkpoint.Status.GetTranslationKeyForCheckpointStatus(),
											  Parameter = Checkpoint.StatusTime.ToString("dd MMMM yyyy, HH:mm:ss") };
			ShowCheckpointManagement = new CommandFrame { Execute = showCheckpointManagement };
			if (!Application.UserRights.CanGiveOpenAndCloseCheckpoints)
			{
				ShowCheckpointManagement.Hide();
			}
		}

		/// <summary>
		/// Replaces the stored record but keeps the frame objects, so the command's visibility, set
		/// once in the constructor, is not checked again here.
		/// </summary>
		public void Update(CheckpointDTO checkpoint)
		{
			Checkpoint = checkpoint;
			Name.Text = Checkpoint.Name;
			Status.Key = Checkpoint.Status.GetTranslationKeyForCheckpointStatus();
			Status.Parameter = Checkpoint.StatusTime.ToString("dd MMMM yyyy, HH:mm:ss");
		}
	}
}
