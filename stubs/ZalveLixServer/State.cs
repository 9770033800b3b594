// Stands in for the queue server: its in-memory state, seeded from seed.json, and the rules that change it.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Beacons.Core.Models;
using Beacons.Core.Servicies;
using Beacons.Core.ViewModels.CheckpointMonitoringPage;
using Models;
using Newtonsoft.Json;
using ZalveLix.MobileApi.V2;
using ZalveLix.SyncApi.Management;
using AppointmentsRequestResult = Beacons.Core.Models.AppointmentsRequestResult;
using CreateAppointmentRequest = Beacons.Core.Models.CreateAppointmentRequest;

namespace ZalveLixServer
{
    /// <summary> An answer other than 200: a plain {errorCode, errorText} or the {type, data, parameters} that ConnectionService turns into a typed exception. </summary>
    public class ApiError : Exception
    {
        public readonly int Status;
        public readonly object Body;

        ApiError(int status, object body, string message) : base(message)
        {
            Status = status;
            Body = body;
        }

        public static ApiError Text(int status, string text) => new ApiError(status, new { errorCode = status, errorText = text }, text);

        public static ApiError Typed(string type, params string[] parameters) => new ApiError(400, new { type, data = (object)null, parameters }, type);

        public static ApiError InvalidState(InvalidStateReason reason) => Typed("InvalidState", reason.ToString());

        public static ApiError UnknownCode() => Typed("MobileMonitoring.UnknownPositionReservationCode");

        public static ApiError AlreadyServed() => Typed("MobileMonitoring.PositionAlreadyServed");
    }

    public class User
    {
        public string Email, Password;
        public UserRights Permissions;
    }

    /// <summary> Opening hours and time slots, the same for every line. </summary>
    public class Hours
    {
        public TimeSpan From, To;
        public int SlotMinutes, Days;
    }

    /// <summary> A seeded position; Joined and Slot (the slot that holds that time) are relative to now. </summary>
    public class Visitor
    {
        public string LineId, Code, NfcTagId, Customer, PhoneNumber, Language, Identity;
        public int Persons = 1;
        public long? ServiceId, CheckpointId;
        public PositionState State;
        public TimeSpan Joined;
        public TimeSpan? Slot;
    }

    public class Message
    {
        public string Code, Text;
    }

    public class Appointment
    {
        public string Id, LineId, CustomerId, Comment, StaffComment, Code;
        public long[] ServicesIds;
        public int Participants = 1;
        public TimeSpan In;
        [JsonIgnore] public long SlotId;
    }

    public class State
    {
        public List<User> Users;
        public ServiceSettingsDTO Settings;
        public Hours Hours;
        public List<ShopDTO> Shops;
        public List<LineDTO> Lines;
        public List<CheckpointDTO> Checkpoints;
        public List<Visitor> Visitors;
        public List<Message> Messages;
        public List<TerminalDTO> Terminals;
        public Dictionary<string, BeaconDTO[]> Beacons;
        public List<CustomerDTO> Customers;
        public List<Appointment> Appointments;

        [JsonIgnore] public readonly List<MonitoringPositionDTO> Positions = new List<MonitoringPositionDTO>();
        [JsonIgnore] public readonly List<ChatMessageDTO> Chat = new List<ChatMessageDTO>();

        /// <summary> Raised after every change; the websockets then push their arrays again. </summary>
        public event Action Changed;

        readonly SemaphoreSlim _gate = new SemaphoreSlim(1);
        readonly ConcurrentDictionary<string, (User User, DateTime Expires)> _sessions = new ConcurrentDictionary<string, (User, DateTime)>();
        readonly Random _random = new Random();
        static readonly DateTime SlotBase = new DateTime(2020, 1, 1);

        public static State Load(string path)
        {
            var state = JsonConvert.DeserializeObject<State>(File.ReadAllText(path), Server.Json);
            state.Init();
            return state;
        }

