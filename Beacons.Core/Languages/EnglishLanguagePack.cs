/*
 * Builds the English text table for the app. The constructor names the pack (key En, display name
 * "English"), gives Strings a new empty dictionary, and then adds one entry per TranslationKey
 * through the indexer used with this[...], which the class inherits from LanguagePack. Entries are
 * grouped by screen or feature, some under short heading comments, but their order has no effect.
 * Many texts hold numbered composite-format placeholders such as {0} and {1}. With string.Format
 * these are filled by position, so "Customer {0}" with 7 gives "Customer 7". When adding a text
 * that is formatted this way, write a literal brace as "{{" or "}}".
 */
using System;
using System.Collections.Generic;

namespace Beacons.Core.Languages
{
    /// <summary>
    /// English pack whose whole content is set in its constructor. It declares no fields or methods
    /// of its own and writes only the LanguageKey, LanguageName and Strings members and the indexer
    /// it inherits.
    /// </summary>
    public class EnglishLanguagePack : LanguagePack
    {
        #region Constructors

        /// <summary>
        /// Sets up the pack in a fixed order: its identity first, then a new empty Strings, then
        /// every entry. Because the dictionary is created before the first indexer write, each
        /// entry below is added to a fresh table. Nothing is read or checked here, so an entry that
        /// is left out simply does not exist in this pack.
        /// </summary>
        public EnglishLanguagePack()
        {
            // Marks this pack as the En language. LanguageName on the next line holds the
            // human-readable form of the same identity.
            LanguageKey = LanguageKey.En;
            LanguageName = "English";

            // Replaces whatever Strings referred to with a new, empty Dictionary. This happens
            // before any of the indexer writes below, so none of their entries are lost to a later
            // reset.
            Strings = new Dictionary<string, string>();

            // A pass-through entry: its text is only the placeholder, so formatting it with a
            // value returns that value unchanged. For example, "Room 4" gives "Room 4".
            this[TranslationKey.None] = "{0}";

            // Title of the login screen. The same server brand name appears again in the
            // connection, new-visitor and server-not-responding texts further down, so renaming it
            // means editing each of those entries too.
            this[TranslationKey.Login_Title] = "ZalveLix Monitor";
            this[TranslationKey.LoginPage_WrongSID] = "Wrong SID information";
            this[TranslationKey.Monitoring_LoginPage_WrongLogin] = "Login or password are incorrect";
            this[TranslationKey.Monitoring_LoginPage_ServerUrl] = "Server URL";
            // The login-field hint and the login button share the text "Login" but use separate
            // keys. Each can therefore be reworded without affecting the other.
            this[TranslationKey.Monitoring_LoginPage_LoginHint] = "Login";
            this[TranslationKey.Monitoring_LoginPage_PasswordHint] = "Password";
            this[TranslationKey.Monitoring_LoginPage_LoginButton] = "Login";
            this[TranslationKey.Monitoring_LoginPage_Language] = "Language";
            this[TranslationKey.Monitoring_LoginPage_UseProxy] = "Use proxy";
            this[TranslationKey.Monitoring_LoginPage_ProxyAddress] = "Proxy address";
            this[TranslationKey.Monitoring_LoginPage_ProxyPort] = "Proxy port";
            // The proxy credential labels repeat the main login and password words under keys of
            // their own, so the proxy section can be relabelled on its own.
            this[TranslationKey.Monitoring_LoginPage_ProxyLogin] = "Login";
            this[TranslationKey.Monitoring_LoginPage_ProxyPassword] = "Password";
            this[TranslationKey.Monitoring_LoginPage_ProxyError] = "Proxy authentification failed";
            this[TranslationKey.Monitoring_LoginPage_FailedToReachTheServer] = "Failed to reach the server";
            this[TranslationKey.Monitoring_ShopListPage_Title] = "Places list";
            this[TranslationKey.Monitoring_ShopListPage_Empty] = "No places";
            this[TranslationKey.Monitoring_ShopListPage_Logout] = "Logout";
            this[TranslationKey.Monitoring_ShopListPage_Settings] = "Settings";
            this[TranslationKey.Monitoring_ChooseMonitoringPage_ShopMonitoring] = "Place monitoring";
            this[TranslationKey.Monitoring_ChooseMonitoringPage_BeaconMonitoring] = "Beacon Monitoring";
            this[TranslationKey.Monitoring_ChooseMonitoringPage_AdminTools] = "Admin Tools";
            this[TranslationKey.Monitoring_ChooseMonitoringPage_AdminTools_Description] = "In Browser";
            // {0} receives the address that could not be opened. For example, "example.org" gives
            // "Can't open url example.org".
            this[TranslationKey.Monitoring_ChooseMonitoringPage_AdminTools_Error] = "Can't open url {0}";
            this[TranslationKey.Monitoring_ChooseMonitoringPage_TerminalManagement] = "Terminals Management";
            this[TranslationKey.Monitoring_ChooseMonitoringPage_Reports] = "Reports";
            // This is one of three variants for a head count: many, one and none. Only the many
            // variant has a placeholder, so 5 gives "5 people". The one and none texts are fixed
            // wording with no number in them.
            this[TranslationKey.Monitoring_ShopMonitoringPage_MultiPersons] = "{0} people";
            this[TranslationKey.Monitoring_ShopMonitoringPage_SinglePerson] = "One person";
            this[TranslationKey.Monitoring_ShopMonitoringPage_NobodyPerson] = "Nobody";
            this[TranslationKey.Monitoring_LineMonitoringPage_Checkpoints] = "Service points";
            this[TranslationKey.Monitoring_LineMonitoringPage_Customers] = "Customers";
            // {0} is inserted after the word "Customer", and the position text below inserts it
            // after "Position:". Each takes a single argument.
            this[TranslationKey.Monitoring_LineMonitoringPage_Customer] = "Customer {0}";
            this[TranslationKey.Monitoring_LineMonitoringPage_Position] = "Position: {0}";
            this[TranslationKey.Monitoring_LineMonitoringPage_CheckpointStateChangedError] = "State not changed";
            this[TranslationKey.Monitoring_LineMonitoringPage_NoCheckpoints] = "No service points";
            this[TranslationKey.Monitoring_LineMonitoringPage_NoCustomers] = "Nobody in the line";
            // A yes/no confirmation question shown before a service point is disabled. It has no
            // placeholder, so it does not name which point is meant.
            this[TranslationKey.Monitoring_LineMonitoringPage_CloseCheckpoint] = "Are you sure you want to disable the access point?";
            this[TranslationKey.Monitoring_LineMonitoringPage_NoMonitoringMode] = "No monitoring mode";
            // Two separate keys tell internal staff comments apart from ordinary comments. Each
            // puts its {0} after a different label.
            this[TranslationKey.Monitoring_LineMonitoringPage_StaffComment] = "Internal comments: {0}";
            this[TranslationKey.Monitoring_LineMonitoringPage_Comment] = "Comments: {0}";
            this[TranslationKey.Monitoring_LineMonitoringPage_TerminalWarning] = "One of the terminals request your attention";
            this[TranslationKey.Monitoring_LineMonitoringPage_TerminalError] = "One of the terminals request your action";
            this[TranslationKey.Monitoring_CheckpointMonitoring_UnregisteredCustomer] = "Anonymous visitor";
            // Same wording as the line-monitoring position text above, but under a key of its own,
            // so the two screens can differ later without touching each other.
            this[TranslationKey.Monitoring_CheckpointMonitoring_Position] = "Position: {0}";
            this[TranslationKey.Monitoring_CheckpointMonitoring_StartService] = "Start service";
            this[TranslationKey.Monitoring_CheckpointMonitoring_Waiting] = "Waiting ...";
            this[TranslationKey.Monitoring_CheckpointMonitoring_FinishService] = "Finish service";
            this[TranslationKey.Monitoring_CheckpointMonitoring_Scanning] = "Monitoring with notifications";
            this[TranslationKey.Monitoring_CheckpointMonitoring_NobodyCalled] = "Nobody is called to your service point at the moment";
            this[TranslationKey.Monitoring_CheckpointMonitoring_WaitingModeASAP] = "As soon as possible";
            // The placeholders are filled by position: the first argument goes before the dash and
            // the second after it. For example, "10:00" and "10:30" give "10:00 - 10:30". Swapping
            // the arguments reverses the range.
            this[TranslationKey.Monitoring_CheckpointMonitoring_WaitingModeAppointment] = "{0} - {1}";
            // {0} is inserted after "for the", and the sentence ends in a question that expects a
            // yes/no answer.
            this[TranslationKey.Monitoring_CheckpointMonitoring_MonitoringAlreadyActivated] = "The monitoring is already active for the {0}. Do you want to stop it?";
            // {0} takes the distance number, followed by the unit "m". For example, 12 gives "12
            // m". The next entry is a fixed "Unknown" text with no placeholder.
            this[TranslationKey.Monitoring_CheckpointMonitoring_Distance] = "{0} m";
            this[TranslationKey.Monitoring_CheckpointMonitoring_DistanceUnknown] = "Unknown";
            this[TranslationKey.Monitoring_CheckpointMonitoring_OfflineSince] = "Since {0}";
            this[TranslationKey.Monitoring_CheckpointMonitoring_HasApproached] = "Has approached the service point";
            // The early, on-time and late messages form a set. Only the early and late texts take
            // an argument, {0}, which is placed before the words "too early" or "late". For
            // example, "5 min" gives "5 min too early".
            this[TranslationKey.Monitoring_CheckInPage_MessageToEarly] = "{0} too early";
            this[TranslationKey.Monitoring_CheckInPage_MessageOnTime] = "On time!";
            this[TranslationKey.Monitoring_CheckInPage_MessageTooLate] = "{0} late";
            this[TranslationKey.Monitoring_CheckInPage_AcceptAnyway] = "Accept anyway";
            this[TranslationKey.Monitoring_CheckInPage_FinishService] = "Finish position service?";
            this[TranslationKey.Monitoring_CheckInPage_Close] = "Close";
            // The last-signal and battery texts each take one value after "on". The Id text below
            // takes two values split by a slash: 12 and 34 give "Id: 12/34".
            this[TranslationKey.Monitoring_BeaconList_LastSignal] = "Last signal received on {0}";
            this[TranslationKey.Monitoring_BeaconList_Battery] = "Battery replaced on {0}";
            this[TranslationKey.Monitoring_BeaconList_Id] = "Id: {0}/{1}";
            this[TranslationKey.Monitoring_BeaconInfo_Empty] = "Beacon has been lost";
            this[TranslationKey.Monitoring_Dialog_HurryUp] = "A new call for your service point!";
            this[TranslationKey.Monitoring_Dialog_ImComing] = "I'm coming";
            this[TranslationKey.Monitoring_Dialog_ImUnavailable] = "I'm unavailable";
            this[TranslationKey.Monitoring_Notification_StartErrorToast] = "Can't start service";
            this[TranslationKey.Monitoring_Notification_Monitoring_Checkpoint] = "You are monitoring the service point";
            this[TranslationKey.Monitoring_Notification_Monitoring_Line] = "You are monitoring the line";
            this[TranslationKey.Monitoring_Notification_Monitoring_Shop] = "You are monitoring the place";
            this[TranslationKey.Monitoring_Notification_HurryUp_Title] = "";
            this[TranslationKey.Monitoring_Notification_HurryUp_Text_Checkpoint] = "A new call for your service point!";
            this[TranslationKey.Monitoring_Notification_HurryUp_Text_Line] = "A new call for your line!";
            this[TranslationKey.Monitoring_Notification_HurryUp_Text_Shop] = "A new call for your place!";
            // The three data-loading errors are fixed sentences with no placeholders. The retry,
            // cancel and ok button labels follow them.
            this[TranslationKey.Monitoring_DataLoading_LoadDataError] = "Sorry, it is impossible to load the data. Please try again later.";
            this[TranslationKey.Monitoring_DataLoading_NoNetworkConnectionError] = "Sorry, it is impossible to setup connection. Please try again.";
            this[TranslationKey.Monitoring_DataLoading_UnknownError] = "Oops! Something went wrong! Please try again.";
            this[TranslationKey.Monitoring_Error_Retry] = "Retry";
            this[TranslationKey.Monitoring_Error_Cansel] = "Cancel";
            this[TranslationKey.Monitoring_Error_Ok] = "Ok";
            // Labels for each position state. The manual-finished and auto-finished states share
            // "Service finished", so the two are worded the same for the user.
            this[TranslationKey.Monitoring_PositionState_InLine] = "In line";
            this[TranslationKey.Monitoring_PositionState_InLineExtraTime] = "In line extra time";
            this[TranslationKey.Monitoring_PositionState_CalledToCheckPoint] = "Called";
            this[TranslationKey.Monitoring_PositionState_CalledToCheckPointAfterExtraTime] = "Called after extra time";
            this[TranslationKey.Monitoring_PositionState_MovingToCheckPoint] = "Moving to service point";
            this[TranslationKey.Monitoring_PositionState_NearCheckPoint] = "Near service point";
            this[TranslationKey.Monitoring_PositionState_ServiceStarted] = "In service";
            this[TranslationKey.Monitoring_PositionState_ManualFinished] = "Service finished";
            this[TranslationKey.Monitoring_PositionState_AutoFinished] = "Service finished";
            this[TranslationKey.Monitoring_PositionState_Leaved] = "Left";
            this[TranslationKey.Monitoring_PositionState_Removed] = "Removed";
            // "at" and "since" are bare words with no placeholder. Any time that goes with them
            // has to be put in by separate text.
            this[TranslationKey.Monitoring_PositionState_At] = "at";
            this[TranslationKey.Monitoring_PositionState_Since] = "since";
            // Each checkpoint status puts {0} after its verb phrase. For example, "9:00" gives
            // "Opened at 9:00" for the started state.
            this[TranslationKey.Monitoring_CheckpointStatus_Paused] = "Paused at {0}";
            this[TranslationKey.Monitoring_CheckpointStatus_Starting] = "Starting at {0}";
            this[TranslationKey.Monitoring_CheckpointStatus_Started] = "Opened at {0}";
            this[TranslationKey.Monitoring_CheckpointStatus_Finishing] = "Finishing at {0}";
            this[TranslationKey.Monitoring_CheckpointStatus_Finished] = "Finished at {0}";
            // Each block page has a title, a message and button labels. The Bluetooth block has
            // both turn-on and cancel buttons. The connection block here has only a title and a
            // message.
            this[TranslationKey.Monitoring_BlockPage_EnableBluetooth_Title] = "Please, turn on your Bluetooth connection";
            this[TranslationKey.Monitoring_BlockPage_EnableBluetooth_Message] = "Bluetooth connection allows to find the lines close to you and find out when you are near a service point";
            this[TranslationKey.Monitoring_BlockPage_EnableBluetooth_TurnOn] = "Turn on";
            this[TranslationKey.Monitoring_BlockPage_EnableBluetooth_Cancel] = "Cancel";
            this[TranslationKey.Monitoring_BlockPage_Connection_Title] = "Please, check your data connection";
            this[TranslationKey.Monitoring_BlockPage_Connection_Message] = "The ZalveLix server cannot be reached!";
            this[TranslationKey.Monitoring_BeaconErrorPage_Title] = "Error";
            this[TranslationKey.Monitoring_BeaconErrorPage_Message] = "Sorry, we can not start beacon service. Please try again later.";
            this[TranslationKey.Monitoring_BeaconErrorPage_TryAgain] = "Try again";
            this[TranslationKey.Monitoring_BeaconErrorPage_Cancel] = "Cancel";
            // The logout confirmation has a question with separate Yes and No keys. Appointment
            // removal and the next-group question further down repeat the same Yes/No words under
            // keys of their own.
            this[TranslationKey.Monitoring_LogoutConfirmation_Message] = "Are you sure to logout?";
            this[TranslationKey.Monitoring_LogoutConfirmation_Yes] = "Yes";
            this[TranslationKey.Monitoring_LogoutConfirmation_No] = "No";
            this[TranslationKey.Monitoring_MultiVisitorsCheckpoint_Title] = "Monitoring {0}";
            // The text ends after "running for" with no placeholder for a duration. Only the start
            // time fills {0}.
            this[TranslationKey.Monitoring_MultiVisitorsCheckpoint_CheckpointStatus] = "Started at {0}, running for";
            this[TranslationKey.Monitoring_MultiVisitorsCheckpoint_OccupiedPlaces] = "Occupied places";
            this[TranslationKey.Monitoring_MultiVisitorsCheckpoint_Waiting] = "Waiting places";
            this[TranslationKey.Monitoring_MultiVisitorsCheckpoint_FreePlaces] = "Free places";
            this[TranslationKey.Monitoring_MultiVisitorsCheckpoint_TotalSum] = "Total sum";
            this[TranslationKey.Monitoring_MultiVisitorsCheckpoint_AddVisitor] = "Add";
            // The end-service key is shown as "Next group", matching the "Start new group?"
            // question a few entries below.
            this[TranslationKey.Monitoring_MultiVisitorsCheckpoint_EndService] = "Next group";
            this[TranslationKey.Monitoring_MultiVisitorsCheckpoint_VisitorCode] = "Code {0}";
            this[TranslationKey.Monitoring_MultiVisitorsCheckpoint_NobodyComing] = "Nobody present at your service point at the moment";
            this[TranslationKey.Monitoring_MultiVisitorsCheckpoint_NextGroupQuestion] = "Start new group?";
            this[TranslationKey.Monitoring_MultiVisitorsCheckpoint_NextGroupQuestion_YesButtonText] = "Yes";
            this[TranslationKey.Monitoring_MultiVisitorsCheckpoint_NextGroupQuestion_NoButtonText] = "No";
            this[TranslationKey.Monitoring_MultiVisitorsCheckpoint_Visitors] = "Visitors";
            this[TranslationKey.Monitoring_MultiVisitorsCheckpoint_LastAddedVisitor] = "Last Added Visitor";
            // Two positional values mark the start and end of the reserved slot. For example,
            // "14:00" and "15:00" give "Reserved timeslot: 14:00 - 15:00".
            this[TranslationKey.Monitoring_MultiVisitorsCheckpoint_ReservedTimeSlot] = "Reserved timeslot: {0} - {1}";
            this[TranslationKey.Monitoring_MultiVisitorsCheckpoint_SuccessfullRequest] = "Booking added";
            // {0} is filled after "Reserved at". The text then ends with "for" and no second
            // placeholder.
            this[TranslationKey.Monitoring_VisitorInfo_Reserved] = "Reserved at {0} for";
            this[TranslationKey.Monitoring_VisitorInfo_ReservationMode] = "Reservation mean";
            // Names of the reservation means: smartphone, SMS, paper ticket and NFC card. They are
            // fixed labels, with the heading text in the entry just above.
            this[TranslationKey.Monitoring_VisitorInfo_Smartphone] = "Smartphone";
            this[TranslationKey.Monitoring_VisitorInfo_SMS] = "SMS";
            this[TranslationKey.Monitoring_VisitorInfo_PaperTicket] = "Paper ticket";
            this[TranslationKey.Monitoring_VisitorInfo_NFC] = "NFC card";
            this[TranslationKey.Monitoring_VisitorInfo_TimeSlot] = "Time range";
            this[TranslationKey.Monitoring_VisitorInfo_InServiceSince] = "In service since";
            this[TranslationKey.Monitoring_VisitorInfo_Presented] = "Presented as";
            this[TranslationKey.Monitoring_VisitorInfo_Postpone] = "Postpone";
            this[TranslationKey.Monitoring_VisitorInfo_RemoveFromLine] = "Remove from the line";
            this[TranslationKey.Monitoring_NewVisitor_Title] = "New visitor";
            this[TranslationKey.Monitoring_NewVisitor_Code] = "Code";
            // {0} takes the rejected code, and the text names the server brand mentioned at the
            // title entry.
            this[TranslationKey.Monitoring_NewVisitor_ErrorCode] = "Incorrect code {0}, requesting ZalveLix server";
            this[TranslationKey.Monitoring_NewVisitor_AlreadyInService] = "Already in service!";
            this[TranslationKey.Monitoring_TerminalsManagement_Title] = "Terminals management";
            this[TranslationKey.Monitoring_TerminalsManagement_Empty] = "No terminal found";
            this[TranslationKey.Monitoring_TerminalsManagement_CloseTerminal] = "Are you sure you want to disable the terminal?";
            this[TranslationKey.Monitoring_Terminal_Paper] = "Paper tickets";
            // Paper tickets, NFC cards and coins each have a zero, a one and a many variant. The
            // one and many texts both take the count {0} and a total {1}. For example, 1 and 10
            // give "1 ticket out of 10", while 3 and 10 with the many text give "3 tickets out of
            // 10".
            this[TranslationKey.Monitoring_Terminal_ZeroTicketsAmount] = "No ticket";
            this[TranslationKey.Monitoring_Terminal_SingleTicketsAmount] = "{0} ticket out of {1}";
            this[TranslationKey.Monitoring_Terminal_MultiTicketsAmount] = "{0} tickets out of {1}";
            this[TranslationKey.Monitoring_Terminal_NfcCards] = "NFC cards";
            this[TranslationKey.Monitoring_Terminal_ZeroCardsAmount] = "No card";
            this[TranslationKey.Monitoring_Terminal_SingleCardsAmount] = "{0} card out of {1}";
            this[TranslationKey.Monitoring_Terminal_MultiCardsAmount] = "{0} cards out of {1}";
            this[TranslationKey.Monitoring_Terminal_CoinReceiver] = "Coin receiver";
            this[TranslationKey.Monitoring_Terminal_ZeroCoinsAmount] = "No coin";
            this[TranslationKey.Monitoring_Terminal_SingleCoinsAmount] = "{0} coin out of {1}";
            this[TranslationKey.Monitoring_Terminal_MultiCoinsAmount] = "{0} coins out of {1}";
            // Fill-level labels for a terminal store, followed by the actions that set it to full,
            // set it to empty, or enter another value.
            this[TranslationKey.Monitoring_Terminal_Empty] = "Is empty";
            this[TranslationKey.Monitoring_Terminal_RunningOut] = "It's running out";
            this[TranslationKey.Monitoring_Terminal_Full] = "It's full";
            this[TranslationKey.Monitoring_Terminal_SetAsFull] = "Set as full";
            this[TranslationKey.Monitoring_Terminal_SetAsEmpty] = "Set as empty";
            this[TranslationKey.Monitoring_Terminal_SetAnotherValue] = "Set another value";
            // Titles for the dialogs that ask for a new amount, one per store type. The "Value"
            // label that follows them is shared.
            this[TranslationKey.Monitoring_Terminal_AmountNfcCardsTitle] = "Number of NFC cards";
            this[TranslationKey.Monitoring_Terminal_AmountCoinsTitle] = "Number of coins";
            this[TranslationKey.Monitoring_Terminal_AmountPaperTicketTitle] = "Number of paper tickets";
            this[TranslationKey.Monitoring_Terminal_AmountValue] = "Value";
            this[TranslationKey.Monitoring_Terminal_IsOperating] = "Is operating";
            // Bare labels with no placeholders. Any times or durations shown next to them come
            // from elsewhere.
            this[TranslationKey.Monitoring_SimpleMultiVisitorsCheckpoint_StartedAt] = "Started at";
            this[TranslationKey.Monitoring_SimpleMultiVisitorsCheckpoint_RunningFor] = "Running for";
            this[TranslationKey.Monitoring_SimpleMultiVisitorsCheckpoint_Nobody] = "Scan the barcode or just add a visitor by reservation number.";
            this[TranslationKey.Monitoring_SimpleMultiVisitorsCheckpoint_Group] = "Group";
            this[TranslationKey.Monitoring_SimpleMultiVisitorsCheckpoint_ReservationCode] = "Reservation code";
            this[TranslationKey.Monitoring_SimpleMultiVisitorsCheckpoint_Decline] = "Decline";
            this[TranslationKey.Monitoring_SimpleMultiVisitorsCheckpoint_Error] = "Error";
            this[TranslationKey.Monitoring_SimpleMultiVisitorsCheckpoint_AlreadyScanned] = "Already checked";
            this[TranslationKey.Monitoring_ChooseCheckpointMonitoring_TimeSlot] = "Timeslot monitoring";
            this[TranslationKey.Monitoring_ChooseCheckpointMonitoring_LastVisitor] = "Last visitor monitoring";
            // {0} takes the number of minutes, placed before "min". For example, 3 gives "No data
            // connection for 3 min".
            this[TranslationKey.Monitoring_ConnectionLostNotification] = "No data connection for {0} min";
            this[TranslationKey.Monitoring_ServerIsNotResponding] = "Impossible to get response from ZalveLix server. Check your data connection.";
            this[TranslationKey.Monitoring_CodeNotAuthentic] = "This code was not given today. It is not authentic.";
            // Two positional values: the booking in {0}, then the time of the earlier check in
            // {1}. For example, "A12" and "09:15" give "The booking A12 was already checked today
            // at 09:15."
            this[TranslationKey.Monitoring_CodeAlreadyControlled] = "The booking {0} was already checked today at {1}.";
            // {0} follows "reservation". The texts just above and below are fixed sentences.
            this[TranslationKey.Monitoring_CodeWasRemoving] = "The reservation {0} was removed. It is no longer valid.";
            // The appointment report title, followed by the field labels of the appointment list
            // and its editing actions.
            this[TranslationKey.Monitoring_Reports_Appoinments] = "Appointments";
            this[TranslationKey.Monitoring_Appoinments_Line] = "Line";
            this[TranslationKey.Monitoring_Appoinments_Date] = "Date";
            this[TranslationKey.Monitoring_Appoinments_Name] = "Name";
            this[TranslationKey.Monitoring_Appoinments_Email] = "Email";
            this[TranslationKey.Monitoring_Appoinments_Phone] = "Phone";
            this[TranslationKey.Monitoring_Appoinments_Comment] = "Comment";
            this[TranslationKey.Monitoring_Appoinments_Service] = "Service";
            this[TranslationKey.Monitoring_Appoinments_Services] = "Services";
            this[TranslationKey.Monitoring_Appoinments_TimeRange] = "Time range";
            this[TranslationKey.Monitoring_Appoinments_PrivateComment] = "Private comment";
            this[TranslationKey.Monitoring_Appoinments_AddAppointment] = "Add appointment";
            this[TranslationKey.Monitoring_Appoinments_EditAppointment] = "Edit";
            this[TranslationKey.Monitoring_Appoinments_RemoveAppointment] = "Remove";
            // A delete confirmation with its own Yes and No keys, kept apart from the logout ones.
            this[TranslationKey.Monitoring_Appoinments_RemoveAppointment_Confirmation] = "Delete the appointment?";
            this[TranslationKey.Monitoring_Appoinments_RemoveAppointment_Yes] = "Yes";
            this[TranslationKey.Monitoring_Appoinments_RemoveAppointment_No] = "No";
            this[TranslationKey.Monitoring_SelectAppoinmentDateTime_Comments] = "Comments";
            this[TranslationKey.Monitoring_SelectAppoinmentDateTime_InternalComments] = "Internal comments";
            this[TranslationKey.Monitoring_SelectAppoinmentDateTime_Time] = "Time";
            this[TranslationKey.Monitoring_SelectAppoinmentDateTime_Next] = "Next";
            this[TranslationKey.Monitoring_SelectAppoinmentDateTime_Update] = "Update";
            this[TranslationKey.Monitoring_SelectAppoinmentCustomer_PhoneNumber] = "Phone number";
            this[TranslationKey.Monitoring_SelectAppoinmentCustomer_NewCustomer] = "New customer";
            this[TranslationKey.Monitoring_SelectAppoinmentCustomer_Create] = "Create";
            this[TranslationKey.Monitoring_NewCustomer_LastName] = "Last name";
            this[TranslationKey.Monitoring_NewCustomer_Gender] = "Gender";
            this[TranslationKey.Monitoring_NewCustomer_NotSelected] = "Not selected";
            this[TranslationKey.Monitoring_NewCustomer_Male] = "Male";
            this[TranslationKey.Monitoring_NewCustomer_Female] = "Female";
            // A fixed sentence with no placeholder, telling the user to switch to manual entry.
            this[TranslationKey.Monitoring_IncorrectCodeFromScanner] = "The scanned code is incorrect. Please, proceed to manual entry";
            // The paper-roll alert has a title that takes {0} before ", paper roll alert", and a
            // question that takes the tickets-left count. For example, 20 gives "Paper roll has 20
            // tickets left. Would you change and declare?".
            this[TranslationKey.Monitoring_Terminal_PaperRollAlert] = "{0}, paper roll alert";
            this[TranslationKey.Monitoring_Terminal_PaperRollAlert_Change] = "Paper roll has {0} tickets left. Would you change and declare?";
            this[TranslationKey.Monitoring_Terminal_PaperRollAlert_ChangeYes] = "Yes";
            this[TranslationKey.Monitoring_Terminal_PaperRollAlert_ChangeLater] = "Later";
            // Field labels and the apply button for checkpoint management. None of them has a
            // placeholder.
            this[TranslationKey.Monitoring_CheckpointManagement_HostName] = "Host name";
            this[TranslationKey.Monitoring_CheckpointManagement_StartTime] = "Start time";
            this[TranslationKey.Monitoring_CheckpointManagement_EndTime] = "End time";
            this[TranslationKey.Monitoring_CheckpointManagement_Apply] = "Apply";




            // Common
            this[Languages.TranslationKey.LineIsFullyBooked] = "The line is fully booked";

            // Night Club
            this[TranslationKey.NightClubCheckpoint_JoinWith] = "Join with {0}";
            // The night-club history texts each end in "with {0}", with one argument placed after
            // the verb phrase.
            this[TranslationKey.NightClubCheckpoint_CalledWith] = "Called with {0}";
            this[TranslationKey.NightClubCheckpoint_ArrivedWith] = "Arrived with {0}";
            this[TranslationKey.NightClubCheckpoint_PutOnHoldWith] = "Put on hold with {0}";
            this[TranslationKey.NightClubCheckpoint_EnteredWith] = "Entered with {0}";
            this[TranslationKey.NightClubCheckpoint_RemovedWith] = "Removed with {0}";
            // {0} follows "Tel". For example, "555 0100" gives "Tel 555 0100".
            this[TranslationKey.NightClubCheckpoint_Tel] = "Tel {0}";
            this[TranslationKey.NightClubCheckpoint_RequestToApproach] = "Request to approach";
            this[TranslationKey.NightClubCheckpoint_PutOnHold] = "Put on hold";
            this[TranslationKey.NightClubCheckpoint_Enter] = "Enter";
            this[TranslationKey.NightClubCheckpoint_Remove] = "Remove";
            this[TranslationKey.NightClubCheckpoint_History] = "History";
            this[TranslationKey.NightClubCheckpoint_Return] = "Return";
            this[TranslationKey.NightClubCheckpoint_DeleteVisitor] = "Delete the visitor?";
            // {0} takes a minute count. For example, 8 gives "8 min".
            this[TranslationKey.NightClubCheckpoint_Min] = "{0} min";
            this[TranslationKey.NightClubCheckpoint_Search] = "Search";
            this[TranslationKey.NightClubCheckpoint_AddVisitor_Telephone] = "Add visitor, telephone";
            this[TranslationKey.NightClubCheckpoint_Visitor] = "Visitor";
            this[TranslationKey.NightClubCheckpoint_SearchByReservationCode] = "Search by reservation code";
            this[TranslationKey.NightClubCheckpoint_MonitoringOf] = "Monitoring of {0}";
            this[TranslationKey.NightClubCheckpoint_AddVisitorBasic] = "Add a visitor, basic information";
            this[TranslationKey.NightClubCheckpoint_JoiningInProgress] = "Joining the line in progress ...";
            this[TranslationKey.NightClubCheckpoint_CallByPhone] = "Call by phone";
            // Hours go in {0} and minutes in {1}. For example, 1 and 25 give "1 h 25 min". The
            // waiting-time variant below puts the same pair after its label, and the minutes-only
            // variant takes just {0}.
            this[TranslationKey.NightClubCheckpoint_HoursMinutes] = "{0} h {1} min";
            this[TranslationKey.NightClubCheckpoint_WaitingTime_HourMin] = "Waiting time: {0} h {1} min";
            this[TranslationKey.NightClubCheckpoint_WaitingTime_Min] = "Waiting time: {0} min";
            // Each puts its single value after a colon label. For example, "SMS" gives
            // "Reservation mode: SMS".
            this[TranslationKey.PositionInfo_ReservationMode] = "Reservation mode: {0}";
            this[TranslationKey.PositionInfo_Language] = "Language: {0}";

            // Comment
            this[TranslationKey.Comment_Title] = "Comments";
            // Description text for the comments screen, shown with the title above and the ignore
            // action below.
            this[TranslationKey.Comment_Description] = "Details of your appointment";
            this[TranslationKey.Comment_Ignore] = "Ignore";

            // Select Availability Duration
            this[TranslationKey.SelectAvailabilityDuration_MyAvailability] = "I'm available";
            // The "in" durations read as "in 1 minute" and "in 3 minutes", then switch to short "N
            // min" labels. The plain durations further down drop the "in".
            this[TranslationKey.SelectAvailabilityDuration_Immediately] = "Immediately";
            this[TranslationKey.SelectAvailabilityDuration_InOneMinute] = "in 1 minute";
            this[TranslationKey.SelectAvailabilityDuration_InThreeMinutes] = "in 3 minutes";
            this[TranslationKey.SelectAvailabilityDuration_InFiveMinutes] = "5 min";
            this[TranslationKey.SelectAvailabilityDuration_InTenMinutes] = "10 min";
            this[TranslationKey.SelectAvailabilityDuration_InFifteenMinutes] = "15 min";
            this[TranslationKey.SelectAvailabilityDuration_InTwentyMinutes] = "20 min";
            this[TranslationKey.SelectAvailabilityDuration_InTwentyFiveMinutes] = "25 min";
            // The heading for choosing how long the user is unavailable, followed by the plain
            // one- and three-minute durations.
            this[TranslationKey.SelectAvailabilityDuration_ImUnavailable] = "I am unavailable during";
            this[TranslationKey.SelectAvailabilityDuration_OneMinute] = "1 minute";
            this[TranslationKey.SelectAvailabilityDuration_ThreeMinutes] = "3 minutes";

            // Line is not available
            this[TranslationKey.LineIsNotAvailable] = "The line is unavailable at the moment. Please, try again later.";
            // A fixed message with no placeholder. The unavailable-line text above is also a fixed
            // sentence.
            this[TranslationKey.LineIsClosedOrOvercharged] = "The line is closed or overcharged";

            // Settings
            this[TranslationKey.Settings_Title] = "Settings";
            // The settings screen labels and the names of the per-event sound choices, ending with
            // the reset-to-default action.
            this[TranslationKey.Settings_ByDefault] = "By default";
            this[TranslationKey.Settings_MonitoringAlert] = "Monitoring with alerts";
            this[TranslationKey.Settings_InTimePosition] = "Came in time";
            this[TranslationKey.Settings_LatePosition] = "Came late";
            this[TranslationKey.Settings_InAdvancePosition] = "Came early";
            this[TranslationKey.Settings_ErrorPosition] = "Error";
            this[TranslationKey.Settings_ResetToDefaultSounds] = "Reset to default sounds";

            // Position Action
            this[TranslationKey.PositionAction_InidicateMyAvailability] = "Indicate my availability";
            // A short "Chat" label for opening the conversation. The chat title below takes the
            // other party in {0}.
            this[TranslationKey.PositionAction_OpenChat] = "Chat";

            // Chat
            this[TranslationKey.Chat_Title] = "Chat with {0}";
            // Fixed texts for an empty chat and for the "You" sender label.
            this[TranslationKey.Chat_NoMessages] = "No messages";
            this[TranslationKey.Chat_You] = "You";

            // Join Mode Choice
            this[TranslationKey.JoinModeChoice_SMS] = "SMS";
            // Labels for each join mode: SMS, screen call, email and appointment.
            this[TranslationKey.JoinModeChoice_Screen] = "Call on screen";
            this[TranslationKey.JoinModeChoice_Email] = "Email";
            this[TranslationKey.JoinModeChoice_Appointment] = "Appointment";

            // Select service Point
            this[TranslationKey.SelectCheckpoint_SelectServicePoint] = "Select service point";

            // Checkout Time
            this[TranslationKey.CheckoutTime_Message] = "Join options";
            // The two join-option choices. The first has the same wording as the waiting-mode text
            // used for monitoring.
            this[TranslationKey.CheckoutTime_Asap] = "As soon as possible";
            this[TranslationKey.CheckoutTime_CertainTime] = "Today, by a certain time range";

            // Available Time
            this[TranslationKey.AvailableTime_Message] = "Available time ranges";
            // Shown instead of the range list when no time ranges are left.
            this[TranslationKey.AvailableTime_EmptyMessage] = "Sorry, no more available time ranges";

            // Checkpoint Monitoring Settings
            this[TranslationKey.CheckpointMonitoringSettings_Title] = "Monitoring {0}, settings";
            // The settings screen title takes {0} after "Monitoring", and the toggles below it are
            // fixed labels.
            this[TranslationKey.CheckpointMonitoringSettings_PlaySoundOnEachScan] = "Play sound on each scan";
            this[TranslationKey.CheckpointMonitoringSettings_VibrateWhenNextGroup] = "Vibrate when next group should be started";
            // The text itself states that the delay is measured in seconds.
            this[TranslationKey.CheckpointMonitoringSettings_DisplayDelay] = "Display delay for valid position (in seconds)";
            this[TranslationKey.CheckpointMonitoringSettings_ReadCodeWithCamera] = "Read QR codes with smartphone camera";
            // {0} takes the participant count. The next entry puts the last sync moment after
            // "Last sync:".
            this[TranslationKey.CheckpointMonitoringSettings_ParticipantsNumber] = "Number of participants in memory: {0}";
            this[TranslationKey.CheckpointMonitoringSettings_LastSyncDate] = "Last sync: {0}";

            // The entries from here to the end have no heading. They include a second new-visitor
            // title that has the same text as the earlier one under a different key.
            this[TranslationKey.Checkpoint_NewVisitor_Title] = "New visitor";
            this[TranslationKey.NightClub_NewVisitor_Title] = "Add a visitor";
            this[TranslationKey.JoinModeChoice_Title] = "Join mode";
            // Join-mode titles: a general one and a night-club one.
            this[TranslationKey.JoinModeChoice_NightClubTitle] = "How to call the visitor";
            this[TranslationKey.Monitoring_BottomsButtons_SelectCustomer] = "Select customer";
            this[TranslationKey.Monitoring_BottomsButtons_Update] = "Update";
            this[TranslationKey.Monitoring_CheckPointMonitoringPage_PositionScreen_FinishButton] = "Finish service";
            this[TranslationKey.Monitoring_CheckPointMonitoringPage_PositionScreen_RemoveButton] = "Remove from the line";
            this[TranslationKey.Monitoring_CheckpointMonitoring_HoldReservation] = "Hold the reservation";
            // The booking error texts put the booking in {0}. The time-slot-over text adds the
            // slot in {1}. For example, "A12" and "10:00 - 10:30" give "The time range of the
            // booking A12 is already over (10:00 - 10:30)".
            this[TranslationKey.Monitoring_ComplexReservationCode_InvalidQrCodeFormat] = "The QR code of the booking {0} has an unknown format";
            this[TranslationKey.Monitoring_ErrorHelper_AppointmentTimeSlotInPast] = "The time range of the booking {0} is already over ({1})";
            this[TranslationKey.Monitoring_ErrorHelper_TimeSlotIsNotFree] = "The time range of the booking {0} is not free";
            this[TranslationKey.Monitoring_ErrorHelper_PositionIsAlreadyInQueue] = "The visitor is already in the line";
            this[TranslationKey.Monitoring_NewVisitor_CodeTitle] = "Visitor code";
            this[TranslationKey.Monitoring_NewVisitor_CodeTitle_NightClub] = "Reservation code";
            this[TranslationKey.Monitoring_NewVisitor_InvalidQr] = "The QR code of the booking {0} is not valid";
            // Two positional values: the booking in {0}, then the service start in {1}.
            this[TranslationKey.Monitoring_PositionWasServiced] = "The booking {0} is in service since {1}";
            this[TranslationKey.Monitoring_Qr_Code_Not_Of_This_Type] = "The QR code of the booking {0} is not of this type";
            this[TranslationKey.NightClubCheckpoint_DialIn] = "Let in";
            this[TranslationKey.NightClubCheckpoint_RemoveCustomerFromLine] = "Remove the visitor from the line";
            // Both texts end with a colon and no placeholder, so the duration is not part of these
            // strings.
            this[TranslationKey.SelectAvailabilityDuration_YouAreUnavailbleForThe] = "You are unavailable for:";
            this[TranslationKey.SelectAvailabilityDuration_YouHaveTimeUntilYourTurn] = "You have time until your turn:";
            // The three "Watching" labels name the shop, line and checkpoint scopes. The three
            // entries after them give the matching called-visitor messages in the same order.
            this[TranslationKey.PerimeterOfShop] = "Watching the shop";
            this[TranslationKey.PerimeterOfLine] = "Watching the line";
            this[TranslationKey.PerimeterOfCheckpoint] = "Watching the checkpoint";
            this[TranslationKey.ShopClientCalled] = "A visitor of the shop has been called";
            this[TranslationKey.LineClientCalled] = "A visitor of the line has been called";
            this[TranslationKey.CheckpointClientCalled] = "A visitor has been called to the checkpoint";
            // A fixed message with no placeholder.
            this[TranslationKey.SavingMonitoringQueueController_RecordIsNull] = "Nothing is chosen to watch";
            // The last entry, a fixed "No alert" label for a terminal.
            this[TranslationKey.Monitoring_Terminal_Ok] = "No alert";
        }

        #endregion
    }
}
