/*
 * Two-way binding between a SwitchCompat and a checkbox frame. Frame changes to Checked or State
 * update the switch's checked state, enabled state and visibility. A user toggle writes back to
 * the frame only while the frame is enabled.
 */
using System;
using Android.Views;
using Android.Widget;
using EnCore.Presentation;

namespace Beacons.Droid.Binders
{
    public class SwitchCompatWithCheckBoxBinder : BindingController<AndroidX.AppCompat.Widget.SwitchCompat, EnCore.Presentation.Frames.CheckBoxFrame>
    {
        protected override void Bind()
        {
            SubscribeOnPropertyChanged(Frame,  nameof( Frame.Checked), UpdateSwitcherView);
            SubscribeOnPropertyChanged(Frame, nameof(Frame.State), UpdateSwitcherView);
            View.CheckedChange += UpdateSwitcherFrame;
            UpdateSwitcherView();
        }

        /// <summary>
        /// A null Checked value is treated as unchecked.
        /// </summary>
        bool FrameChecked => Frame.Checked.HasValue && Frame.Checked.Value;

        void UpdateSwitcherView()
        {
            if (View == null)
                return;

            // Each property is written only when it differs. When Checked is set here, the
            // CheckedChange event fires, and UpdateSwitcherFrame then finds the values equal and
            // does nothing, so no loop forms.
            if (FrameChecked != View.Checked)
                View.Checked = FrameChecked;
            if (View.Enabled != Frame.IsEnabled())
                View.Enabled = Frame.IsEnabled();
            // Only Visible counts as visible here, so a frame that should be hidden maps to Gone
            // rather than Invisible.
            if (IsVisible(View) != Frame.IsVisible())
                View.Visibility = Frame.IsVisible() ? ViewStates.Visible : ViewStates.Gone;
        }

        bool IsVisible(AndroidX.AppCompat.Widget.SwitchCompat obj)
        {
            return obj.Visibility == ViewStates.Visible;
        }
        protected override void Unbind()
        {
            base.Unbind();
            View.CheckedChange -= UpdateSwitcherFrame;
        }
        /// <summary>
        /// Updates switcher frame if its view changed
        /// </summary>
        void UpdateSwitcherFrame(object sender, EventArgs e)
        {
            if (View == null)
                return;

            // A disabled frame ignores view toggles, leaving the frame value unchanged until the
            // next UpdateSwitcherView pushes it back. For example, a frame value of null with the
            // view switched on becomes true.
            if (Frame.IsEnabled() && FrameChecked != View.Checked)
                Frame.Checked = View.Checked;
        }
    }
}
