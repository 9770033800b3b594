/*
 * Wires the stepper's decrease and increase commands to move its integer value by one, without
 * stepping past the frame's minimum or maximum.
 */
using EnCore.Foundation;
using EnCore.Presentation;

namespace Beacons.Core.ViewModels._common.StepperFrame.Controllers
{
    public class StepperFrameController : FrameController<StepperFrame>
    {
        protected override void Bind()
        {
            Frame.DecreaseValue.Execute = OnDeacrease;
            Frame.IncreaseValue.Execute = OnIncrease;
        }

        private void OnDeacrease()
        {
            // At or below the minimum a press does nothing; with MinValue 1 and Value 1, the value
            // stays 1.
            if (Frame.Value.Value > Frame.MinValue.Value)
            {
                Frame.Value.Value--;
            }
        }

        private void OnIncrease()
        {
            // At or above the maximum a press does nothing; with MaxValue 5 and Value 5, the value
            // stays 5.
            if (Frame.Value.Value < Frame.MaxValue.Value)
            {
                Frame.Value.Value++;
            }
        }
    }
}