        void Init()
        {
            foreach (var c in Checkpoints)
            {
                c.StatusTime = DateTime.Now;
                Interval(c);
                c.OperatingFrom = DateTime.Today + Hours.From;
                c.OperatingTo = DateTime.Today + Hours.To;
            }
            foreach (var v in Visitors)
            {
                var p = AddPosition(Line(v.LineId), v.Customer, v.PhoneNumber, v.Language, v.Persons, v.Identity, v.Slot == null ? (long?)null : SlotId(SlotOf(DateTime.Now + v.Slot.Value)), v.ServiceId, v.Code);
                p.JoinTime = DateTime.Now + v.Joined;
                p.NfcTagId = v.NfcTagId;
                Move(p, v.State, v.CheckpointId);
            }
            foreach (var m in Messages)
            {
                var p = Positions.First(x => x.ReservationCode == m.Code);
                Chat.Add(new ChatMessageDTO { Id = Chat.Count + 1, PositionId = p.PositionId, From = VisitorId(p), To = Guid.Parse(Shop(p.StoreId.ToString()).MonitoringId), Text = m.Text, Name = p.Customer, SendDateTime = DateTime.Now });
            }
            foreach (var a in Appointments)
                a.SlotId = SlotId(DateTime.Today + a.In);
        }

        #region Locking and sessions

        public async Task Lock()
        {
            await _gate.WaitAsync();
        }

        public void Unlock(bool changed)
        {
            _gate.Release();
            if (changed)
                Changed?.Invoke();
        }

        public async Task<T> Read<T>(Func<T> read)
        {
            await Lock();
            try
            {
                return read();
            }
            finally
            {
                Unlock(false);
            }
        }

        public (string Sid, DateTime Expires) Login(UserLoginDTO login)
        {
            var user = Users.FirstOrDefault(u => string.Equals(u.Email, login.Email?.Trim(), StringComparison.OrdinalIgnoreCase) && u.Password == login.Password)
                ?? throw ApiError.Text(401, "Wrong login or password");
            var session = (Sid: Guid.NewGuid().ToString("N"), Expires: DateTime.UtcNow.AddDays(1));
            _sessions[session.Sid] = (user, session.Expires);
            return session;
        }

        public User UserBySid(string sid) => sid != null && _sessions.TryGetValue(sid, out var s) && s.Expires > DateTime.UtcNow ? s.User : null;

        public void Logout(string sid) => _sessions.TryRemove(sid ?? "", out _);

        #endregion

        #region Lookups

        static ApiError NotFound(string what) => ApiError.Text(404, $"Unknown {what}");

        ShopDTO Shop(string id) => Shops.FirstOrDefault(x => x.Id == id) ?? throw NotFound("shop");

        ShopDTO ShopByMonitoringId(string monitoringId) => Shops.FirstOrDefault(x => string.Equals(x.MonitoringId, monitoringId, StringComparison.OrdinalIgnoreCase)) ?? throw NotFound("shop");

        LineDTO Line(string id) => Lines.FirstOrDefault(x => x.Id == id) ?? throw NotFound("line");

        LineDTO Line(string shopId, string lineId) => Line(lineId).ShopId == shopId ? Line(lineId) : throw NotFound("line");

        CheckpointDTO Checkpoint(long id) => Checkpoints.FirstOrDefault(x => x.Id == id) ?? throw NotFound("checkpoint");

        TerminalDTO Terminal(string id) => Terminals.FirstOrDefault(x => x.Id == id) ?? throw NotFound("terminal");

        CustomerDTO Customer(string id) => Customers.FirstOrDefault(x => x.Id == id) ?? throw NotFound("customer");

        Appointment AppointmentById(string id) => Appointments.FirstOrDefault(x => x.Id == id) ?? throw NotFound("appointment");

        MonitoringPositionDTO Position(long id) => Positions.FirstOrDefault(x => x.PositionId == id && !Gone(x)) ?? throw NotFound("position");

        static bool Gone(MonitoringPositionDTO p) => p.PositionState == PositionState.Removed || p.PositionState == PositionState.Leaved;

        static bool Served(MonitoringPositionDTO p) => p.PositionState == PositionState.ManualFinished || p.PositionState == PositionState.AutoFinished;

        static bool Waiting(MonitoringPositionDTO p) => p.PositionState == PositionState.InLine || p.PositionState == PositionState.InLineExtraTime;

        static Guid VisitorId(MonitoringPositionDTO p) => new Guid((int)p.PositionId, 0, 0, new byte[8]);

