/*
 * Holds the frames of the chat page for one position: a titled list of message items, a label for
 * an empty chat, a text editor with a send command, and a sending indicator that starts absent.
 * The title takes the position's customer as its parameter.
 */
using Beacons.Core.Languages;
using Beacons.Core.Models;
using Beacons.Core.Servicies;
using Beacons.Core.ViewModels._common;
using EnCore.Legacy;
using EnCore.Presentation.Frames;

namespace Beacons.Core.ViewModels.ChatPage
{
	public class ChatPageVM : DataPageVM<ChatMessageDTO[]>
	{
		internal IPosition Position { get; private set; }

		public MultiLanguageLabel Title { get; } = new MultiLanguageLabel
		{ Key = TranslationKey.Chat_Title };

		public ListFrame<ChatMessageItemVM> Chat { get; } = new ListFrame<ChatMessageItemVM>();

		public MultiLanguageLabel EmptyMessage { get; } = new MultiLanguageLabel
		{ Key = TranslationKey.Chat_NoMessages };

		public TextEditorFrame MessageEditor { get; } = new TextEditorFrame();

		public CommandFrame SendCommand { get; } = new CommandFrame();

		public Frame InputViewVisibility { get; } = new Frame();

		public IndicatorFrame SendingLoadingIndicator { get; } = new IndicatorFrame { Exists = false };


		public ChatPageVM(IPosition position)
		{
			Position = position;
			Title.Parameter = position.PositionData.Customer;
		}
	}
}
