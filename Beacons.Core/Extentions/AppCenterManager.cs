using Microsoft.AppCenter.Crashes;
using System;
using System.Collections.Generic;

namespace Beacons.Core.Extentions
{
    public static class AppCenterManager
    {
        /// <summary> Reports the exception unless it is a cancellation, then lets the caller go on. </summary>
        public static void ReportIfNeededAndContinue(this Exception ex, Action<Exception> continueAction = null, string details = null)
        {
            // TaskCanceledException derives from OperationCanceledException, so it is not reported
            // either; details go as the one "Details" property.
            if (!(ex is OperationCanceledException))
                Crashes.TrackError(ex, details == null ? null : new Dictionary<string, string> { { "Details", details } });

            // Runs whether or not the error was reported.
            continueAction?.Invoke(ex);
        }
    }
}