        static string NextId(IEnumerable<string> ids) => (ids.Select(x => long.TryParse(x, out var n) ? n : 0).DefaultIfEmpty().Max() + 1).ToString();

        #endregion

        #region Lists

        /// <summary> Brings the figures that follow from the positions, chat and terminals up to date. </summary>
        void Refresh()
        {
            foreach (var p in Positions)
                p.UnreadMessages = Chat.Count(m => m.PositionId == p.PositionId && m.ReadDateTime == null && m.From == VisitorId(p));
            foreach (var line in Lines)
            {
                var waiting = Positions.Where(p => p.LineId.ToString() == line.Id && Waiting(p)).OrderBy(p => p.PostponedCall).ThenBy(p => p.JoinTime).ToList();
                for (int i = 0; i < waiting.Count; i++)
                {
                    waiting[i].WaitingTime = (int)(DateTime.Now - waiting[i].JoinTime).TotalMinutes;
                    waiting[i].WaitingTimeToCall = i * Hours.SlotMinutes;
                }
                line.Persons = waiting.Sum(p => p.RegisteredPersonsQuantity);
                line.WaitingTime = waiting.Count * Hours.SlotMinutes;
                line.HasFreeTimeSlots = FreeSlots(line, 1, null, null).Any();
            }
            foreach (var shop in Shops)
            {
                shop.UnreadMessages = Positions.Where(p => p.StoreId.ToString() == shop.Id && !Gone(p)).Sum(p => p.UnreadMessages);
                shop.HasTerminalRequiringAttention = Terminals.Any(t => t.ShopId == shop.Id && t.IsEnable && (t.HasThermalPrinter && t.Tickets <= t.MinTicketsLevelNotification
                    || t.HasCardDispenser && t.Cards <= t.MinCardsLevelNotification || t.HasCoinAcceptor && t.Coins >= t.MaxCoinsLevelNotification));
            }
        }

        public ShopDTO[] ShopList()
        {
            Refresh();
            return Shops.ToArray();
        }

        public LineDTO[] LinesOf(string shopId)
        {
            Shop(shopId);
            Refresh();
            return Lines.Where(x => x.ShopId == shopId).ToArray();
        }

        public CheckpointDTO[] CheckpointsOf(string shopId, string lineId) => Checkpoints.Where(x => x.LineId == Line(shopId, lineId).Id).ToArray();

        public MonitoringPositionDTO[] PositionsOf(string monitorId)
        {
            var shop = ShopByMonitoringId(monitorId);
            Refresh();
            return Positions.Where(p => p.StoreId.ToString() == shop.Id && !Gone(p)).ToArray();
        }

        public BeaconDTO[] BeaconsOf(string shopId) => Beacons.TryGetValue(Shop(shopId).Id, out var beacons) ? beacons : new BeaconDTO[0];

        public TerminalDTO[] TerminalsOf(string shopId) => Terminals.Where(x => x.ShopId == Shop(shopId).Id).ToArray();

        #endregion

        #region Time slots

        long SlotId(DateTime start) => (long)(start - SlotBase).TotalSeconds;

        DateTime SlotOf(DateTime time) => time.Date.AddMinutes((int)time.TimeOfDay.TotalMinutes / Hours.SlotMinutes * Hours.SlotMinutes);

        DateTime SlotStart(long id) => SlotBase.AddSeconds(id);

        string SlotText(long id) => $"{SlotStart(id):HH:mm}-{SlotStart(id).AddMinutes(Hours.SlotMinutes):HH:mm}";

        /// <summary> A slot holds as many persons as the line's open checkpoints together. </summary>
        IEnumerable<DateTime> FreeSlots(LineDTO line, int persons, long? exceptPosition, string exceptAppointment)
        {
            var capacity = Checkpoints.Where(c => c.LineId == line.Id && c.Status != CheckpointStatus.Finished).Sum(c => c.Capacity);
            for (var day = DateTime.Today; day < DateTime.Today.AddDays(Hours.Days); day = day.AddDays(1))
                for (var start = day + Hours.From; start < day + Hours.To; start = start.AddMinutes(Hours.SlotMinutes))
                {
                    var id = SlotId(start);
                    var taken = Positions.Where(p => p.LineId.ToString() == line.Id && p.TimeSlotId == id && p.PositionId != exceptPosition && !Gone(p) && !Served(p)).Sum(p => p.RegisteredPersonsQuantity)
                        + Appointments.Where(a => a.LineId == line.Id && a.SlotId == id && a.Id != exceptAppointment).Sum(a => a.Participants);
                    if (start > DateTime.Now && taken + persons <= capacity)
                        yield return start;
                }
        }

