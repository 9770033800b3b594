/*
 * Connects a Stepper view to a StepperFrame: the left button runs the frame's decrease command,
 * the right button its increase command, and the label shows the frame's current number, refreshed
 * on each change.
 */
using System;
using Beacons.Core.ViewModels._common.StepperFrame;
using Beacons.Droid.Views._base.Stepper;
using EnCore.Presentation;

namespace Beacons.Droid.Binders
{
    public class StepperWithStepperFrameBinder : BindingController<Stepper, StepperFrame>
    {
        protected override void Bind()
        {

            // Unbind removes these handlers; without that, a later Bind would add a second pair
            // and each click would run the command twice.
            View.LeftButton.Click += LeftButton_Click;
            View.RightButton.Click += RightButton_Click;

            OnValueChanged();
            SubscribeOnValueChanged(Frame.Value, OnValueChanged);
        }
        void OnValueChanged()
        {
            View.Value.Text = Frame.Value.Value.ToString();
        }

        void RightButton_Click(object sender, EventArgs e)
        {
            // The null-conditional call means a click does nothing when no command action is set.
            Frame.IncreaseValue.Execute?.Invoke();
        }

        void LeftButton_Click(object sender, EventArgs e)
        {
            Frame.DecreaseValue.Execute?.Invoke();
        }
        protected override void Unbind()
        {
            base.Unbind();
            View.LeftButton.Click -= LeftButton_Click;
            View.RightButton.Click -= RightButton_Click;
        }
    }
}
