/*
 * Builds a fixed in-memory set of sample records (appointments, beacons, customers, queue
 * positions, services, a shop, a checkpoint, a line and a terminal) and exposes each set through a
 * public static list. A static constructor fills the lists once, the first time the class is used,
 * by calling one private builder per set. The records point at each other through matching ids,
 * such as shop "1", line "1" and time slot 1, so lookups that join them find a match. Every
 * DateTime.Now value is read at that moment, so the timestamps stay fixed for the life of the
 * process.
 */
using System;
using System.Collections.Generic;
using Beacons.Core.Models;
using Beacons.Core.ViewModels.CheckpointMonitoringPage;
using Models;

namespace Beacons.Core.Servicies.Fakes
{
    /// <summary>
    /// Because the class is static with a static constructor, the runtime runs the constructor
    /// before the first access to any of these fields, so callers never see the filled lists as
    /// null.
    /// </summary>
    public static class FakeData
    {
        /// <summary>
        /// The lists are public, mutable and shared by every caller in the process, so adding,
        /// removing or replacing an item (or the whole list) is seen by all later readers.
        /// </summary>
        public static List<AppointmentDTO> Appointments;
        public static List<BeaconDTO> Beacons;
        public static List<CustomerDTO> Customers;
        public static List<MonitoringPositionDTO> Positions;
        public static List<LineServiceDTO> Services;
        public static List<ShopDTO> Shops;
        public static List<TerminalDTO> Terminals;
        public static List<ServiceDateTimeDTO> ServiceDateTimes;
        public static List<CheckpointDTO> Checkpoints;
        public static List<LineDTO> Lines;

        /// <summary>
        /// The order matters in one place: CreateServices must run before CreateLines, because the
        /// line copies Services into an array. If the two calls were swapped, Services would still
        /// be null, ToArray would throw, and since this is a static constructor every later access
        /// to FakeData would fail with a TypeInitializationException.
        /// </summary>
        static FakeData()
        {
            CreateAppointments();
            CreateBeacons();
            CreateCustomers();
            CreatePositions();
            CreateServices();
            CreateShops();
            CreateCheckpoints();
            CreateLines();
            CreateTerminals();
        }

        /// <summary>
        /// Three appointments with string ids "1" to "3". All three reuse time id "1" and only the
        /// Text changes, so code that tells slots apart by id sees one slot.
        /// </summary>
        private static void CreateAppointments()
        {
            Appointments = new List<AppointmentDTO>
            {
                new AppointmentDTO
                {
                    Id = "1",
                    Name = "John",
                    Email = "john@mail.cpm",
                    PhoneNumber = "111",
                    Service = "Some service",
                    Time = new AppointmentTimeDTO
                    {
                        Id = "1",
                        Text = "12:00-12:10"
                    },
                    Comments = "Some comments"
                },
                new AppointmentDTO
                {
                    Id = "2",
                    Name = "Bob",
                    Email = "bob@mail.cpm",
                    PhoneNumber = "111",
                    Service = "Some service",
                    Time = new AppointmentTimeDTO
                    {
                        Id = "1",
                        Text = "13:00-13:10"
                    },
                    Comments = "Some comments"
                },
                new AppointmentDTO
                {
                    Id = "3",
                    Name = "Kate",
                    Email = "kate@mail.cpm",
                    PhoneNumber = "111",
                    Service = "Some service",
                    Time = new AppointmentTimeDTO
                    {
                        Id = "1",
                        Text = "14:00-14:10"
                    },
                    Comments = "Some comments"
                },
            };
        }

        /// <summary>
        /// One beacon with major 6 and minor 1. Its three dates all take the time at type
        /// initialization, so they never move forward while the process runs.
        /// </summary>
        private static void CreateBeacons()
        {
            Beacons = new List<BeaconDTO>
            {
                new BeaconDTO
                {
                    Id = "1",
                    Name = "Vegetable beacon",
                    Major = 6,
                    Minor = 1,
                    InstallDate = DateTime.Now,
                    LastChargeDate = DateTime.Now,
                    LastSignalDate = DateTime.Now,
                    Battery = 68
                }
            };
        }

        /// <summary>
        /// One customer with id "1". Gender is a plain integer here, not an enum.
        /// </summary>
        private static void CreateCustomers()
        {
            Customers = new List<CustomerDTO>
            {
                new CustomerDTO
                {
                    Id = "1",
                    FirstName = "Elena",
                    LastName = "Smith",
                    Email = "elena@mail.com",
                    PhoneNumber = "123",
                    Gender = 1
                }
            };
        }

        /// <summary>
        /// Three queue positions, ids 12345 to 12347. Each has a different PositionState (in line,
        /// called to checkpoint, service started) and a different identity, so the sample set
        /// covers each of those states once.
        /// </summary>
        private static void CreatePositions()
        {
            Positions = new List<MonitoringPositionDTO>
            {
                new MonitoringPositionDTO
                {
                    // Identity is stored as the enum member name from ToString, for example
                    // "MobileApp", so readers must compare strings or parse the name back.
                    // CallTime is join time plus one minute, and the postponed-call window runs
                    // from one to ten minutes after initialization. Each DateTime.Now is read on
                    // its own, so values written as "now" can differ by a few ticks.
                    PositionId = 12345,
                    CustomerId = "1",
                    Customer = "Johnny Depp",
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
                    Identity = PositionIdentity.MobileApp.ToString(),
                    RegisteredPersonsQuantity = 4,
                    ReservationCode = "1234",
                    TimeSlotId = 1
                },
                new MonitoringPositionDTO
                {
                    PositionId = 12346,
                    CustomerId = "12",
                    Customer = "Johnny St",
                    PositionState = PositionState.CalledToCheckPoint,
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
                    Identity = PositionIdentity.Appointment.ToString(),
                    RegisteredPersonsQuantity = 1,
                    ReservationCode = "1235",
                    TimeSlotId = 1
                },
                new MonitoringPositionDTO
                {
                    PositionId = 12347,
                    CustomerId = "13",
                    Customer = "Johnny Dr.",
                    PositionState = PositionState.ServiceStarted,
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
                    Identity = PositionIdentity.ScreenCall.ToString(),
                    RegisteredPersonsQuantity = 1,
                    ReservationCode = "1236",
                    TimeSlotId = 1
                },
            };
        }

