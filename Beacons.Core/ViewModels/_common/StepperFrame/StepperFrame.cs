/*
 * A stepper frame holding a current integer value, its minimum and maximum, and two commands for
 * stepping. The value starts at 1 whatever bounds are passed, and displays as its plain number.
 */
using EnCore.Presentation.Frames;

namespace Beacons.Core.ViewModels._common.StepperFrame
{
    public class StepperFrame : Frame
    {
        public ValueFrame<int> Value { get; } = new ValueFrame<int>
        {
            ValueToString = value => value.ToString(),
            Value = 1,
        };
        public CommandFrame DecreaseValue { get; } = new CommandFrame();
        public CommandFrame IncreaseValue { get; } = new CommandFrame();

        public ValueFrame<int> MaxValue { get; } = new ValueFrame<int>();
        public ValueFrame<int> MinValue { get; } = new ValueFrame<int>();

        public StepperFrame(int minValue, int maxValue)
        {
            // The controller only blocks steps that would cross these bounds. A starting value
            // outside them stays as it is until stepped toward the range; for example, with min 5
            // and max 10, a value of 1 can still be increased.
            MaxValue.Value = maxValue;
            MinValue.Value = minValue;
        }
    }
}