        void CheckSlot(LineDTO line, long slotId, int persons, string exceptAppointment)
        {
            if (!FreeSlots(line, persons, null, exceptAppointment).Contains(SlotStart(slotId)))
                throw ApiError.InvalidState(InvalidStateReason.TimeSlot_IsNotFree);
        }

        public TimeSlotsRequestResult TimeSlots(TimeSlotsRequest request)
        {
            var intervals = new List<TimeInterval>();
            foreach (var start in FreeSlots(Line(request.StoreId.ToString(), request.LineId.ToString()), Math.Max(1, request.RequiredCapacity), request.ExcludePosition, null))
            {
                var stop = start.AddMinutes(Hours.SlotMinutes);
                if (intervals.Count > 0 && intervals[intervals.Count - 1].Stop == start)
                    intervals[intervals.Count - 1] = new TimeInterval { Start = intervals[intervals.Count - 1].Start, Stop = stop };
                else
                    intervals.Add(new TimeInterval { Start = start, Stop = stop });
            }
            return new TimeSlotsRequestResult { TimeSlotIdBase = SlotBase, DaysLength = Hours.Days, TimeSlotLength = Hours.SlotMinutes * 60, FreeIntervals = intervals.ToArray() };
        }

        public ServiceDateTimesRequestResult ServiceDateTimes(string lineId) => new ServiceDateTimesRequestResult
        {
            Data = FreeSlots(Line(lineId), 1, null, null).GroupBy(x => x.Date)
                .Select(g => new ServiceDateTimeDTO { Date = g.Key, Times = g.Select(x => new ServiceTimeDTO { Id = SlotId(x).ToString(), Text = SlotText(SlotId(x)) }).ToArray() }).ToArray()
        };

        #endregion

        #region Positions

        string NewCode()
        {
            string code;
            do
                code = _random.Next(1000, 10000).ToString();
            while (Positions.Any(p => p.ReservationCode == code) || Appointments.Any(a => a.Code == code));
            return code;
        }

        MonitoringPositionDTO AddPosition(LineDTO line, string customer, string phone, string language, int persons, string identity, long? slotId, long? serviceId, string code)
        {
            var service = line.Services?.FirstOrDefault(s => s.Id == serviceId);
            // a group always has its time range: one that joins as soon as possible takes the slot it joins in
            slotId ??= line.MonitoringMode == "GroupManagement" ? SlotId(SlotOf(DateTime.Now)) : (long?)null;
            var position = new MonitoringPositionDTO
            {
                PositionId = Positions.Select(p => p.PositionId).DefaultIfEmpty(100).Max() + 1,
                Customer = customer,
                PhoneNumber = phone,
                Language = language,
                RegisteredPersonsQuantity = Math.Max(1, persons),
                Identity = (Enum.TryParse(identity, true, out PositionIdentity id) ? id : PositionIdentity.Unknown).ToString(),
                TimeSlotId = slotId,
                // a position with a time slot is to be called within it
                PostponedCallIntervalBegin = slotId == null ? (DateTime?)null : SlotStart(slotId.Value),
                PostponedCallIntervalEnd = slotId == null ? (DateTime?)null : SlotStart(slotId.Value).AddMinutes(Hours.SlotMinutes),
                ServiceId = service?.Id,
                ServiceName = service?.Name,
                ServicesIds = service == null ? new long[0] : new[] { service.Id },
                ServicesNames = service == null ? new string[0] : new[] { service.Name },
                ReservationCode = code ?? NewCode(),
                PositionState = PositionState.InLine,
                JoinTime = DateTime.Now,
                StoreId = long.Parse(line.ShopId),
                LineId = long.Parse(line.Id),
                // the client expects each position to name a checkpoint of its line, the one it waits for
                CheckoutId = Checkpoints.Where(c => c.LineId == line.Id).OrderBy(c => c.Status != CheckpointStatus.Started).Select(c => c.Id).FirstOrDefault(),
            };
            position.CustomerId = VisitorId(position).ToString();
            Positions.Add(position);
            return position;
        }