        /// <summary>
        /// Ten services with integer ids 1 to 10 and names "Service1" to "Service10". This list
        /// must exist before CreateLines runs.
        /// </summary>
        private static void CreateServices()
        {
            Services = new List<LineServiceDTO>
            {
                new LineServiceDTO
                {
                    Id = 1,
                    Name = "Service1"
                },
                new LineServiceDTO
                {
                    Id = 2,
                    Name = "Service2"
                },
                new LineServiceDTO
                {
                    Id = 3,
                    Name = "Service3"
                },
                new LineServiceDTO
                {
                    Id = 4,
                    Name = "Service4"
                },
                new LineServiceDTO
                {
                    Id = 5,
                    Name = "Service5"
                },
                new LineServiceDTO
                {
                    Id = 6,
                    Name = "Service6"
                },
                new LineServiceDTO
                {
                    Id = 7,
                    Name = "Service7"
                },
                new LineServiceDTO
                {
                    Id = 8,
                    Name = "Service8"
                },
                new LineServiceDTO
                {
                    Id = 9,
                    Name = "Service9"
                },
                new LineServiceDTO
                {
                    Id = 10,
                    Name = "Service10"
                }
            };
        }

        /// <summary>
        /// One shop. Its string id "1" is the ShopId used by the line and the terminal below.
        /// </summary>
        private static void CreateShops()
        {
            Shops = new List<ShopDTO>()
            {
                new ShopDTO()
                {
                    Id = "1",
                    Name = "Supermarket",
                    Description = "Some description",
                    MonitoringId="123"
                }
            };
        }


        /// <summary>
        /// One checkpoint on line "1" (the line id is a string, the checkpoint id an int). It
        /// starts in the Started status with capacity 2 and overbooking 2.
        /// </summary>
        private static void CreateCheckpoints()
        {
            Checkpoints = new List<CheckpointDTO>()
            {
                new CheckpointDTO()
                {
                    // The current slot runs from initialization to ten minutes later. This matches
                    // the line's single time slot, but the two DateTime.Now reads are separate
                    // values.
                    Id = 1,
                    LineId = "1",
                    Name = "Checkpoint1",
                    Status = CheckpointStatus.Started,
                    StatusTime = DateTime.Now,
                    Capacity = 2,
                    Overbooking = 2,
                    CurrentTimeSlotStartTime = DateTime.Now,
                    ExpectedCurrentTimeSlotStopTime = DateTime.Now.AddMinutes(10)
                }
            };
        }

        /// <summary>
        /// One line in shop "1" that allows every listed join mode and both same-day and future
        /// appointments. MonitoringMode is stored as the enum name string "OneByOne".
        /// </summary>
        private static void CreateLines()
        {
            Lines = new List<LineDTO>
            {
                new LineDTO
                {
                    // Services is copied into a new array when this line is built. Replacing the
                    // Services field later does not change the line, although the service objects
                    // themselves are shared by both.
                    Id = "1",
                    ShopId = "1",
                    Name = "Line1",
                    Persons = 2,
                    TimeSlots = new TimeSlotDTO[]
                    {
                        new TimeSlotDTO
                        {
                            // The single slot has id 1, the TimeSlotId each position refers to,
                            // and covers the first ten minutes after initialization.
                            Id = 1,
                            IntervalStartTime = DateTime.Now,
                            IntervalStopTime = DateTime.Now.AddMinutes(10)
                        }
                    },
                    MonitoringMode = LineMonitoringMode.OneByOne.ToString(),
                    MinTimeToFreePlaceAfterEarlyAcceptance = 0,
                    Services = Services.ToArray(),
                    AppointmentAllowUserComment = true,
                    AllowAppointmentsForFutureDate = true,
                    Modes = new []
                    {
                        LineJoinMode.Email,
                        LineJoinMode.MobileApp,
                        LineJoinMode.PaperTicket,
                        LineJoinMode.ScreenCall,
                        LineJoinMode.Sms
                    },
                    SupportedLineTypes = new []{ "ASAP", "Appointment today", "Appointment future" }
                }
            };
        }

        /// <summary>
        /// One InfoPad terminal in shop "1". Type is stored as the enum name string.
        /// </summary>
        private static void CreateTerminals()
        {
            Terminals = new List<TerminalDTO>()
            {
                new TerminalDTO()
                {
                    // Tickets, cards and coins each stand at 40 of a maximum of 100, above the
                    // notification level of 10. A check that compares the current count against
                    // these levels would not be triggered by this sample data.
                    Id="1",
                    Name = "Terminal1",
                    HasThermalPrinter = true,
                    HasCoinAcceptor = false,
                    HasCardDispenser = false,
                    MaxCards = 100,
                    MaxCoins = 100,
                    MaxTickets = 100,
                    Tickets = 40,
                    Cards = 40,
                    Coins = 40,
                    MinCardsLevelNotification = 10,
                    MaxCoinsLevelNotification = 10,
                    MinTicketsLevelNotification = 10,
                    ShopId = "1",
                    Type = TerminalType.InfoPad.ToString()
                }
            };
        }
    }
}
