/*
 * A frame holding an integer count; its controller hides it whenever the value is zero.
 */
using Beacons.Core.ViewModels._common;
using EnCore.Presentation.Frames;

namespace Beacons.Core.ViewModels._common
{
    public class MessagesIndicatorFrame : ValueFrame<int>
    {

    }
}
