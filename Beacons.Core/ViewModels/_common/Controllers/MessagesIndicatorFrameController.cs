/*
 * Shows the messages indicator only while its integer value is non-zero, and re-checks this on
 * every value change.
 */
using Beacons.Core.ViewModels._common;
using EnCore;
using EnCore.Presentation;

namespace Beacons.Core.ViewModels._common.Controllers
{
    public class MessagesIndicatorFrameController : FrameController<MessagesIndicatorFrame>
    {
        protected override void Bind()
        {
            SubscribeOnValueChanged(Frame, OnValueChanged);

            // Applies the current value once at bind time, because the subscription reacts only to
            // later changes.
            OnValueChanged();
        }

        private void OnValueChanged()
        {
            if (Frame.Value == 0)
            {
                Frame.Hide();
            }
            else
            {
                Frame.ShowAndEnable();
            }
        }
    }
}
