/*
 * Keeps the settings page's participant count and last sync time current: each PositionsUpdated
 * event sums RegisteredPersonsQuantity again and stamps the local time as HH:mm:ss, and Unbind
 * removes the handler.
 */
using System;
using System.Linq;
using EnCore.Presentation;

namespace Beacons.Core.ViewModels.CheckpointMonitoringSettings.Controllers
{
	public class UpdatePositionsController : FrameController<CheckpointMonitoringSettingsPageVM>
	{
		protected override void Bind()
		{
			Application.PositionsUpdated += Application_PositionsUpdated;
		}

		private void Application_PositionsUpdated()
		{
			Frame.ParticipantsNumberInMemory.Parameter = Application.DiscretePositions?.Sum(x => x.PositionData.RegisteredPersonsQuantity);
			Frame.LastSyncDate.Parameter = DateTime.Now.ToString("HH:mm:ss");
		}

		protected override void Unbind()
		{
			base.Unbind();
			Application.PositionsUpdated -= Application_PositionsUpdated;
		}
	}
}
