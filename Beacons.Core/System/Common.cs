/*
 * Shared helpers for the monitoring app, grouped as static classes. Api resolves the current
 * monitoring API through the service locator and runs a caller's request against it. The extension
 * classes turn queue positions, checkpoint statuses, server exceptions and minute counts into
 * localized text, looking up the current language pack from ILanguageService at call time, so a
 * language switch takes effect on the next call. Other helpers format hours per culture, forward
 * error and connection notices from a page view model to its interaction adapter, serialize with
 * Newtonsoft.Json, and supply a beacon with fixed readings.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ConnectionBase;
using ConnectionBase.Entities;
using EnCore;
using EnCore.Messaging;
using EnCore.Presentation;
using EnCore.ServiceProvider;
using Beacons.Core;
using Beacons.Core.Common;
using Beacons.Core.Models;
using Beacons.Core.Servicies;
using Beacons.Core.Languages;
using Beacons.Core.ViewModels;
using Beacons.Core.ViewModels.CheckpointMonitoringPage;
using Beacons.Core.ViewModels.Settings;
using ZalveLix.MobileApi.V2;
using System.Text.RegularExpressions;
using Models;

namespace System
{
    public static class Api
    {
        /// <summary>
        /// Gets the API object bound to the given token from IMonitorApiProvider on every call and
        /// passes it to the caller's delegate. The delegate's task is returned unchanged, with
        /// nothing awaited or caught here, so its exceptions reach the caller as they are.
        /// </summary>
        public static Task<T> Request<T>(Func<IMonitoringApi, Task<T>> request, CancellationToken token = default)
        {
            var api = Service<IMonitorApiProvider>.GetInstance().GetRequestApiService(token);
            return request(api);
        }

        /// <summary>
        /// Same as the generic overload, for requests with no result.
        /// </summary>
        public static Task Request(Func<IMonitoringApi, Task> request, CancellationToken token = default)
        {
            var api = Service<IMonitorApiProvider>.GetInstance().GetRequestApiService(token);
            return request(api);
        }
    }

    public static class CommonExtensionMethods
    {
        /// <summary>
        /// Joins the decimal forms of Major and Minor with no separator; for example, Major 1 and
        /// Minor 23 give "123".
        /// </summary>
        public static string GetId(this IBeacon beacon)
        {
            return beacon.Major.ToString() + beacon.Minor.ToString();
        }


        /// <summary>
        /// Picks the translated label for the position's state and, where the state has a
        /// timestamp, appends a translated "since" or "at" word and the time in the long time
        /// pattern "T". InLine and InLineExtraTime always use JoinTime. The call, moving,
        /// zone-entry and service-start states fall back to the bare label when their time is null.
        /// The finished, left and removed states carry no time, and any other state yields an empty
        /// string.
        /// </summary>
        public static string GetStateInfo(this MonitoringPositionDTO self)
        {
            switch (self.PositionState)
            {
                case PositionState.InLine:
                    // When DefaultThreadCurrentCulture was never set it is null, and ToString then
                    // formats with the current thread culture.
                    return LanguagePackExtentionMessage.Translate(Language, TranslationKey.Monitoring_PositionState_InLine)
                        + " " + LanguagePackExtentionMessage.Translate(Language, TranslationKey.Monitoring_PositionState_Since)
                        + " " + self.JoinTime.ToString("T", CultureInfo.DefaultThreadCurrentCulture);
                case PositionState.InLineExtraTime:
                    return LanguagePackExtentionMessage.Translate(Language, TranslationKey.Monitoring_PositionState_InLineExtraTime)
                        + " " + LanguagePackExtentionMessage.Translate(Language, TranslationKey.Monitoring_PositionState_Since)
                        + " " + self.JoinTime.ToString("T", CultureInfo.DefaultThreadCurrentCulture);
                case PositionState.CalledToCheckPoint:
                    if (self.CallTime.HasValue)
                        return LanguagePackExtentionMessage.Translate(Language, TranslationKey.Monitoring_PositionState_CalledToCheckPoint)
                              + " " + LanguagePackExtentionMessage.Translate(Language, TranslationKey.Monitoring_PositionState_At)
                              + " " + self.CallTime.Value.ToString("T", CultureInfo.DefaultThreadCurrentCulture);

                    return LanguagePackExtentionMessage.Translate(Language, TranslationKey.Monitoring_PositionState_CalledToCheckPoint);
                case PositionState.CalledToCheckPointAfterExtraTime:
                    if (self.CallTime.HasValue)
                        return LanguagePackExtentionMessage.Translate(Language, TranslationKey.Monitoring_PositionState_CalledToCheckPointAfterExtraTime)
                              + " " + LanguagePackExtentionMessage.Translate(Language, TranslationKey.Monitoring_PositionState_At)
                              + " " + self.CallTime.Value.ToString("T", CultureInfo.DefaultThreadCurrentCulture);

                    return LanguagePackExtentionMessage.Translate(Language, TranslationKey.Monitoring_PositionState_CalledToCheckPointAfterExtraTime);
                case PositionState.MovingToCheckPoint:
                    if (self.CallTime.HasValue)
                        return LanguagePackExtentionMessage.Translate(Language, TranslationKey.Monitoring_PositionState_MovingToCheckPoint)
                              + " " + LanguagePackExtentionMessage.Translate(Language, TranslationKey.Monitoring_PositionState_Since)
                              + " " + self.CallTime.Value.ToString("T", CultureInfo.DefaultThreadCurrentCulture);

                    return LanguagePackExtentionMessage.Translate(Language, TranslationKey.Monitoring_PositionState_MovingToCheckPoint);
                case PositionState.NearCheckPoint:
                    if (self.CheckPointZoneEnterTime.HasValue)
                        return LanguagePackExtentionMessage.Translate(Language, TranslationKey.Monitoring_PositionState_NearCheckPoint)
                               + " " + LanguagePackExtentionMessage.Translate(Language, TranslationKey.Monitoring_PositionState_Since)
                               + " " + self.CheckPointZoneEnterTime.Value.ToString("T", CultureInfo.DefaultThreadCurrentCulture);
                    return LanguagePackExtentionMessage.Translate(Language, TranslationKey.Monitoring_PositionState_NearCheckPoint);

                case PositionState.ServiceStarted:
                    if (self.ServiceStartedTime.HasValue)
                        return LanguagePackExtentionMessage.Translate(Language, TranslationKey.Monitoring_PositionState_ServiceStarted)
                               + " " + LanguagePackExtentionMessage.Translate(Language, TranslationKey.Monitoring_PositionState_Since)
                               + " " + self.ServiceStartedTime.Value.ToString("T", CultureInfo.DefaultThreadCurrentCulture);
                    return LanguagePackExtentionMessage.Translate(Language, TranslationKey.Monitoring_PositionState_ServiceStarted);
                case PositionState.ManualFinished:
                    return LanguagePackExtentionMessage.Translate(Language, TranslationKey.Monitoring_PositionState_ManualFinished);
                case PositionState.AutoFinished:
                    return LanguagePackExtentionMessage.Translate(Language, TranslationKey.Monitoring_PositionState_AutoFinished);
                case PositionState.Leaved:
                    return LanguagePackExtentionMessage.Translate(Language, TranslationKey.Monitoring_PositionState_Leaved);
                case PositionState.Removed:
                    return LanguagePackExtentionMessage.Translate(Language, TranslationKey.Monitoring_PositionState_Removed);
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Writes each byte as two uppercase hex digits, high nibble first, by indexing the digit
        /// table; for example, { 0x0A, 0xFF } gives "0AFF", and an empty array gives an empty
        /// string.
        /// </summary>
        public static string ByteArrayToHexString(this byte[] inarray)
        {
            string[] hex = { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9", "A", "B", "C", "D", "E", "F" };
            string str = string.Empty;
            for (int i = 0; i < inarray.Length; i++)
            {
                // The mask keeps j in 0–255; k takes its upper four bits and intchar the lower
                // four.
                int j = inarray[i] & 0xFF;
                int k = (j >> 4) & 0x0F;
                int intchar = j & 0x0F;
                str = str + hex[k];
                k = intchar;
                str = str + hex[k];
            }
            return str;
        }

        /// <summary>
        /// Replaces a name whose first space-separated word is exactly "Customer" with the
        /// translated unregistered-customer text. Any other name, including null, is returned as
        /// is, and the catch returns the raw name if splitting or translation throws.
        /// </summary>
        public static string GetCustomerName(this MonitoringPositionDTO self)
        {
            try
            {
                string[] array = self.Customer?.Split(' ');
                if (array != null && array.Length > 0 && array[0] == "Customer")
                {
                    return LanguagePackExtentionMessage.Translate(Language, TranslationKey.Monitoring_CheckpointMonitoring_UnregisteredCustomer);
                }
                else
                    return self.Customer;
            }
            catch
            {
                return self.Customer;
            }

        }

        /// <summary>
        /// A position counts as unknown when it has no name, or when the first word of its name is
        /// "Customer", "Ticket" or "SMS", matched case-sensitively. Split always returns at least
        /// one element, so arr[0] exists.
        /// </summary>
        static bool IsUnknownCustomer(this MonitoringPositionDTO self)
        {
            if (self.Customer == null)
                return true;
            var arr = self.Customer.Split(' ');
            if (arr.Length > 0)
                if (arr[0] == "Customer" || arr[0] == "Ticket" || arr[0] == "SMS")
                    return true;
            return false;
        }

        /// <summary>
        /// Builds the visitor label for a position. A named customer gets the name, plus the
        /// reservation code in parentheses when one is set. An unknown customer with both
        /// postponed-call bounds gets that window shifted by lineTimeZoneOffset hours; for example,
        /// 08:00–08:30 with offset 2 and code AB1 gives "10:00 - 10:30 (AB1)". Otherwise an unknown
        /// customer gets a translated label for how they joined, or the unregistered-customer text
        /// for any other identity.
        /// </summary>
        public static string GetCustomerNameByPositionIdentity(this MonitoringPositionDTO self, double lineTimeZoneOffset)
        {
            string result;
            if (self.IsUnknownCustomer())
            {
                if (self.PostponedCallIntervalBegin != null && self.PostponedCallIntervalEnd != null)
                {
                    // HH:mm in the invariant culture gives a 24-hour window whatever the device
                    // language is.
                    result = self.PostponedCallIntervalBegin.Value.AddHours(lineTimeZoneOffset).ToString("HH:mm", CultureInfo.InvariantCulture) +
                                   " - " + self.PostponedCallIntervalEnd.Value.AddHours(lineTimeZoneOffset).ToString("HH:mm", CultureInfo.InvariantCulture) +
                                   " (" + self.ReservationCode + ")";
                    return result;
                }
                // PositionIdentity is parsed from Identity, so an identity that fails to parse
                // lands in the default branch.
                switch (self.PositionIdentity)
                {
                    case PositionIdentity.NFCCard:
                        result = self.ReservationCode.IsNullOrEmpty() ? LanguagePackExtentionMessage.Translate(Language, TranslationKey.Monitoring_VisitorInfo_NFC) :
                            LanguagePackExtentionMessage.Translate(Language, TranslationKey.Monitoring_VisitorInfo_NFC) + " (" + self.ReservationCode + ")";
                        break;
                    case PositionIdentity.PaperTicket:
                        result = self.ReservationCode.IsNullOrEmpty() ? LanguagePackExtentionMessage.Translate(Language, TranslationKey.Monitoring_VisitorInfo_PaperTicket) :
                            LanguagePackExtentionMessage.Translate(Language, TranslationKey.Monitoring_VisitorInfo_PaperTicket) + " (" + self.ReservationCode + ")";
                        break;
                    case PositionIdentity.MobileApp:
                        result = self.ReservationCode.IsNullOrEmpty() ? LanguagePackExtentionMessage.Translate(Language, TranslationKey.Monitoring_VisitorInfo_Smartphone) :
                            LanguagePackExtentionMessage.Translate(Language, TranslationKey.Monitoring_VisitorInfo_Smartphone) + " (" + self.ReservationCode + ")";
                        break;
                    case PositionIdentity.SMS:
                        result = self.ReservationCode.IsNullOrEmpty() ? LanguagePackExtentionMessage.Translate(Language, TranslationKey.Monitoring_VisitorInfo_SMS) :
                            LanguagePackExtentionMessage.Translate(Language, TranslationKey.Monitoring_VisitorInfo_SMS) + " (" + self.ReservationCode + ")";
                        break;
                    default:
                        result = LanguagePackExtentionMessage.Translate(Language, TranslationKey.Monitoring_CheckpointMonitoring_UnregisteredCustomer) + " (" + self.ReservationCode + ")";
                        break;
                }
            }
            else
            {
                result = self.ReservationCode.IsNullOrEmpty() ? self.Customer : self.Customer + " (" + self.ReservationCode + ")";
            }

            return result;
        }


        /// <summary>
        /// Maps each listed checkpoint status to its translation key; any other value maps to
        /// TranslationKey.None.
        /// </summary>
        public static TranslationKey GetTranslationKeyForCheckpointStatus(this CheckpointStatus status)
        {
            switch (status)
            {
                case CheckpointStatus.Starting:
                    return TranslationKey.Monitoring_CheckpointStatus_Starting;
                case CheckpointStatus.Started:
                    return TranslationKey.Monitoring_CheckpointStatus_Started;
                case CheckpointStatus.Paused:
                    return TranslationKey.Monitoring_CheckpointStatus_Paused;
                case CheckpointStatus.Finishing:
                    return TranslationKey.Monitoring_CheckpointStatus_Finishing;
                case CheckpointStatus.Finished:
                    return TranslationKey.Monitoring_CheckpointStatus_Finished;
                default:
                    return TranslationKey.None;
            }
        }

        /// <summary>
        /// Turns an invalid-arguments error into a translated message. code is inserted into the
        /// messages for a past or taken time slot, and the past-slot message also receives the
        /// exception's ServiceTime. Any other reason falls back to the server-not-responding text.
        /// </summary>
        public static string HandleErrorCodeException(this InvalidArgumentsException exception, string code)
        {
            if (exception.Reason == InvalidRequestArgumentsReason.MobileCodeNotAuthentic)
                return LanguagePackExtentionMessage.Translate(Language, TranslationKey.Monitoring_CodeNotAuthentic);
            if (exception.Reason == InvalidRequestArgumentsReason.AppointmentTimeSlotInPast)
                return LanguagePackExtentionMessage.Translate(Language, TranslationKey.Monitoring_ErrorHelper_AppointmentTimeSlotInPast, code, exception.ServiceTime);
            if (exception.Reason == InvalidRequestArgumentsReason.TimeSlotIsNotFree)
                return LanguagePackExtentionMessage.Translate(Language, TranslationKey.Monitoring_ErrorHelper_TimeSlotIsNotFree, code);
            return LanguagePackExtentionMessage.Translate(Language, TranslationKey.Monitoring_ServerIsNotResponding);

        }

        /// <summary>
        /// An already-started queue and any unlisted reason both give the line-not-available text;
        /// TimeSlot_IsNotFree returns a fixed English string with no translation.
        /// </summary>
        public static string HandleErrorCodeException(this InvallidStateException exception)
        {
            switch (exception.Reason)
            {
                case InvalidStateReason.Line_QueueAlreadyStarted:
                    return LanguagePackExtentionMessage.Translate(Language, TranslationKey.LineIsNotAvailable);
                case InvalidStateReason.Position_IsAlreadyInQueue:
                    return LanguagePackExtentionMessage.Translate(Language, TranslationKey.Monitoring_ErrorHelper_PositionIsAlreadyInQueue);
                case InvalidStateReason.TimeSlot_IsNotFree:
                    return "TimeSlot Is Not Free";
                default:
                    return LanguagePackExtentionMessage.Translate(Language, TranslationKey.LineIsNotAvailable);
            }
        }


        /// <summary>
        /// Uppercases the first character using the current culture's rules and keeps the rest; for
        /// example, "checkout" gives "Checkout".
        /// </summary>
        public static string CapitalizeFirstLetter(this string source)
        {
            return source.ToCharArray().FirstOrDefault().ToString().ToUpper() + source.Substring(1);
        }

        /// <summary>
        /// True only when more than one checkpoint in the list has status Started; a null list, or
        /// one with zero or one started, gives false.
        /// </summary>
        public static bool NeedToShowSelectCheckpointPage(this List<ICheckpoint> self)
        {
            if (self != null && self.Count(x => x.CheckpointData.Status == CheckpointStatus.Started) > 1)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Parses the identity name ignoring case, so "nfccard" gives NFCCard; null or unmatched
        /// text gives Unknown. Enum.TryParse also accepts numeric strings and casts that number to
        /// the enum.
        /// </summary>
        public static PositionIdentity ConvertToPositionIdentity(this string identity)
        {
            PositionIdentity result;
            if (Enum.TryParse(identity, true, out result))
            {
                return result;
            }
            else
            {
                return PositionIdentity.Unknown;
            }
        }

        /// <summary>
        /// Resolved on every access, so each translation uses whichever language is current at that
        /// moment.
        /// </summary>
        private static ILanguagePack Language => Service<ILanguageService>.GetInstance().CurrentLanguage;

    }



    public static class Converters
    {
        /// <summary>
        /// Parses the mode name ignoring case; when parsing fails, TryParse itself assigns ret the
        /// enum's default value.
        /// </summary>
        public static LineMonitoringMode ToLineMonitoringMode(this string mode)
        {
            var ret = LineMonitoringMode.OneByOne;
            Enum.TryParse(mode, true, out ret);

            return ret;
        }


        /// <summary>
        /// Below 60, only minutes are shown. From 60 up, the span's hour and minute components fill
        /// the hours-minutes template; for example, 135 gives 2 and 15. Negative counts take the
        /// minutes branch unchanged.
        /// </summary>
        public static string WaitingTimeDisplayText(this int mins)
        {
            if (mins < 60)
            {
                return LanguagePackExtentionMessage.Translate(LanguageService.CurrentLanguage, TranslationKey.NightClubCheckpoint_Min, mins);
            }

            var span = TimeSpan.FromMinutes(mins);
            return LanguagePackExtentionMessage.Translate(LanguageService.CurrentLanguage, TranslationKey.NightClubCheckpoint_HoursMinutes, span.Hours, span.Minutes);
        }

        static ILanguageService LanguageService => Service<ILanguageService>.GetInstance();


    }
}

namespace System
{
    public static class DateTimeExtensions
    {
        /// <summary>
        /// Formats only the hour of dt in the provider's own convention. The culture's short time
        /// pattern is stripped down to its hour designators, AM/PM designators and spaces, so "h:mm
        /// tt" becomes "h tt" and "HH:mm" becomes "HH". A pattern with none of these gives an empty
        /// string. A leading zero is then dropped, so 09:00 under "HH" gives "9".
        /// </summary>
        public static string ToHourString(this DateTime dt, IFormatProvider provider)
        {
            var format = DateTimeFormatInfo.GetInstance(provider);
            var time = Regex.Replace(format.ShortTimePattern, "[^hHt\\s]", "");
            // Collapses the whitespace runs left by removing characters and trims the ends, so "h
            // : mm tt" ends as "h tt".
            time = Regex.Replace(time, "\\s+", " ").Trim();
            if (time.Length == 0)
            {
                return "";
            }
            // A one-character format string would be read as a standard format specifier, so the %
            // prefix makes it a custom hour pattern; for example, "h" becomes "%h".
            if (time.Length == 1)
            {
                time = "%" + time;
            }
            return RemoveFirstZeroIfNeeded(dt.ToString(time, format));
        }

        /// <summary>
        /// Drops one leading '0' if present, so "07" gives "7" and "00" gives "0"; empty strings
        /// and strings not starting with '0' come back unchanged.
        /// </summary>
        public static string RemoveFirstZeroIfNeeded(this string str)
        {
            if (str.Length > 0)
            {
                if (str[0] != '0')
                {
                    return str;
                }
                return str.Remove(0, 1);
            }
            return str;            
        }

        /// <summary>
        /// Clamps negative counts to zero, then formats as WaitingTimeDisplayText does: minutes
        /// only below 60, otherwise the span's hour and minute components.
        /// </summary>
        public static string MinutesToHourString(this int minutes)
        {
            if (minutes <= 0)
                minutes = 0;

            if (minutes < 60)
            {
                return LanguagePackExtentionMessage.Translate(Language.CurrentLanguage, TranslationKey.NightClubCheckpoint_Min, minutes);
            }
            var span = TimeSpan.FromMinutes(minutes);
            return LanguagePackExtentionMessage.Translate(Language.CurrentLanguage, TranslationKey.NightClubCheckpoint_HoursMinutes, span.Hours, span.Minutes);
        }

        static ILanguageService Language => Service<ILanguageService>.GetInstance();
    }
}

namespace System
{
    public static class PageVMExtensionMethods
    {
        /// <summary>
        /// Each method here forwards to the page's IInteractionAdapter obtained through As; when As
        /// yields null, the call does nothing.
        /// </summary>
        public static void ShowError(this IPageVM self, string message)
        {
            self.As<IInteractionAdapter>()?.ShowError(message);
        }

        public static void ShowError(this IPageVM self, string message, Action onDismiss)
        {
            self.As<IInteractionAdapter>()?.ShowError(message, onDismiss);
        }

        public static void ShowError(this IPageVM self, string message, Action onDismiss, Action onRetry, string positiveMessage, string negativeMessage)
        {
            self.As<IInteractionAdapter>()?.ShowError(message, onDismiss, onRetry, positiveMessage, negativeMessage);
        }
        public static void HideLastError(this IPageVM self)
        {
            self.As<IInteractionAdapter>()?.HideLastError();
        }

        public static void ShowConnectionLostNotification(this IPageVM self, string message)
        {
            self.As<IInteractionAdapter>()?.ShowConnectionLostNotification(message);
        }

        public static void HideConnectionLostNotification(this IPageVM self)
        {
            self.As<IInteractionAdapter>()?.HideConnectionLostNotification();
        }

    }
}
namespace Servicies.Implementation
{
    /// <summary>
    /// Adapts Newtonsoft.Json to EnCore's IStringSerializer with default settings. Deserialize
    /// returns object, so callers cast the result to the type they asked for.
    /// </summary>
    public class JsonStringSerializer : EnCore.Utils.IStringSerializer
    {
        public string Serialize(object obj)
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(obj);
        }

        public object Deserialize(string data, Type type)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject(data, type);
        }
    }
}
namespace Beacon.Core.Services.Fakes
{
    /// <summary>
    /// IBeacon with fixed readings: battery 99, power 100, distance 20. Only Uuid, Major and Minor
    /// come from the constructor.
    /// </summary>
    public class Beacon : IBeacon
    {
        public long Id { get; set; }
        public string Uuid { get; set; }
        public ushort Major { get; set; }
        public ushort Minor { get; set; }
        public int? Battery => 99;
        public int Power => 100;
        public double Distance => 20d;
        /// <summary>
        /// Evaluates DateTime.Now on each read, so the beacon always appears freshly ranged.
        /// </summary>
        public DateTime LastRangedTime => DateTime.Now;

        public Beacon(string Uuid, ushort Major, ushort Minor)
        {
            this.Uuid = Uuid;
            this.Major = Major;
            this.Minor = Minor;
        }
    }
}