        void Move(MonitoringPositionDTO p, PositionState state, long? checkpointId)
        {
            p.PositionState = state;
            if (checkpointId != null)
                p.CheckoutId = checkpointId.Value;
            else if (p.CheckoutId == 0)
                p.CheckoutId = Checkpoints.Where(c => c.LineId == p.LineId.ToString()).OrderBy(c => c.Status != CheckpointStatus.Started).Select(c => c.Id).FirstOrDefault();
            if (state == PositionState.CalledToCheckPoint)
            {
                p.CallTime = DateTime.Now;
                p.PostponedCall = false;
            }
            if (state == PositionState.NearCheckPoint)
                p.CheckPointZoneEnterTime = DateTime.Now;
            if (state == PositionState.ServiceStarted)
                p.ServiceStartedTime = DateTime.Now;
            if (Served(p) && p.CheckoutId != 0)
                Checkpoint(p.CheckoutId).LastEndServiceTime = DateTime.Now;
        }

        /// <summary> A position that staff may still act on. </summary>
        MonitoringPositionDTO Open(long positionId)
        {
            var p = Position(positionId);
            return Served(p) ? throw ApiError.AlreadyServed() : p;
        }

        public void JoinLine(JoinLineRequest request)
        {
            var line = Line(request.StoreId.ToString(), request.LineId.ToString());
            // a line is closed while none of its checkpoints is open
            if (line.NotActive || line.Finishing || Checkpoints.Where(c => c.LineId == line.Id).All(c => c.Status == CheckpointStatus.Finished))
                throw ApiError.InvalidState(InvalidStateReason.Line_QueueAlreadyStarted);
            if (!string.IsNullOrEmpty(request.PhoneNumber) && Positions.Any(p => p.LineId == request.LineId && p.PhoneNumber == request.PhoneNumber && Waiting(p)))
                throw ApiError.InvalidState(InvalidStateReason.Position_IsAlreadyInQueue);
            if (request.TimeSlotId != null)
                CheckSlot(line, request.TimeSlotId.Value, Math.Max(1, request.VisitorsCount), null);
            var p = AddPosition(line, $"{request.CustomerFirstName} {request.CustomerLastName}".Trim(), request.PhoneNumber, request.Language, request.VisitorsCount, request.Mode, request.TimeSlotId, request.ServiceId, null);
            p.Comment = request.Comments;
        }

        public CheckReservationCodeResultDTO CheckReservationCode(CheckReservationCodeRequest request)
        {
            var shop = ShopByMonitoringId(request.MonitoringId);
            var p = Positions.LastOrDefault(x => x.StoreId.ToString() == shop.Id && !Gone(x) && !string.IsNullOrEmpty(request.Code) && (x.ReservationCode == request.Code || x.NfcTagId == request.Code))
                ?? throw ApiError.UnknownCode();
            if (Served(p))
                throw ApiError.AlreadyServed();
            var start = p.TimeSlotId == null ? p.JoinTime : SlotStart(p.TimeSlotId.Value);
            var end = p.TimeSlotId == null ? p.JoinTime.Date + Hours.To : start.AddMinutes(Hours.SlotMinutes);
            return new CheckReservationCodeResultDTO { TimeSlotStart = start, TimeSlotEnd = end, PositionCount = p.RegisteredPersonsQuantity, PositionId = p.PositionId };
        }

        public RegisterPositionAtCheckpointRequestResult Register(RegisterPositionAtCheckpointRequest request)
        {
            var shop = ShopByMonitoringId(request.MonitoringId);
            var p = request.PositionId != 0 ? Position(request.PositionId)
                : Positions.LastOrDefault(x => x.StoreId.ToString() == shop.Id && x.ReservationCode == request.Code && !Gone(x)) ?? throw ApiError.UnknownCode();
            if (Served(p))
                throw ApiError.AlreadyServed();
            var result = new RegisterPositionAtCheckpointRequestResult { PositionId = p.PositionId, Identity = p.Identity, NotCalled = Waiting(p) };
            if (result.NotCalled && !request.ForceRegisterIfNotCalled)
                return result;
            Move(p, PositionState.ServiceStarted, request.CheckpointId);
            result.Delay = p.TimeSlotId == null ? 0 : Math.Max(0, (int)(DateTime.Now - SlotStart(p.TimeSlotId.Value)).TotalMinutes);
            return result;
        }

