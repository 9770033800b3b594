/*
 * Abstract base for chat list items. It keeps the message and fills the shared Message and Date
 * frames, and leaves the Name label and the style string to each subclass. Update refreshes the
 * text and time on an item that already exists.
 */
using System;
using Beacons.Core.Languages;
using Beacons.Core.Models;
using Beacons.Core.ViewModels._common;
using EnCore.Presentation;
using EnCore.Presentation.Frames;
using Foundation.Core.Mvp.Contracts.Presentation.Frames;
using Models;

namespace Beacons.Core.ViewModels.ChatPage
{
	public abstract class ChatMessageItemVM : ItemVM
	{
		public abstract String GetItemStyle();

		internal ChatMessageDTO ChatMessage { get; private set; }

		public TextFrame Message { get; } = new TextFrame();
		public TextFrame Date { get; } = new TextFrame();
		public TextFrame Name { get; } = new TextFrame();

		protected ChatMessageItemVM(ChatMessageDTO chatMessage)
		{
			ChatMessage = chatMessage;
			Message.Text = chatMessage.Text;
			// Uses a 24-hour clock with seconds, e.g. 14:05:09, and drops the date part.
			Date.Text = chatMessage.SendDateTime.ToString("HH:mm:ss");
		}

		public String GetLayoutViewName() => String.Empty;

		public virtual void Update(MonitoringPositionDTO position, ChatMessageDTO chatMessage)
		{
			ChatMessage = chatMessage;
			Message.Text = chatMessage.Text;
			Date.Text = chatMessage.SendDateTime.ToString("HH:mm:ss");
		}
	}
}
