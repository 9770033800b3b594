/*
 * Tracks a single customer alert dialog for the whole app. Each show closes the previous dialog,
 * creates a new one on the given activity and subscribes to that activity's destroy event, so the
 * dialog closes when the activity goes away. The OK action from the latest ShowDialog call is
 * kept, and ReOpen reuses it.
 */
using Beacons.Core.Models;
using Beacons.Core.ViewModels.AlertDialog;
using Beacons.Droid.Views;
using System;

namespace Beacons.Droid.DroidServices
{
    public static class CustomerAlertDialogService
    {
        private static CustomerAlertDialog _dialog;
        private static Action _actionOnOk;

        /// <summary>
        /// Taken from the dialog itself, so it changes whenever _dialog is replaced.
        /// </summary>
        private static BaseActivity PresentingActivity => _dialog?.Activity as BaseActivity;

        public static void ShowDialog(BaseActivity activity, Models.MonitoringPositionDTO position, long checkpointId, Action actionOnOK = null)
        {
            _actionOnOk = actionOnOK;
            ReOpen(activity, position, checkpointId);
        }

        public static void ReOpen(BaseActivity activity, Models.MonitoringPositionDTO position, long checkpointId)
        {
            // Unsubscribes from the old activity before _dialog is replaced, because
            // PresentingActivity reads the current dialog.
            CloseDialog();
            _dialog = new CustomerAlertDialog(activity, new AlertDialogVM(position, checkpointId), _actionOnOk);
            PresentingActivity.OnActivityDestroy += PresentedFromActivity_OnActivityDestroy;
            _dialog.Show();
        }

        public static void ShowDialog(BaseActivity activity, AlertDialogVM viewModel, Action actionOnOK = null)
        {
            _actionOnOk = actionOnOK;
            CloseDialog();
            _dialog = new CustomerAlertDialog(activity, viewModel, _actionOnOk);
            PresentingActivity.OnActivityDestroy += PresentedFromActivity_OnActivityDestroy;
            _dialog.Show();
        }

        private static void PresentedFromActivity_OnActivityDestroy()
        {
            CloseDialog();
            Unsubscribe();
        }

        public static void CloseDialog()
        {
            // Dismisses and unsubscribes only while the dialog is still showing; a dialog already
            // closed by its own Close keeps its destroy subscription.
            if (_dialog != null && _dialog.IsShowing)
            {
                _dialog.Dismiss();
                Unsubscribe();
            }
        }

        private static void Unsubscribe()
        {
            if (PresentingActivity != null)
            {
                PresentingActivity.OnActivityDestroy -= PresentedFromActivity_OnActivityDestroy;
            }
        }
    }
}