        public void Call(long positionId, long? checkpointId) => Move(Open(positionId), PositionState.CalledToCheckPoint, checkpointId);

        public void Near(long positionId, long checkpointId) => Move(Open(positionId), PositionState.NearCheckPoint, checkpointId);

        public void StartService(long positionId, long checkpointId) => Move(Open(positionId), PositionState.ServiceStarted, checkpointId);

        public void FinishService(long positionId, long checkpointId) => Move(Open(positionId), PositionState.ManualFinished, checkpointId);

        public void FinishAll(string monitorId, long checkpointId)
        {
            var shop = ShopByMonitoringId(monitorId);
            foreach (var p in Positions.Where(x => x.StoreId.ToString() == shop.Id && x.CheckoutId == checkpointId && x.PositionState == PositionState.ServiceStarted))
                Move(p, PositionState.ManualFinished, checkpointId);
            Interval(Checkpoint(checkpointId));
        }

        public void Postpone(long positionId)
        {
            var p = Open(positionId);
            p.PositionState = PositionState.InLine;
            p.PostponedCall = true;
            p.PostponedCallIntervalBegin = DateTime.Now.AddMinutes(Hours.SlotMinutes);
            p.PostponedCallIntervalEnd = p.PostponedCallIntervalBegin.Value.AddMinutes(Hours.SlotMinutes);
        }

        public void Remove(long positionId) => Position(positionId).PositionState = PositionState.Removed;

        public void ChangePersons(long positionId, int persons) => Open(positionId).RegisteredPersonsQuantity = Math.Max(1, persons);

        #endregion

        #region Checkpoints

        /// <summary> An open checkpoint serves one time slot from its opening or its last "next group" on. </summary>
        void Interval(CheckpointDTO c)
        {
            c.CurrentTimeSlotStartTime = c.Status == CheckpointStatus.Started ? DateTime.Now : (DateTime?)null;
            c.ExpectedCurrentTimeSlotStopTime = c.CurrentTimeSlotStartTime?.AddMinutes(Hours.SlotMinutes);
        }

        public void SetStatus(long checkpointId, CheckpointStatus status)
        {
            var c = Checkpoint(checkpointId);
            c.Status = status;
            c.StatusTime = DateTime.Now;
            Interval(c);
        }

        public void UpdateCheckpoint(ApplyCheckpointChangesRequest request)
        {
            DateTime? Today(TimeDTO t) => int.TryParse(t?.Hours, out var h) && int.TryParse(t.Minutes, out var m) ? DateTime.Today.AddHours(h).AddMinutes(m) : (DateTime?)null;

            var c = Checkpoint(request.CheckpointId);
            c.HostName = request.HostName;
            c.OperatingFrom = Today(request.StartTime) ?? c.OperatingFrom;
            c.OperatingTo = Today(request.ClosingTime) ?? c.OperatingTo;
        }

        #endregion

        #region Chat

        public ChatMessagesRequestResult ChatOf(long positionId) => new ChatMessagesRequestResult { Messages = Chat.Where(m => m.PositionId == Position(positionId).PositionId).ToArray() };

        public void Send(SendChatMessagesRequest request) => Chat.Add(new ChatMessageDTO
        {
            Id = Chat.Count + 1,
            PositionId = Position(request.PositionId).PositionId,
            From = request.From,
            To = request.To,
            Text = request.Text,
            Name = request.Name,
            SendDateTime = request.SendDateTime == default(DateTime) ? DateTime.Now : request.SendDateTime,
        });

        public void MarkRead(ReadChatMessagesRequest request)
        {
            foreach (var m in Chat.Where(m => m.ReadDateTime == null && request.ReadedMessages?.Contains(m.Id) == true))
                m.ReadDateTime = request.ReadDateTime;
        }

        #endregion

        #region Terminals

