/*
 * Builds a chat item for a message received from the customer, styled "input". Its sender label
 * falls back to the customer's first word plus a comma when the message has no name, both in the
 * constructor and on each Update.
 */
using System;
using System.Linq;
using Beacons.Core.Extentions;
using Beacons.Core.Languages;
using Beacons.Core.Models;
using Beacons.Core.Servicies;
using Beacons.Core.ViewModels._common;
using EnCore.Presentation.Frames;
using Models;

namespace Beacons.Core.ViewModels.ChatPage
{
	public class ChatInputMessageItemVM : ChatMessageItemVM
	{
		public ChatInputMessageItemVM(MonitoringPositionDTO position, ChatMessageDTO chatMessage)
			: base(chatMessage)
		{
			// The first space-separated word is used, so Customer "First Last" gives "First,"; an
			// empty customer gives just ",".
			Name.Text = chatMessage.Name.IsNullOrEmpty() ? position.Customer.Split(' ')
				            .FirstOrDefault() + "," : chatMessage.Name;
		}

		public override String GetItemStyle()
		{
			return "input";
		}

		public override void Update(MonitoringPositionDTO position, ChatMessageDTO chatMessage)
		{
			base.Update(position, chatMessage);

			Name.Text = chatMessage.Name.IsNullOrEmpty() ? position.Customer.Split(' ')
								.FirstOrDefault() + "," : chatMessage.Name;
		}
	}
}
