/*
 * Holds the checkpoint selection page state. This includes a translated prompt, a list that starts
 * empty and is filled by the binding controller, and the callback that receives the selected
 * checkpoint's id.
 */
using System;
using Beacons.Core.ViewModels._common;
using Beacons.Core.Servicies;
using EnCore.Presentation;
using EnCore.Presentation.Frames;
using Beacons.Core.Languages;

namespace Beacons.Core.ViewModels.SelectCheckpoint
{
    public class SelectCheckpointPageVM : PageVM
    {
        public MultiLanguageLabel Message { get; private set; }

        public ListFrame<CheckpointItemVM> Checkpoints { get; private set; }

        internal Action<long> OnCheckpointSelect { get; private set; }

        public SelectCheckpointPageVM(Action<long> onCheckpointSelect)
        {
            OnCheckpointSelect = onCheckpointSelect;
            Checkpoints = new ListFrame<CheckpointItemVM>();
            Message = new MultiLanguageLabel { Key = TranslationKey.SelectCheckpoint_SelectServicePoint };
        }
    }
}
