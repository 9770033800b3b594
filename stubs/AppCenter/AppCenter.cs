// Stand-in for Microsoft.AppCenter.Crashes and Microsoft.AppCenter.Analytics: telemetry is written to the console only.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.AppCenter.Crashes
{
    public static class Crashes
    {
        public static void TrackError(Exception exception, IDictionary<string, string> properties = null)
        {
            Console.WriteLine($"[AppCenter] Error: {exception}{Analytics.Analytics.Format(properties)}");
        }
    }
}

namespace Microsoft.AppCenter.Analytics
{
    public static class Analytics
    {
        /// <summary>
        /// Logs even without AppCenter.Start having been called, whereas the real Analytics ignores
        /// the event until started.
        /// </summary>
        public static void TrackEvent(string name, IDictionary<string, string> properties = null)
        {
            Console.WriteLine($"[AppCenter] Event: {name}{Format(properties)}");
        }

        internal static string Format(IDictionary<string, string> properties) =>
            properties == null || properties.Count == 0 ? "" : " {" + string.Join(", ", properties.Select(x => $"{x.Key}={x.Value}")) + "}";
    }
}
