/*
 * Chat item for messages the user sent, styled "output". Its sender label is the current
 * language's "you" text plus a comma.
 */
using System;
using Beacons.Core.Languages;
using Beacons.Core.Models;
using Beacons.Core.Servicies;
using Models;

namespace Beacons.Core.ViewModels.ChatPage
{
	public class ChatOutputMessageItemVM : ChatMessageItemVM
	{
		public ChatOutputMessageItemVM(ChatMessageDTO chatMessage) : base(chatMessage)
		{
			Name.Text = Language.Translate(TranslationKey.Chat_You) + ",";
		}

		public override String GetItemStyle()
		{
			return "output";
		}

		public override void Update(MonitoringPositionDTO position, ChatMessageDTO chatMessage)
		{
			base.Update(position, chatMessage);

			Name.Text = Language.Translate(TranslationKey.Chat_You) + ",";
		}

		/// <summary>
		/// Read on each use, so the label follows whichever language is current when the
		/// constructor or Update runs.
		/// </summary>
		private ILanguagePack Language => Service<ILanguageService>.GetInstance().CurrentLanguage;
	}
}
