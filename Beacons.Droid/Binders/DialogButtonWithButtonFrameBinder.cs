/*
 * Keeps a DialogButton's text, enabled state and visibility in step with a button frame,
 * refreshing once at bind and again on every Text or State change.
 */
using Android.Views;
using EnCore.Presentation;

namespace Beacons.Droid.Binders
{
    public class DialogButtonWithButtonFrameBinder : BindingController<Views._base.DialogButton, IButtonFrame>
    {
        protected override void Bind()
        {
            SubscribeOnPropertyChanged(Frame, "Text", UpdateText);
            SubscribeOnPropertyChanged(Frame, "State", UpdateState);
            UpdateText();
            UpdateState(); 
        }

        void UpdateText()
        {
            if (View == null)
                return;
            View.Text = Frame.Text;
        }

        void UpdateState()
        {
            if (View == null)
                return;

            // Disabled turns off both the button and its inner TextView so that neither reacts.
            // Hidden uses Gone so the button also gives up its layout space. A Hidden button still
            // falls into the enabled branch above.
            if (Frame.State == FrameState.Disabled)
            {
                View.Enabled = false;
                View.TextView.Enabled = false; 
            }
            else 
            { 
                View.Enabled = true;
                View.TextView.Enabled = true;
            }
            if (Frame.State == FrameState.Hidden)
                View.Visibility = ViewStates.Gone;
            else
                View.Visibility = ViewStates.Visible; 
        }
    }
}
