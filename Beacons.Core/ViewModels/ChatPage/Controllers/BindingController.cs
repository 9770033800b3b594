/*
 * Keeps the chat list in step with the position's message collection. Bind reads the monitoring id
 * used to tell outgoing messages from incoming ones, then merges the messages and re-merges them
 * whenever the collection changes. Each merge updates matching rows, adds new ones and drops rows
 * whose message is gone, then marks incoming messages as read. Sending hides the send command
 * while the request runs and reloads messages when it completes. LoadingController starts the
 * position's repeated message loading and stops it on unbind.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Beacons.Core.Languages;
using Beacons.Core.Models;
using Beacons.Core.Servicies;
using Beacons.Core.ViewModels._common;
using EnCore;
using EnCore.System.Extensions;
using EnCore.System.Linq;

namespace Beacons.Core.ViewModels.ChatPage.Controllers
{
    public class BindingController : EnCore.Presentation.BindingController<IChatPageView, ChatPageVM>
    {
        private Guid _monitoringId;

        protected override void Bind()
        {
            // Guid.Parse throws if the shop's MonitoringId is not a valid GUID, so Bind fails for
            // such a shop.
            _monitoringId = Guid.Parse(Application.CurrentShop.MonitoringId);
            Frame.Chat.GetItemStyleType = GetItemStyleType;
            Frame.SendCommand.Execute = OnSend;
            UpdateMessages();
            // Subscribed after the first merge so later collection changes trigger a new merge;
            // Unbind removes the handler.
            Frame.Position.ChatMessages.CollectionChanged += ChatMessages_CollectionChanged;
        }

        protected override void Unbind()
        {
            Frame.Position.ChatMessages.CollectionChanged -= ChatMessages_CollectionChanged;
            base.Unbind();
        }

        private void ChatMessages_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            UpdateMessages();
        }

        private void UpdateMessages()
        {
            if (Frame.Position.ChatMessages == null)
                return;

            if (Frame.Chat.DataSource == null)
                Frame.Chat.DataSource = new System.Collections.ObjectModel.ObservableCollection<ChatMessageItemVM>();
            // Messages are handled in send-time order. Rows that already exist are updated in
            // place, and new rows are appended after them.
            foreach (var message in Frame.Position.ChatMessages.OrderBy(x => x.SendDateTime))
            {
                var item = Frame.Chat.DataSource.FirstOrDefault(x => x.ChatMessage.Id == message.Id);
                if (item != null)
                {
                    item.Update(Frame.Position.PositionData, message);
                    continue;
                }
                // Messages from the monitoring id become outgoing rows; all others become incoming
                // rows and also receive the position data.
                if (message.From == _monitoringId)
                    Frame.Chat.DataSource.Add(new ChatOutputMessageItemVM(message));
                else
                    Frame.Chat.DataSource.Add(new ChatInputMessageItemVM(Frame.Position.PositionData, message));
            }

            // ToList takes a snapshot, because removing items while enumerating the
            // ObservableCollection itself would throw.
            foreach (var item in Frame.Chat.DataSource.ToList())
            {
                if (!Frame.Position.ChatMessages.Any(x => x.Id == item.ChatMessage.Id))
                    Frame.Chat.DataSource.Remove(item);
            }

            // Started without awaiting; the empty completion handler only attaches a continuation.
            ReadMessages().OnCompleted(() => { });
        }

        private async Task ReadMessages()
        {
            if (Frame.Position.ChatMessages.IsNullOrEmpty())
                return;

            // Every message not sent by the monitoring id is marked read, with the current UTC
            // time.
            await Frame.Position.MarkMessageReaded(Frame.Position.ChatMessages.Where(x => x.From != _monitoringId).Select(x => x.Id).ToArray(), DateTime.UtcNow);
        }

        private void OnSend()
        {
            // An empty editor sends nothing and leaves the button state unchanged.
            if (Frame.MessageEditor.Text.IsNullOrEmpty())
                return;

            Frame.SendCommand.Hide();
            Frame.SendingLoadingIndicator.Exists = true;
            // The sender name is the login before its first '@', e.g. "user@host" gives "user".
            Frame
                .Position.SendMessage(AppSettings.Login.Split('@').FirstOrDefault(), Frame.MessageEditor.Text, DateTime.UtcNow)
                .OnCompletedOnUI(async () =>
                {
                    Frame.MessageEditor.Text = string.Empty;
                    // Reloads messages after a successful send so the new message appears through
                    // the CollectionChanged merge.
                    await Frame.Position.LoadChatMessages();
                })
                .OnFaultOnUI(e =>
                {
                    Frame.ShowError(Language.Translate(TranslationKey.Monitoring_DataLoading_UnknownError));
                })
                .OnContinueOnUI(() =>
                {
                    Frame.SendCommand.ShowAndEnable();
                    Frame.SendingLoadingIndicator.Exists = false;
                });
        }

        private string GetItemStyleType(ChatMessageItemVM arg)
        {
            return arg?.GetItemStyle();
        }

        private ILanguagePack Language => Service<ILanguageService>.GetInstance().CurrentLanguage;
    }

    /// <summary>
    /// Chat messages are not downloaded here: the position starts its own repeated loading, and the
    /// page data is a snapshot of the messages it already has.
    /// </summary>
    public class LoadingController : EnCore.Legacy.DataPageLoadController<ChatPageVM, ChatMessageDTO[]>
    {
        protected override Task<ChatMessageDTO[]> DownloadData()
        {
            Frame.Position.StartRepeatedLoadMessages();
            return Task.FromResult(Frame.Position.ChatMessages.ToArray());
        }

        protected override void Unbind()
        {
            base.Unbind();
            // Runs after base.Unbind, so the position's repeated loading stops once the page is
            // unbound.
            Frame.Position.StopRepeatedLoadMessages();
        }
    }
}
