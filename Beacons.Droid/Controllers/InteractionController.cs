/*
 * Extends each page's binding frame with its activity as an IInteractionAdapter when the page view
 * model is bound.
 */
using Android.OS;
using Beacons.Core.ViewModels;
using Beacons.Droid.Views;
using EnCore;
using EnCore.Presentation;

namespace Beacons.Droid.Controllers
{
    [RunsBeforeAll]
    public class InteractionController : BindingController<BaseActivity, IPageVM>
    {
        protected override void Bind()
        {
            Frame.ExtendBy<IInteractionAdapter>(View);
        }
    }
}
