/*
 * Exposes app-wide settings as static properties. Most of them read and write straight through a
 * key-value store looked up from Service<IAppKeyValueStore> on every access, so this class caches
 * no copy of those values. FakesMode, StateInfo, SimpleMultiVisitorsCheckpointMode and
 * ConnectionLostSeconds live only in static memory and start over with each process. ValueChanged
 * attaches handlers to the store's own event rather than to anything kept here.
 */
using System;
using EnCore;
using EnCore.Cross;

namespace Beacons.Core
{
    public static class AppSettings
    {
        /// <summary>
        /// The store is resolved anew on every property access instead of being held in a field, so
        /// it must be registered with Service before any store-backed property is read or written.
        /// </summary>
        private static IAppKeyValueStore Instance => Service<IAppKeyValueStore>.GetInstance();
        /// <summary>
        /// The custom add and remove accessors pass the delegate straight to the store's event, so
        /// handlers get whatever string the store raises. Removing a handler needs the same
        /// delegate instance that was added.
        /// </summary>
        public static event Action<string> ValueChanged
        {
            add => Instance.ValueChanged += value;
            remove => Instance.ValueChanged -= value;
        }

        public static bool FakesMode
        {
            get;
            set;
        }

        public static string StateInfo
        {
            get => _stateInfo;
            set => _stateInfo = value;
        }

        public static string Sid
        {
            get => Instance["Sid"];
            set => Instance["Sid"] = value;
        }

        /// <summary>
        /// Kept under the key "SidDateTime", not the property name, and as a raw string, so callers
        /// must parse it into a date themselves.
        /// </summary>
        public static string SidExpireDateTime
        {
            get => Instance["SidDateTime"];
            set => Instance["SidDateTime"] = value;
        }

        public static string Path
        {
            get => Instance["Path"];
            set => Instance["Path"] = value;
        }

        public static string Url
        {
            get => Instance["Url"];
            set => Instance["Url"] = value;
        }

        /// <summary>
        /// Backed by the key "StoredId", so the property name and the stored key differ. Changing
        /// the key string makes values written earlier unreachable through this property.
        /// </summary>
        public static string MonitoringId
        {
            get => Instance["StoredId"];
            set => Instance["StoredId"] = value;
        }

        public static string ChoosedCheckpoint
        {
            get => Instance["ChoosedCheckpoint"];
            set => Instance["ChoosedCheckpoint"] = value;
        }

        public static string ChoosedSubscribedLine
        {
            get => Instance["ChoosedSubscribedLine"];
            set => Instance["ChoosedSubscribedLine"] = value;
        }

        public static string ChoosedSubscribedShop
        {
            get => Instance["ChoosedSubscribedShop"];
            set => Instance["ChoosedSubscribedShop"] = value;
        }

        /// <summary>
        /// The key "SubscribedStoreId" also differs from the property name, so the same care
        /// applies when renaming.
        /// </summary>
        public static string SubscribedMonitoringId
        {
            get => Instance["SubscribedStoreId"];
            set => Instance["SubscribedStoreId"] = value;
        }

        /// <summary>
        /// A raw string under the key "Language". LanguagePackExtentionMessage.CurrentLanguage
        /// parses it into LanguageKey without regard to case and falls back when it is null or does
        /// not parse.
        /// </summary>
        public static string LanguageKey
        {
            get => Instance["Language"];
            set => Instance["Language"] = value;
        }

        public static string Token
        {
            get => Instance["Token"];
            set => Instance["Token"] = value;
        }

        public static string UserRights
        {
            get => Instance["UserRights"];
            set => Instance["UserRights"] = value;
        }

        public static string SocketUrl
        {
            get => Instance["SocketUrl"];
            set => Instance["SocketUrl"] = value;
        }

        /// <summary>
        /// The only store-backed boolean here. It goes through GetBoolean and SetValue instead of
        /// the string indexer, so the store decides what a missing key reads as.
        /// </summary>
        public static bool UseProxy
        {
            get => Instance.GetBoolean("UseProxy");
            set => Instance.SetValue("UseProxy", value);
        }
        public static string ProxyAddress
        {
            get => Instance["ProxyAddress"];
            set => Instance["ProxyAddress"] = value;
        }
        public static string ProxyPort
        {
            get => Instance["ProxyPort"];
            set => Instance["ProxyPort"] = value;
        }
        public static string ProxyLogin
        {
            get => Instance["ProxyLogin"];
            set => Instance["ProxyLogin"] = value;
        }
        public static string ProxyPassword
        {
            get => Instance["ProxyPassword"];
            set => Instance["ProxyPassword"] = value;
        }

        public static string Login
        {
            get => Instance["Login"];
            set => Instance["Login"] = value;
        }
        public static string FullLineShownMessages
        {
            get => Instance["FullLineShownMessages"];
            set => Instance["FullLineShownMessages"] = value;
        }
        public static string Sounds
        {
            get => Instance["Sounds"];
            set => Instance["Sounds"] = value;
        }
        public static string SoundsName
        {
            get => Instance["SoundsName"];
            set => Instance["SoundsName"] = value;
        }

        public static string InstallationId
        {
            get => Instance["InstallationId"];
            set => Instance["InstallationId"] = value;
        }

        /// <summary>
        /// Plain static fields, not store-backed. Writes to them last only for the process lifetime
        /// and raise no ValueChanged.
        /// </summary>
        public static bool SimpleMultiVisitorsCheckpointMode = true;

        /// <summary>
        /// Starts at zero. As a public field, any code can overwrite it, and no notification
        /// follows.
        /// </summary>
        public static int ConnectionLostSeconds = 0;

        public static string LinesSettings
        {
            get => Instance["LinesSettings"];
            set => Instance["LinesSettings"] = value;
        }

        /// <summary>
        /// Initialised to the empty string, so StateInfo reads as non-null until something assigns
        /// null.
        /// </summary>
        private static string _stateInfo = "";
    }
}
