/*
 * A dialog that lets the user pick a checkpoint from the view model's list, each row drawn by a
 * SelectCheckpointCell, with a message beside the list. Because BindableDialog makes it
 * non-cancelable, outside touches would not close it by default; OnTouchEvent closes it itself
 * when a finger lifts outside the window's bounds.
 */
using System;
using Android.App;
using Android.Graphics;
using Android.Views;
using Beacons.Core.ViewModels.SelectCheckpoint;
using Beacons.Droid.Views.CheckpointMonitoringPage;
using EnCore.Presentation;
using EnCore.Presentation.Bindings;

namespace Beacons.Droid.Views.SelectCheckpoint
{
    public class SelectCheckpointDialog : BindableDialog<SelectCheckpointPageVM>, ISelectCheckpointPageView
    {
        public override int LayoutResource => Resource.Layout.dialog_checkpoint_selector;

        public SelectCheckpointDialog(BaseActivity activity, SelectCheckpointPageVM viewModel) : base(activity, viewModel)
        {
        }

        public override void BindControls()
        {
            View.BindFrameToChildView(Resource.Id.List, ViewModel.Checkpoints.WithAdapter(adapter =>
            {
                adapter.CreateCellViewFunc = (type) => new SelectCheckpointCell(Activity);
            }));

            View.BindFrameToChildView(Resource.Id.Message, ViewModel.Message);

            SetupTypefaces();
        }

        private void SetupTypefaces()
        {
            View.ApplyTypeface(Resource.Id.Message, Font.RobotoRegular, TypefaceStyle.Normal);
        }

        public void Close()
        {
            // The check avoids running Dismiss, and with it FrameBinder.Unbind, on a dialog that
            // is not showing.
            if (IsShowing)
            {
                Dismiss();
            }
        }

        public override bool OnTouchEvent(MotionEvent e)
        {
            if (e.Action == MotionEventActions.Up)
            {
                // The decor view's hit rectangle is used as the dialog's bounds.
                var dialogBounds = new Rect(0, 0, 0, 0);
                Window.DecorView.GetHitRect(dialogBounds);

                // A lift outside that rectangle closes the dialog and consumes the event; other
                // events and lifts inside pass on to the base.
                if (!dialogBounds.Contains((int)e.GetX(), (int)e.GetY()))
                {
                    Close();
                    return true;
                }
            }

            return base.OnTouchEvent(e);
        }
    }
}