        public TerminalDTO SetQuantity(SetAmountRequestDTO request, Func<TerminalDTO, int> max, Action<TerminalDTO, int> set)
        {
            var t = Terminal(request.TerminalId);
            set(t, Math.Clamp(request.Quantity, 0, max(t)));
            return t;
        }

        public bool Enable(string terminalId, bool enable) => Terminal(terminalId).IsEnable = enable;

        #endregion

        #region Customers and appointments

        public CustomerDTO[] CustomersByPhone(string phone) => string.IsNullOrWhiteSpace(phone) ? new CustomerDTO[0] : Customers.Where(c => c.PhoneNumber?.Contains(phone.Trim()) == true).ToArray();

        public AppointmentsRequestResult AppointmentsOf(string shopId, string lineId, DateTime date) => new AppointmentsRequestResult
        {
            Data = Appointments.Where(a => a.LineId == Line(shopId, lineId).Id && SlotStart(a.SlotId).Date == date.Date).OrderBy(a => a.SlotId).Select(a =>
            {
                var c = Customer(a.CustomerId);
                return new AppointmentDTO
                {
                    Id = a.Id,
                    Name = $"{c.FirstName} {c.LastName}".Trim(),
                    Email = c.Email,
                    PhoneNumber = c.PhoneNumber,
                    Service = string.Join(", ", Line(a.LineId).Services.Where(s => a.ServicesIds?.Contains(s.Id) == true).Select(s => s.Name)),
                    Time = new AppointmentTimeDTO { Id = a.SlotId.ToString(), Text = SlotText(a.SlotId) },
                    Comments = a.Comment,
                    StaffComments = a.StaffComment,
                };
            }).ToArray()
        };

        void Apply(Appointment a, int lineId, ServiceTimeDTO time, long[] servicesIds, string comment, string staffComment, int participants)
        {
            var line = Line(lineId.ToString());
            if (!long.TryParse(time?.Id, out var slotId))
                throw ApiError.Text(400, "Unknown time");
            if (slotId != a.SlotId || line.Id != a.LineId || participants > a.Participants)
                CheckSlot(line, slotId, Math.Max(1, participants), a.Id);
            a.LineId = line.Id;
            a.SlotId = slotId;
            a.ServicesIds = servicesIds;
            a.Comment = comment;
            a.StaffComment = staffComment;
            a.Participants = Math.Max(1, participants);
        }

        public CreateAppointmentRequestResult CreateAppointment(CreateAppointmentRequest request)
        {
            var customer = request.Customer ?? throw ApiError.Text(400, "No customer");
            var a = new Appointment { Id = NextId(Appointments.Select(x => x.Id)), Code = NewCode() };
            Apply(a, request.LineId, request.Time, request.ServicesIds, request.Comment, request.StaffComment, request.ParticipantsNumber);
            var known = Customers.FindIndex(c => c.Id == customer.Id);
            if (known < 0)
            {
                customer.Id = NextId(Customers.Select(c => c.Id));
                Customers.Add(customer);
            }
            else
                Customers[known] = customer;
            a.CustomerId = customer.Id;
            Appointments.Add(a);
            var line = Line(a.LineId);
            var service = line.Services.FirstOrDefault(s => a.ServicesIds?.Contains(s.Id) == true);
            return new CreateAppointmentRequestResult
            {
                Token = Guid.NewGuid().ToString("N"),
                ServiceId = service?.Id.ToString(),
                ServiceName = service?.Name,
                TimeSlot = new AppoitmentTimeSlotDTO { Id = a.SlotId.ToString(), StartTime = SlotStart(a.SlotId), StopTime = SlotStart(a.SlotId).AddMinutes(Hours.SlotMinutes) },
                FirstName = customer.FirstName,
                LastName = customer.LastName,
                Gender = customer.Gender.ToString(),
                Email = customer.Email,
                Phone = customer.PhoneNumber,
                Code = a.Code,
                LineId = long.Parse(line.Id),
                ShopId = long.Parse(line.ShopId),
            };
        }

        public void UpdateAppointment(UpdateAppointmentRequest request) =>
            Apply(AppointmentById(request.Id), request.LineId, request.Time, request.ServicesIds, request.Comment, request.StaffComment, request.ParticipantsNumber);

        public void DeleteAppointment(string id) => Appointments.Remove(AppointmentById(id));

        #endregion
    }
}
