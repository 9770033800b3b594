/*
 * Implements IMonitoringApi entirely in memory. Each operation first awaits a fixed Task.Delay,
 * then reads or changes the shared collections on FakeData (positions, appointments, checkpoints,
 * terminals and others) or returns fixed values. Because every method works on the same FakeData
 * lists, a change made through one call shows up in the next read, such as a position added by
 * JoinLine appearing in GetPositions. The three SubscribeOn methods set a flag and start a
 * self-repeating loop that pushes a snapshot of a collection to a callback until the matching
 * UnSubscribeOn method clears that flag.
 */
using Beacons.Core.Models;
using Beacons.Core.ViewModels.CheckpointMonitoringPage;
using ZalveLix.SyncApi.Management;
using CreateAppointmentRequest = Beacons.Core.Models.CreateAppointmentRequest;
using Models;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Beacons.Core.Servicies.Fakes
{
    /// <summary>
    /// Keeps no data of its own except three subscription flags; everything else lives in the
    /// FakeData collections, so separate instances share the same positions, terminals and
    /// checkpoints.
    /// </summary>
    public class FakeMonitoringApi
        : IMonitoringApi
    {
        /// <summary>
        /// Appends a new position on every call, even when one with the same PositionId already
        /// exists, so repeated calls leave duplicates that FirstOrDefault lookups elsewhere will
        /// not tell apart.
        /// </summary>
        public async Task ChangePositionPersonsQuantity(ChangePositionPersonsQuantityRequest request)
        {
            await Task.Delay(500);
            // Only PositionId, CheckoutId and RegisteredPersonsQuantity come from the request; the
            // rest are fixed values, with CallTime and PostponedCallIntervalBegin one minute ahead
            // of now and the interval end ten minutes ahead.
            FakeData.Positions.Add(new MonitoringPositionDTO
            {
                PositionId = request.PositionId,
                CheckoutId = request.CheckpointId,
                RegisteredPersonsQuantity = request.PersonsQuantity,
                PositionState = PositionState.InLine,
                Customer = "Keira Knightley",
                CustomerId = "1",
                JoinTime = DateTime.Now,
                CallTime = DateTime.Now.AddMinutes(1),
                CheckPointZoneEnterTime = DateTime.Now,
                ServiceStartedTime = DateTime.Now,
                StoreId = 1,
                LineId = 1,
                PostponedCall = false,
                PostponedCallIntervalBegin = DateTime.Now.AddMinutes(1),
                PostponedCallIntervalEnd = DateTime.Now.AddMinutes(10),
                Identity = PositionIdentity.MobileApp.ToString(),
                ReservationCode = "1234",
                TimeSlotId = 1234
            });
        }

        /// <summary>
        /// Returns the same PositionId whatever code is passed, with a ten-minute slot starting
        /// now, so any reservation code checks out.
        /// </summary>
        public async Task<CheckReservationCodeResultDTO> CheckReservationCode(CheckReservationCodeRequest request)
        {
            await Task.Delay(500);
            return new CheckReservationCodeResultDTO
            {
                PositionId = 12345,
                TimeSlotStart = DateTime.Now,
                TimeSlotEnd = DateTime.Now.AddMinutes(10)
            };
        }

        /// <summary>
        /// Adds an appointment that always has Id "1", so several calls create entries with the
        /// same Id and DeleteApoointment removes just the first one it finds.
        /// </summary>
        public async Task CreateAppointment(CreateAppointmentRequest request)
        {
            await Task.Delay(500);
            // When ServicesIds is null, the ?. stops the whole chain, FirstOrDefault and ToString
            // included, and Service ends up null rather than throwing.
            FakeData.Appointments.Add(new AppointmentDTO
            {
                Id = "1",
                Name = $"{request.Customer.FirstName} {request.Customer.LastName}",
                Email = request.Customer.Email,
                PhoneNumber = request.Customer.PhoneNumber,
                Service = request.ServicesIds?.FirstOrDefault().ToString(),
                Time = new AppointmentTimeDTO
                {
                    Id = "1",
                    Text = request.Time.Text,
                },
                Comments = request.Comment,
                StaffComments = request.StaffComment,
            });
        }

        /// <summary>
        /// Looks up by Id and removes the first match; an unknown Id is ignored without error.
        /// </summary>
        public async Task DeleteApoointment(DeleteAppointmentRequest request)
        {
            await Task.Delay(500);
            var item = FakeData.Appointments.FirstOrDefault(x => x.Id == request.Id);
            if (item != null)
                FakeData.Appointments.Remove(item);
        }

        /// <summary>
        /// Ends with the checkpoint in Finished state whether or not it already existed; for an
        /// unknown id 5 it first creates "Checkpoint5" in Finishing state, adds it, then sets it to
        /// Finished.
        /// </summary>
        public async Task FinishCheckpoint(long checkpointId)
        {
            await Task.Delay(500);
            var checkpoint = FakeData.Checkpoints.FirstOrDefault(x => x.Id == checkpointId);
            if (checkpoint == null)
            {
                checkpoint = new CheckpointDTO
                {
                    Id = checkpointId,
                    LineId = "1",
                    Name = $"Checkpoint{checkpointId}",
                    Status = CheckpointStatus.Finishing,
                    StatusTime = DateTime.Now,
                    Capacity = 1,
                    Overbooking = 2,
                    CurrentTimeSlotStartTime = DateTime.Now,
                    ExpectedCurrentTimeSlotStopTime = DateTime.Now.AddMinutes(10)
                };
                FakeData.Checkpoints.Add(checkpoint);
            }
            // This assignment also reaches checkpoints found in the list, since the lookup returns
            // the object held by FakeData.
            checkpoint.Status = CheckpointStatus.Finished;
        }

        /// <summary>
        /// Moves every position at this checkpoint that is in ServiceStarted state to
        /// ManualFinished; monitorId is not used, and positions in any other state are left alone.
        /// </summary>
        public async Task FinishServiceForAllStartedPositions(string monitorId, long checkpointId)
        {
            await Task.Delay(500);
            // The filter compares CheckoutId, the field that ChangePositionPersonsQuantity fills
            // from the request's CheckpointId.
            FakeData.Positions.Where(x => x.CheckoutId == checkpointId && x.PositionState == PositionState.ServiceStarted).
                Foreach(x => x.PositionState = PositionState.ManualFinished);
        }

        /// <summary>
        /// Waits only; no position changes, so this and ForceStartService have no effect on what
        /// GetPositions returns.
        /// </summary>
        public async Task ForceFinishService(ForceStartFinishServiceRequestDTO request)
        {
            await Task.Delay(500);            
        }

        public async Task ForceStartService(ForceStartFinishServiceRequestDTO request)
        {
            await Task.Delay(500);
        }

        /// <summary>
        /// shopId, lineId and date are not used: every stored appointment is returned.
        /// </summary>
        public async Task<AppointmentDTO[]> GetAppointments(string shopId, string lineId, DateTime date)
        {
            await Task.Delay(500);
            // ToArray gives the caller an array built now, so later adds or removes on
            // FakeData.Appointments do not change it.
            return FakeData.Appointments.ToArray();
        }

        public async Task<BeaconDTO[]> GetBeaconList(string shopId)
        {
            await Task.Delay(500);
            return FakeData.Beacons.ToArray();
        }

        /// <summary>
        /// Returns a profile in which the three listed permissions are all true, whoever calls it.
        /// </summary>
        public async Task<UserProfileRequestResult> GetCurrentUserProfile()
        {
            await Task.Delay(500);
            return new UserProfileRequestResult
            {
                Permissions = new UserRights
                {
                    CanViewBeacon = true,
                    CanGiveAccessFromMonitor = true,
                    CanGiveOpenAndCloseCheckpoints = true
                }
            };
        }

        /// <summary>
        /// The phone argument does not filter; all stored customers are returned.
        /// </summary>
        public async Task<CustomerDTO[]> GetCustomers(string phone)
        {
            await Task.Delay(500);
            return FakeData.Customers.ToArray();
        }

        /// <summary>
        /// Returns all positions regardless of monitorId; the private overload further down, taking
        /// a callback, is what the positions subscription loop uses.
        /// </summary>
        public async Task<MonitoringPositionDTO[]> GetPositions(string monitorId)
        {
            await Task.Delay(500);
            return FakeData.Positions.ToArray();
        }

        public async Task<LineServiceDTO[]> GetServices(string shopId, string lineId)
        {
            await Task.Delay(500);
            return FakeData.Services.ToArray();
        }

        public async Task<ShopDTO[]> GetShopList()
        {
            await Task.Delay(500);
            return FakeData.Shops.ToArray();
        }

        public async Task<TerminalDTO[]> GetTerminalList(string shopId)
        {
            await Task.Delay(500);
            return FakeData.Terminals.ToArray();
        }

        /// <summary>
        /// Login, like TryLogout and UpdateToken, only waits and keeps no session state.
        /// </summary>
        public async Task Login(UserLoginDTO userLoginDTO)
        {
            await Task.Delay(500);
        }

        public async Task PostponePosition(PostponePositionRequestDTO request)
        {
            await Task.Delay(500);
        }

        /// <summary>
        /// Finds the position by PositionId and, if missing, creates and stores one so the returned
        /// result always refers to a stored position.
        /// </summary>
        public async Task<RegisterPositionAtCheckpointRequestResult> RegisterPositionAtCheckpoint(RegisterPositionAtCheckpointRequest request)
        {
            await Task.Delay(500);
            var position = FakeData.Positions.FirstOrDefault(x => x.PositionId == request.PositionId);
            if (position == null)
            {
                // A new position gets SMS as its identity and CheckoutId 1, whatever checkpoint
                // the request names.
                position = new MonitoringPositionDTO
                {
                    PositionId = request.PositionId,
                    CustomerId = "1",
                    Customer = "Orlando Bloom",
                    PositionState = PositionState.InLine,
                    JoinTime = DateTime.Now,
                    CallTime = DateTime.Now.AddMinutes(1),
                    CheckPointZoneEnterTime = DateTime.Now,
                    ServiceStartedTime = DateTime.Now,
                    StoreId = 1,
                    LineId = 1,
                    CheckoutId = 1,
                    PostponedCall = false,
                    PostponedCallIntervalBegin = DateTime.Now.AddMinutes(1),
                    PostponedCallIntervalEnd = DateTime.Now.AddMinutes(10),
                    Identity = PositionIdentity.SMS.ToString(),
                    RegisteredPersonsQuantity = 4,
                    ReservationCode = "1234",
                    TimeSlotId = 1
                };
                FakeData.Positions.Add(position);
            }
            // Identity reflects the stored position, so an existing position keeps its own
            // identity while a newly created one reports SMS; Delay is always 0 and NotCalled
            // always true.
            return new RegisterPositionAtCheckpointRequestResult
            {
                Delay = 0,
                PositionId = request.PositionId,
                Identity = position.Identity.ToString(),
                NotCalled = true,
            };

        }

        /// <summary>
        /// Removes only the first position with a matching PositionId; nothing happens when none
        /// matches.
        /// </summary>
        public async Task RemovePosition(RemovePositionRequestDTO request)
        {
            await Task.Delay(500);
            var position = FakeData.Positions.FirstOrDefault(x => x.PositionId == request.PositionId);
            if (position != null)
                FakeData.Positions.Remove(position);
        }

        /// <summary>
        /// Creates a terminal on first use of an unknown TerminalId and then sets its card count;
        /// for Id "7" and Quantity 25 the new terminal has Cards 25, Coins 40, Tickets 40 and
        /// maxima of 100.
        /// </summary>
        public async Task<TerminalDTO> SetTerminalCardsQuantity(SetAmountRequestDTO request)
        {
            await Task.Delay(500);
            var terminal = FakeData.Terminals.FirstOrDefault(x => x.Id == request.TerminalId);
            if (terminal == null)
            {
                terminal = new TerminalDTO
                {
                    Id = request.TerminalId,
                    ShopId = "1",
                    Cards = request.Quantity,
                    Name = "Terminal1",
                    HasThermalPrinter = true,
                    HasCoinAcceptor = false,
                    HasCardDispenser = false,
                    MaxCards = 100,
                    MaxCoins = 100,
                    MaxTickets = 100,
                    Tickets = 40,
                    Coins = 40,
                    MinCardsLevelNotification = 10,
                    MaxCoinsLevelNotification = 10,
                    MinTicketsLevelNotification = 10,
                    Type = TerminalType.InfoPad.ToString()
                };
                FakeData.Terminals.Add(terminal);
            }
            // Setting Cards after the lookup is what updates an existing terminal; for a new one
            // it repeats the value already given at creation.
            terminal.Cards = request.Quantity;
            // The returned object is the same one stored in FakeData.Terminals, so changes the
            // caller makes to it affect later reads.
            return terminal;
        }

        /// <summary>
        /// Same flow as SetTerminalCardsQuantity, except the request quantity goes to Coins and a
        /// new terminal starts with Cards 40.
        /// </summary>
        public async Task<TerminalDTO> SetTerminalCoinsQuantity(SetAmountRequestDTO request)
        {
            await Task.Delay(500);
            var terminal = FakeData.Terminals.FirstOrDefault(x => x.Id == request.TerminalId);
            if (terminal == null)
            {
                terminal = new TerminalDTO
                {
                    Id = request.TerminalId,
                    ShopId = "1",
                    Cards = 40,
                    Name = "Terminal1",
                    HasThermalPrinter = true,
                    HasCoinAcceptor = false,
                    HasCardDispenser = false,
                    MaxCards = 100,
                    MaxCoins = 100,
                    MaxTickets = 100,
                    Tickets = 40,
                    Coins = request.Quantity,
                    MinCardsLevelNotification = 10,
                    MaxCoinsLevelNotification = 10,
                    MinTicketsLevelNotification = 10,
                    Type = TerminalType.InfoPad.ToString()
                };
                FakeData.Terminals.Add(terminal);
            }
            terminal.Coins = request.Quantity;
            return terminal;
        }

        /// <summary>
        /// Same flow again with Tickets taking the request quantity; a new terminal starts with
        /// Cards and Coins at 40.
        /// </summary>
        public async Task<TerminalDTO> SetTerminalTicketsQuantity(SetAmountRequestDTO request)
        {
            await Task.Delay(500);
            var terminal = FakeData.Terminals.FirstOrDefault(x => x.Id == request.TerminalId);
            if (terminal == null)
            {
                terminal = new TerminalDTO
                {
                    Id = request.TerminalId,
                    ShopId = "1",
                    Cards = 40,
                    Name = "Terminal1",
                    HasThermalPrinter = true,
                    HasCoinAcceptor = false,
                    HasCardDispenser = false,
                    MaxCards = 100,
                    MaxCoins = 100,
                    MaxTickets = 100,
                    Tickets = request.Quantity,
                    Coins = 40,
                    MinCardsLevelNotification = 10,
                    MaxCoinsLevelNotification = 10,
                    MinTicketsLevelNotification = 10,
                    Type = TerminalType.InfoPad.ToString()
                };
                FakeData.Terminals.Add(terminal);
            }
            terminal.Tickets = request.Quantity;
            return terminal;
        }

        /// <summary>
        /// The hash argument is not used; the same settings object with fixed values is returned on
        /// every call.
        /// </summary>
        public async Task<ServiceSettingsDTO> Settings(string hash)
        {
            await Task.Delay(500);
            return new ServiceSettingsDTO
            {
                MixedLinesUuid = "FAA00000-0033-1756-0290-000000000001",
                SupportedBeaconUuids = new[] { "FAA00000-0033-1756-0290-000000000000" },
                OutOfBeaconRangeTimelapse = 40,
                OutOfBeaconNearRangeTimelapse = 25,
                OutOfBeaconNearRangeDistanceLimitInDbm = -90,
            };
        }

        /// <summary>
        /// Mirrors FinishCheckpoint: an unknown id is created in Starting state and stored, and the
        /// checkpoint always ends in Started state.
        /// </summary>
        public async Task StartCheckpoint(long checkpointId)
        {
            await Task.Delay(500);
            var checkpoint = FakeData.Checkpoints.FirstOrDefault(x => x.Id == checkpointId);
            if (checkpoint == null)
            {
                checkpoint = new CheckpointDTO
                {
                    Id = checkpointId,
                    LineId = "1",
                    Name = $"Checkpoint{checkpointId}",
                    Status = CheckpointStatus.Starting,
                    StatusTime = DateTime.Now,
                    Capacity = 1,
                    Overbooking = 2,
                    CurrentTimeSlotStartTime = DateTime.Now,
                    ExpectedCurrentTimeSlotStopTime = DateTime.Now.AddMinutes(10)
                };
                FakeData.Checkpoints.Add(checkpoint);
            }
            checkpoint.Status = CheckpointStatus.Started;
        }

        /// <summary>
        /// Controls the checkpoint polling loop: GetCheckpoints checks it on each pass and stops
        /// once UnSubscribeOnCheckpoints sets it false.
        /// </summary>
        private bool _subsciptionOnCheckpointsIsActive = false;

        /// <summary>
        /// shopId and lineId are not used, and onError and onCompleted are never invoked; only
        /// onCheckpointsChanged receives data.
        /// </summary>
        public async Task SubscribeOnCheckpoints(
            string shopId,
            string lineId,
            Action<CheckpointDTO[]> onCheckpointsChanged,
            Action<Exception> onError,
            Action onCompleted)
        {
            await Task.Delay(200);
            _subsciptionOnCheckpointsIsActive = true;
            // The loop is async void and not awaited, but its first callback runs synchronously
            // before its first await, so this method completes after the first snapshot has been
            // delivered.
            GetCheckpoints(onCheckpointsChanged);
        }

        /// <summary>
        /// Each pass sends the current checkpoints, waits two seconds and calls itself again; since
        /// the recursive call happens after an await, each earlier call has already yielded and the
        /// call stack does not grow.
        /// </summary>
        private async void GetCheckpoints(Action<CheckpointDTO[]> onCheckpointsChanged)
        {
            // The flag is read on entry to every pass, so a pass that wakes after unsubscribing
            // delivers nothing and the loop ends.
            if (_subsciptionOnCheckpointsIsActive)
            {
                onCheckpointsChanged.Invoke(FakeData.Checkpoints.ToArray());
                await Task.Delay(2000);
                GetCheckpoints(onCheckpointsChanged);
            }
        }

        /// <summary>
        /// Same role as the checkpoint flag, for the lines loop started by SubscribeOnLines.
        /// </summary>
        bool _subsciptionOnLinesIsActive = false;

        /// <summary>
        /// Works like SubscribeOnCheckpoints but pushes FakeData.Lines and repeats every second
        /// rather than every two seconds.
        /// </summary>
        public async Task SubscribeOnLines(
            string shopId,
            Action<LineDTO[]> onLinesChanged,
            Action<Exception> onError,
            Action onCompleted)
        {
            await Task.Delay(200);
            _subsciptionOnLinesIsActive = true;
            GetLines(onLinesChanged);
        }

        /// <summary>
        /// Runs one pass per second while the lines flag is set, sending a new array of all lines
        /// each time.
        /// </summary>
        private async void GetLines(Action<LineDTO[]> onLinesChanged)
        {
            if (_subsciptionOnLinesIsActive)
            {
                onLinesChanged.Invoke(FakeData.Lines.ToArray());
                await Task.Delay(1000);
                GetLines(onLinesChanged);
            }
        }

        /// <summary>
        /// Same role for the positions loop started by SubscribeOnPositions.
        /// </summary>
        private bool _subsciptionOnPositionsIsActive = false;

        /// <summary>
        /// monitorId, onError and onCompleted are not used; positions are pushed every two seconds
        /// until UnSubscribeOnPositions clears the flag.
        /// </summary>
        public async Task SubscribeOnPositions(
            string monitorId,
            Action<MonitoringPositionDTO[]> onPositionsChanged,
            Action<Exception> onError,
            Action onCompleted)
        {
            await Task.Delay(200);
            _subsciptionOnPositionsIsActive = true;
            GetPositions(onPositionsChanged);
        }

        /// <summary>
        /// Overloads the public GetPositions by parameter type; this one pushes snapshots to the
        /// callback instead of returning them.
        /// </summary>
        private async void GetPositions(Action<MonitoringPositionDTO[]> onPositionsChanged)
        {
            if (_subsciptionOnPositionsIsActive)
            {
                onPositionsChanged.Invoke(FakeData.Positions.ToArray());
                await Task.Delay(2000);
                GetPositions(onPositionsChanged);
            }
        }

        /// <summary>
        /// Only waits; the subscription flags are not touched, so active polling loops keep running
        /// after it.
        /// </summary>
        public async Task TryLogout()
        {
            await Task.Delay(500);
        }

        /// <summary>
        /// For an existing appointment only the comments and service are replaced; name, contact
        /// details and time are kept.
        /// </summary>
        public async Task UpdateAppointment(UpdateAppointmentRequest request)
        {
            await Task.Delay(500);
            var appointment = FakeData.Appointments.FirstOrDefault(x => x.Id == request.Id);
            if (appointment != null)
            {
                appointment.Comments = request.Comment;
                appointment.StaffComments = request.StaffComment;
                // A null ServicesIds makes Service null here, overwriting whatever service the
                // appointment had.
                appointment.Service = request.ServicesIds?.FirstOrDefault().ToString();
            }
            else
            {
                // For an unknown Id an appointment is built from the first stored customer; the ?.
                // leaves those fields null when there are no customers. The object is assigned
                // only to the local variable and is not added to FakeData.Appointments.
                appointment = new AppointmentDTO
                {
                    Id = request.Id,
                    Name = FakeData.Customers.FirstOrDefault()?.FirstName,
                    Email = FakeData.Customers.FirstOrDefault()?.Email,
                    PhoneNumber = FakeData.Customers.FirstOrDefault()?.PhoneNumber,
                    Service = request.ServicesIds?.FirstOrDefault().ToString(),
                    Time = new AppointmentTimeDTO
                    {
                        Id = request.Time.Id,
                        Text = request.Time.Text,
                    },
                    Comments = request.Comment,
                    StaffComments = request.StaffComment,
                };
            }
        }

        public async Task UpdateToken(TokenDTO tokenDTO)
        {
            await Task.Delay(500);
        }

        /// <summary>
        /// Explicit interface implementation, so calls made through an IMonitoringApi reference
        /// resolve here rather than to the public CreateAppointment above.
        /// </summary>
        async Task<CreateAppointmentRequestResult> IMonitoringApi.CreateAppointment(CreateAppointmentRequest request)
        {
            await Task.Delay(500);
            // Builds an appointment with Id "2" only to supply the Token; it is not added to
            // FakeData.Appointments, so GetAppointments will not list it.
            var appointment = new AppointmentDTO
            {
                Id = "2",
                Name = $"{request.Customer.FirstName} {request.Customer.LastName}",
                Email = request.Customer.Email,
                PhoneNumber = request.Customer.PhoneNumber,
                Service = request.ServicesIds?.FirstOrDefault().ToString(),
                Time = new AppointmentTimeDTO
                {
                    Id = request.Time.Id,
                    Text = request.Time.Text,
                },
                Comments = request.Comment,
                StaffComments = request.StaffComment,
            };
            // ServiceId and ServiceName both hold the first service id as text; the slot runs from
            // now for ten minutes, and Gender, Code and ShopId are fixed values.
            return new CreateAppointmentRequestResult
            {
                Token = appointment.Id,
                ServiceId = request.ServicesIds?.FirstOrDefault().ToString(),
                ServiceName = request.ServicesIds?.FirstOrDefault().ToString(),
                TimeSlot = new AppoitmentTimeSlotDTO
                {
                    Id = request.Time.Id,
                    StartTime = DateTime.Now,
                    StopTime = DateTime.Now.AddMinutes(10)
                },
                FirstName = request.Customer.FirstName,
                LastName = request.Customer.LastName,
                Gender = "Female",
                Email = request.Customer.Email,
                Phone = request.Customer.PhoneNumber,
                Code = "1234",
                LineId = request.LineId,
                ShopId = 1,
            };
        }

        /// <summary>
        /// lineId and serviceId are not used; all stored service date-times are returned.
        /// </summary>
        public async Task<ServiceDateTimeDTO[]> GetServiceDateTimes(string lineId, string serviceId)
        {
            await Task.Delay(500);
            return FakeData.ServiceDateTimes.ToArray();
        }

        /// <summary>
        /// Returns true and sets IsEnable on the stored terminal when the id is found, false when
        /// it is not; unlike the SetTerminal methods, no terminal is created.
        /// </summary>
        public async Task<bool> EnableTerminal(string terminalId)
        {
            await Task.Delay(500);
            var terminal = FakeData.Terminals.FirstOrDefault(x => x.Id == terminalId);
            if (terminal != null)
            {
                terminal.IsEnable = true;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Mirror of EnableTerminal, clearing IsEnable; an unknown id gives false.
        /// </summary>
        public async Task<bool> DisableTerminal(string terminalId)
        {
            await Task.Delay(500);
            var terminal = FakeData.Terminals.FirstOrDefault(x => x.Id == terminalId);
            if (terminal != null)
            {
                terminal.IsEnable = false;
                return true;
            }
            return false;
        }

        /// <summary>
        /// The flag is cleared only after the half-second wait, so a loop pass falling inside that
        /// window can still deliver one more snapshot.
        /// </summary>
        public async Task UnSubscribeOnPositions(string monitorId)
        {
            await Task.Delay(500);
            _subsciptionOnPositionsIsActive = false;
        }

        public async Task UnSubscribeOnLines(string shopId)
        {
            await Task.Delay(500);
            _subsciptionOnLinesIsActive = false;
        }

        /// <summary>
        /// Both parameters default to null and are not used; one call stops every running
        /// checkpoint loop, since they all read the same flag.
        /// </summary>
        public async Task UnSubscribeOnCheckpoints(string shopId = null, string lineId = null)
        {
            await Task.Delay(500);
            _subsciptionOnCheckpointsIsActive = false;
        }

        /// <summary>
        /// Only HostName is copied from the request; an unknown CheckpointId is ignored without
        /// creating a checkpoint.
        /// </summary>
        public async Task ApplyChekcpointChanges(ApplyCheckpointChangesRequest request)
        {
            await Task.Delay(500);
            var checkpoint = FakeData.Checkpoints.FirstOrDefault(x => x.Id == request.CheckpointId);
            if (checkpoint != null)
            {
                checkpoint.HostName = request.HostName;
            }
        }

        /// <summary>
        /// Moves the matching position to CalledToCheckPoint regardless of its current state;
        /// positions not found are skipped.
        /// </summary>
        public async Task ForceCall(ForceCallServiceRequest request)
        {
            await Task.Delay(500);
            var position = FakeData.Positions.FirstOrDefault(x => x.PositionId == request.PositionId);
            if (position != null)
            {
                position.PositionState = PositionState.CalledToCheckPoint;
            }
        }

        /// <summary>
        /// Appends a new position on every call with state InLine and Email identity; no PositionId
        /// or CheckoutId is set, so those keep their type defaults.
        /// </summary>
        public async Task JoinLine(JoinLineRequest request)
        {
            await Task.Delay(500);
            var item = new MonitoringPositionDTO
            {
                StoreId = request.StoreId,
                LineId = request.LineId,
                RegisteredPersonsQuantity = request.VisitorsCount,
                PhoneNumber = request.PhoneNumber,
                Language = request.Language,
                Customer = $"{request.CustomerFirstName} {request.CustomerLastName}",
                PositionState = PositionState.InLine,
                JoinTime = DateTime.Now,
                Identity = PositionIdentity.Email.ToString(),
                ReservationCode = "1234"
            };
            FakeData.Positions.Add(item);
        }

        public async Task ForceNearCheckpoint(string storeId, string lineId, long checkpointId, string positionId)
        {
            await Task.Delay(300);
            // positionId arrives as a string, so the stored PositionId is converted with ToString
            // before the comparison; only an exact text match is found.
            var position = FakeData.Positions.FirstOrDefault(x => x.PositionId.ToString() == positionId);
            if (position != null)
            {
                position.PositionState = PositionState.NearCheckPoint;
            }
        }

        /// <summary>
        /// VendorAccepts and VendorRefuses wait 300 ms and change nothing; none of their arguments
        /// are used.
        /// </summary>
        public async Task VendorAccepts(string storeId, string lineId, long checkpointId, string delay)
        {
            await Task.Delay(300);
        }

        public async Task VendorRefuses(string storeId, string lineId, long checkpointId, string delay)
        {
            await Task.Delay(300);
        }

        /// <summary>
        /// The QR, chat and battery calls wait 100 ms and store nothing, so sent chat messages
        /// never come back from ChatMessages.
        /// </summary>
        public async Task SendErrorQrString(QrCodeErrorRequest request)
        {
            await Task.Delay(100);
        }

        /// <summary>
        /// Always returns an empty message array, whatever the request asks for.
        /// </summary>
        public async Task<ChatMessagesRequestResult> ChatMessages(ChatMessagesRequest request)
        {
            await Task.Delay(100);
            return new ChatMessagesRequestResult
            {
                Messages = new ChatMessageDTO[] { }
            };
        }

        public async Task SendChatMessage(SendChatMessagesRequest request)
        {
            await Task.Delay(100);
        }

        public async Task ReadChatMessages(ReadChatMessagesRequest request)
        {
            await Task.Delay(100);
        }

        public async Task SendBatteryLowLevel(SendBatteryLowDTO request)
        {
            await Task.Delay(100);
        }

        /// <summary>
        /// Returns a TimeSlotsRequestResult with only the defaults set by its constructor, after a
        /// 600 ms wait.
        /// </summary>
        public async Task<TimeSlotsRequestResult> TimeSlots(TimeSlotsRequest request)
        {
            await Task.Delay(600);
            return new TimeSlotsRequestResult();
        }

        /// <summary>
        /// shopId and lineId do not filter; all stored checkpoints, including any made by
        /// StartCheckpoint or FinishCheckpoint, are returned.
        /// </summary>
        public async Task<CheckpointDTO[]> LoadCheckpoins(string shopId, string lineId)
        {
            await Task.Delay(600);
            return FakeData.Checkpoints.ToArray();
        }
    }
}
