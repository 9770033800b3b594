/*
 * Represents one visitor position in a monitored shop: it holds the latest server data, sends the
 * actions a checkpoint operator can take, keeps the position's chat in step with the server and
 * formats its reserved slot. Each action builds a request from the monitoring id given at
 * construction and the current PositionData, then hands it to ApplicationService.Run without
 * awaiting it. Chat calls go through Api.Request. StartRepeatedLoadMessages starts chat polling on
 * a timer and also loads once right away; StopRepeatedLoadMessages or Dispose ends it. The owning
 * Shop sets TimeZoneOffset and passes fresh data through Update.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Beacons.Core.Models;
using EnCore.Presentation;
using Models;
using Newtonsoft.Json;
using ZalveLix.SyncApi.Management;

namespace Beacons.Core.Servicies.Implementation
{
    public class Position : BaseNotifyPropertyChanged, IPosition
    {
        /// <summary>
        /// Polling period handed to the timer's Repeat.
        /// </summary>
        private const int ChatLoadingPeriod = 3000;

        private readonly string _monitoringId;
        private MonitoringPositionDTO _positionData;
        /// <summary>
        /// Non-null exactly while polling runs; StartedChatLoading reads it.
        /// </summary>
        private ITimer _chatTimer;

        public MonitoringPositionDTO PositionData
        {
            get
            {
                return _positionData;
            }
            set
            {
                // Assigning the value already held fires nothing.
                if (_positionData == value)
                {
                    return;
                }
                _positionData = value;
                FirePropertyChanged(nameof(PositionData));
            }
        }

        public ObservableCollection<ChatMessageDTO> ChatMessages { get; } = new ObservableCollection<ChatMessageDTO>();

        /// <summary>
        /// PositionData must be set; this is true when the server reports unread messages, even if
        /// none are loaded yet.
        /// </summary>
        public bool HasChat => PositionData.UnreadMessages > 0 || ChatMessages.Count > 0;

        public double TimeZoneOffset { get; set; }

        public bool StartedChatLoading => _chatTimer != null;

        public Position(MonitoringPositionDTO data, string monitoringId)
        {
            // Sets the field directly, so no change fires for the first data.
            this._positionData = data;
            this._monitoringId = monitoringId;
        }

        // Takes the new data only when it differs, so that a change is fired once
        internal bool Update(MonitoringPositionDTO data)
        {
            // Comparing the JSON text catches a change in any serialized field, even though each
            // poll brings a new object; the same values in a fresh DTO return false and fire
            // nothing.
            if (JsonConvert.SerializeObject(data) == JsonConvert.SerializeObject(PositionData))
                return false;
            PositionData = data;
            return true;
        }

        #region Actions

        public void RegisterPosition(long checkpointId)
        {
            // The checkpoint comes from the caller, while the line, code and position come from
            // PositionData.
            var request = new RegisterPositionAtCheckpointRequest
            {
                MonitoringId = _monitoringId,
                CheckpointId = checkpointId,
                LineId = PositionData.LineId,
                Code = PositionData.ReservationCode,
                PositionId = PositionData.PositionId,
                ForceRegisterIfNotCalled = true
            };
            // Run's result is neither awaited nor returned, so the caller gets no outcome from
            // this method.
            ApplicationService.Run(x => x.RegisterPositionAtCheckpoint(request));
        }

        public void ChangePersonsQuantity(int personsCount)
        {
            // Unlike RegisterPosition and Call, this action, Postpone and RemoveFromLine take the
            // checkpoint from PositionData.CheckoutId.
            var request = new ChangePositionPersonsQuantityRequest
            {
                MonitoringId = _monitoringId,
                CheckpointId = PositionData.CheckoutId,
                PositionId = PositionData.PositionId,
                PersonsQuantity = personsCount
            };
            ApplicationService.Run(x => x.ChangePositionPersonsQuantity(request));
        }

        public void Postpone()
        {
            var request = new PostponePositionRequestDTO { MonitoringId = _monitoringId, CheckpointId = PositionData.CheckoutId, PositionId = PositionData.PositionId };
            ApplicationService.Run(x => x.PostponePosition(request));
        }

        public void RemoveFromLine()
        {
            var request = new RemovePositionRequestDTO { MonitoringId = _monitoringId, CheckpointId = PositionData.CheckoutId, PositionId = PositionData.PositionId };
            ApplicationService.Run(x => x.RemovePosition(request));
        }

        public void Call(long checkpointId)
        {
            var request = new ForceCallServiceRequest
            {
                MonitoringId = _monitoringId,
                LineId = PositionData.LineId,
                PositionId = PositionData.PositionId,
                CheckpointId = checkpointId
            };
            ApplicationService.Run(x => x.ForceCall(request));
        }

        public void FinishService(long checkpointId)
        {
            // An InstallationId that does not parse leaves installId as Guid.Empty, and that value
            // is still sent.
            Guid.TryParse(AppSettings.InstallationId, out var installId);
            var request = new ForceStartFinishServiceRequestDTO
            {
                MonitoringId = _monitoringId,
                LineId = PositionData.LineId,
                PositionId = PositionData.PositionId,
                CheckpointId = checkpointId,
                InstallId = installId
            };
            ApplicationService.Run(x => x.ForceFinishService(request));
        }

        public void ForceNearToCheckpoint(long checkpointId)
        {
            // The local copy makes the lambda use the data as of this call, even if Update later
            // replaces PositionData; the ids are sent as strings.
            var data = PositionData;
            ApplicationService.Run(x => x.ForceNearCheckpoint(data.StoreId.ToString(), data.LineId.ToString(), checkpointId, data.PositionId.ToString()));
        }

        #endregion

        #region Chat

        public void StartRepeatedLoadMessages()
        {
            // A second start does nothing, so at most one timer runs.
            if (StartedChatLoading)
                return;
            // Loads once right after scheduling, so messages appear without waiting a full period.
            _chatTimer = EnCore.Timer.Main.Repeat(LoadChatMessagesAndReport, ChatLoadingPeriod);
            LoadChatMessagesAndReport();
        }

        public void StopRepeatedLoadMessages()
        {
            // Works when no timer exists; clearing the field lets a later start create a new
            // timer.
            _chatTimer?.Dispose();
            _chatTimer = null;
        }

        public async Task LoadChatMessages()
        {
            // A null result counts as no messages, which then empties ChatMessages.
            var result = await Api.Request(x => x.ChatMessages(new ChatMessagesRequest { PositionId = PositionData.PositionId }));
            var messages = result?.Messages ?? new ChatMessageDTO[0];
            foreach (var message in messages)
            {
                // Known ids are updated in place so bound views keep their items; new messages are
                // appended in server order.
                var known = ChatMessages.FirstOrDefault(x => x.Id == message.Id);
                if (known != null)
                    known.Update(message);
                else
                    ChatMessages.Add(message);
            }
            // ToList takes a snapshot before removing, because removing while the query enumerates
            // ChatMessages would throw. For example, local ids 1, 2, 3 with server ids 2, 3, 4 end
            // as 2, 3, 4.
            foreach (var message in ChatMessages.Where(x => messages.All(y => y.Id != x.Id)).ToList())
                ChatMessages.Remove(message);
        }

        public Task SendMessage(string name, string text, DateTime dateTime)
        {
            // _monitoringId must be a GUID string, or Guid.Parse throws.
            var from = Guid.Parse(_monitoringId);
            // The visitor is whoever wrote to the shop; before any message, the position's customer
            var to = ChatMessages.Select(x => x.From).FirstOrDefault(x => x != from);
            // With no message from anyone else, FirstOrDefault gives Guid.Empty; if CustomerId
            // does not parse either, To stays Guid.Empty.
            if (to == Guid.Empty)
                Guid.TryParse(PositionData.CustomerId, out to);

            var request = new SendChatMessagesRequest
            {
                From = from,
                To = to,
                PositionId = PositionData.PositionId,
                Text = text,
                Name = name,
                SendDateTime = dateTime
            };
            return Api.Request(x => x.SendChatMessage(request));
        }

        public async Task MarkMessageReaded(long[] messagesIds, DateTime dateTime)
        {
            // Only messages that are both listed and still unread are sent; ids that are not
            // loaded are ignored.
            var unread = ChatMessages.Where(x => x.ReadDateTime == null && messagesIds.Contains(x.Id)).ToList();
            if (unread.Count == 0)
                return;
            // ReadDateTime is set locally only after the request completes, so a failed request
            // leaves the messages unread and they are sent again on the next call.
            await Api.Request(x => x.ReadChatMessages(new ReadChatMessagesRequest { ReadedMessages = unread.Select(m => m.Id).ToArray(), ReadDateTime = dateTime }));
            foreach (var message in unread)
                message.ReadDateTime = dateTime;
        }

        /// <summary>
        /// Nothing awaits an async void method, so the catch reports a failure here and the next
        /// tick still runs.
        /// </summary>
        private async void LoadChatMessagesAndReport()
        {
            try
            {
                await LoadChatMessages();
            }
            catch (Exception e)
            {
                Extentions.AppCenterManager.ReportIfNeededAndContinue(e);
            }
        }

        #endregion

        #region Time

        public string GetTimeString(ILine line)
        {
            // Uses the line's own offset.
            return GetTimeString(line.LineData);
        }

        public string GetTimeString(LineDTO line)
        {
            return GetTimeString(line.TimeZoneOffset);
        }

        // The reserved slot in the line's local time
        public string GetTimeString(double timeZoneOffset)
        {
            // If either end is missing, the result is an empty string.
            if (!PositionData.PostponedCallIntervalBegin.HasValue || !PositionData.PostponedCallIntervalEnd.HasValue)
                return string.Empty;
            // Both ends are shifted by the offset in hours and shown in 24-hour form; a slot
            // stored as 09:00 to 09:30 with offset 2 gives "11:00 - 11:30".
            return PositionData.PostponedCallIntervalBegin.Value.AddHours(timeZoneOffset).ToString("HH:mm", CultureInfo.InvariantCulture)
                + " - " + PositionData.PostponedCallIntervalEnd.Value.AddHours(timeZoneOffset).ToString("HH:mm", CultureInfo.InvariantCulture);
        }

        // A code fits when there is no slot or now is within it, give or take the 3 minutes the check-in pages allow
        public bool IsPossibleCodeByTime(double timeZoneOffset)
        {
            if (!PositionData.PostponedCallIntervalBegin.HasValue || !PositionData.PostponedCallIntervalEnd.HasValue)
                return true;
            // Both sides shift by the same offset, so this amounts to comparing UTC now with the
            // stored ends. A slot from 10:00 to 10:30 accepts times from 09:57 to 10:33.
            var now = DateTime.UtcNow.AddHours(timeZoneOffset);
            return now >= PositionData.PostponedCallIntervalBegin.Value.AddHours(timeZoneOffset).AddMinutes(-3)
                && now <= PositionData.PostponedCallIntervalEnd.Value.AddHours(timeZoneOffset).AddMinutes(3);
        }

        #endregion

        public void Dispose()
        {
            // Shop calls this when the position leaves its data, which ends polling.
            StopRepeatedLoadMessages();
        }
    }
}
