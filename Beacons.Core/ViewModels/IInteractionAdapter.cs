/*
 * Shared error and connection-loss reporting for view models; ShowError overloads add a dismiss
 * callback and, in the fullest form, a retry callback with positive and negative message texts.
 */
using System;

namespace Beacons.Core.ViewModels
{
    public interface IInteractionAdapter
    {
        void ShowError(string message);

        void ShowError(string message, Action onDismiss);

        void ShowError(string message, Action onDismiss, Action onRetry, string positiveMessage, string negativeMessage);

        void HideLastError();

        void ShowConnectionLostNotification(string message);

        void HideConnectionLostNotification();
    }
}
