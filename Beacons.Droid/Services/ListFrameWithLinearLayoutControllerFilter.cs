/*
 * Skip returns true only when the controller type is ListFrameWithLinearLayoutViewBinder; the view
 * and frame types are ignored.
 */
namespace Beacons.Droid.Services
{
    using global::System;
    using EnCore.Presentation;
    using EnCore.Presentation.Bindings;

    public class ListFrameWithLinearLayoutControllerFilter : IControllerFilter
    {
        public bool Skip(Type controllerType, Type viewType, Type frameType)
        {
            if (controllerType == typeof(ListFrameWithLinearLayoutViewBinder))
                return true;

            return false;
        }
    }
}
