/*
 * Declares contracts for a monitored queue position, a shop and sound or vibration signalling,
 * plus enums naming monitoring modes, sound kinds, position actions, refresh states,
 * identification sources, join modes and terminal kinds. IShop exposes its positions, lines and
 * checkpoints as IPosition, ILine and ICheckpoint lists and declares PositionChanged, which
 * carries an IPosition. IShop and IPosition both notify property changes and are disposable.
 */
using System;

namespace Beacons.Core.Servicies
{
    /// <summary>
    /// Actions tied to a checkpoint (register, call, finish, force near) take its id, while
    /// Postpone, RemoveFromLine and ChangePersonsQuantity act on the position alone.
    /// </summary>
    public interface IPosition : System.ComponentModel.INotifyPropertyChanged, IDisposable
    {
        global::Models.MonitoringPositionDTO PositionData { get; set; }

        System.Collections.ObjectModel.ObservableCollection<Core.Models.ChatMessageDTO> ChatMessages { get; }
        bool HasChat { get; }

        double TimeZoneOffset { get; set; }

        void RegisterPosition(long checkpointId);

        void ChangePersonsQuantity(int personsCount);

        void Postpone();

        void RemoveFromLine();

        void Call(long checkpointId);

        void FinishService(long checkpointId);

        void ForceNearToCheckpoint(long checkpointId);

        bool StartedChatLoading { get; }
        /// <summary>
        /// Repeated chat loading is a start/stop pair, separate from the one-shot LoadChatMessages.
        /// </summary>
        void StartRepeatedLoadMessages();
        void StopRepeatedLoadMessages();
        System.Threading.Tasks.Task LoadChatMessages();
        System.Threading.Tasks.Task SendMessage(string name, string text, DateTime dateTime);
        System.Threading.Tasks.Task MarkMessageReaded(long[] messagesIds, DateTime dateTime);

        /// <summary>
        /// Three overloads build a time string from a line, a line DTO or a bare time-zone offset;
        /// IsPossibleCodeByTime also takes only the offset.
        /// </summary>
        string GetTimeString(ILine line);

        string GetTimeString(Models.LineDTO line);

        string GetTimeString(double timeZoneOffset);

        bool IsPossibleCodeByTime(double timeZoneOffset);
    }

    public interface IShop : System.ComponentModel.INotifyPropertyChanged, IDisposable
    {
        System.Collections.Generic.List<IPosition> Positions { get; }

        global::Models.TerminalDTO[] Terminals { get; }

        System.Collections.Generic.List<ILine> Lines { get; }

        ILine CurrentLine { get; }

        System.Collections.Generic.List<ICheckpoint> Checkpoints { get; }

        global::Models.ShopDTO ShopData { get; }

        string MonitoringId { get; }
        string LastAddedCode { get; }
        event Action<IPosition> PositionChanged;
    }

    /// <summary>
    /// Count parameters repeat a signal, and both sound defaults of 1 play it once; the loop alert
    /// has its own start and stop calls.
    /// </summary>
    public interface ISignalizationService
    {
        void Vibrate(int count);

        void PlayOnTimeSound(int count = 1);

        void PlayLateSound(int count = 1);

        void PlayInAdvanceSound();

        void PlayAlertSound();

        void PlayErrorSound();
        void StartPlayLoopAlertSound();
        void StopPlayLoopAlertSound();

        bool SignalIsPlaying { get; }
    }

    public enum LineMonitoringMode
    {
        OneByOne,
        GroupManagement,
        ControlLastVisitor,
        NightClub,
        Notification
    }

    public enum SoundType
    {
        MonitoringAlert,
        OnTime,
        Late,
        InAdvance,
        Error
    }

    public enum PositionManageAction
    {
        Remove,
        FinishService,
        Register,
        Postpone,
        ChangePersonsQuantity
    }

    public enum RefreshStatus
    {
        NotStarted,
        Started,
        Suspended
    }

    /// <summary>
    /// Member order sets the integer values, from NFCCard at 0 to BeaconFour at 20, so inserting or
    /// reordering members shifts every later number.
    /// </summary>
    public enum PositionIdentity
    {
        NFCCard,
        SMS,
        PaperTicket,
        MobileApp,
        ReservationGroup,
        ScreenCall,
        Email,
        Appointment,
        WebFrame,
        Break,
        Unknown,
        ManualEntry,
        QR,
        IMS,
        VsmScanner,
        SmsSend,
        SmsReceal,
        BeaconOne,
        BeaconTwo,
        BeaconThree,
        BeaconFour
    }

    public enum LineJoinMode
    {
        MobileApp,
        Sms,
        NfcCard,
        PaperTicket,
        Email,
        ScreenCall,
        Appointment,
        Webframe
    }

    public enum TerminalType
    {
        Kiosk,
        InfoPad
    }
}
