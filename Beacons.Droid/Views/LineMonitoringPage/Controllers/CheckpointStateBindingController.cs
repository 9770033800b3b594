/*
 * Keeps the eye icon of a checkpoint cell in step with its checkpoint's status. The icon is set
 * once on Bind and again whenever the item reports a Checkpoint change.
 */
using Android.Views;
using Android.Widget;
using EnCore.Presentation;
using Beacons.Core.Models;
using Beacons.Core.ViewModels.LineMonitoringPage;

namespace Beacons.Droid.Views.LineMonitoringPage.Controllers
{
	public class CheckpointStateBindingController :
		BindingController<CheckpointCell, CheckpointItemVM>
	{
		protected override void Bind()
		{
			UpdateCheckpointState();
			SubscribeOnPropertyChanged(Frame, nameof(Frame.Checkpoint), UpdateCheckpointState);
		}


		void UpdateCheckpointState()
		{
			var checkpointStateImageView = View.FindViewById<ImageView>(Resource.Id.eye);
			if (checkpointStateImageView != null)
			{
				// WorkInProgress and TemporaryClosed both show the crossed eye; every other status
				// shows the plain eye.
				if (Frame.Checkpoint.Status == CheckpointStatus.WorkInProgress || Frame.Checkpoint.Status == CheckpointStatus.TemporaryClosed)
				{
					checkpointStateImageView.SetImageResource(Resource.Drawable.icon_crossedeye);
				}
				else
				{
 					checkpointStateImageView.SetImageResource(Resource.Drawable.icon_eye);
				}
			}
		}
	}
}
