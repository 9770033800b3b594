/*
 * Keeps a visitor row in step with its position data. On bind and on every PositionData change, it
 * refreshes the customer name, person count, reserved time window and the last-added marker.
 */
using EnCore.Presentation;
using Beacons.Core.Models;
using Beacons.Core.Languages;
using Beacons.Core.Servicies;
using System;

namespace Beacons.Core.ViewModels.MultiVisitorsCheckpoint.Controllers
{
	public class VisitorItemController : FrameController<VisitorItemVM>
	{
		protected override void Bind()
		{
			SubscribeOnPropertyChanged(Frame.Position, nameof(Frame.Position.PositionData), OnDataChanged);
			OnDataChanged();
		}

		private void OnDataChanged()
		{
			Frame.Name.Text = Frame.Position.PositionData.GetCustomerNameByPositionIdentity(Frame.Line.TimeZoneOffset);
			Frame.PerconsCount.Value = Frame.Position.PositionData.RegisteredPersonsQuantity;
			// Both interval ends are read with .Value, so a postponed interval must be present.
			// Each end is shifted by the line offset and formatted as HH:mm.
			Frame.ReservedTimeSlot.Parameters = new object[2] { Frame.Position.PositionData.PostponedCallIntervalBegin.Value.AddHours(Frame.Line.TimeZoneOffset).ToString("HH:mm"),
																Frame.Position.PositionData.PostponedCallIntervalEnd.Value.AddHours(Frame.Line.TimeZoneOffset).ToString("HH:mm") };
            // Marks the row whose reservation code equals the current shop's last added code.
            Frame.IsLastAdded.Exists = Frame.Position.PositionData.ReservationCode == Application.CurrentShop.LastAddedCode;
		}

		private ILanguagePack Language
		{
			get { return Service<ILanguageService>.GetInstance().CurrentLanguage; }
		}

	}
}
