/*
 * Keeps a multi-language button's text translated. It fills the text on bind and re-translates on
 * every language change until unbound.
 */
using Beacons.Core.Servicies;
using EnCore;
using EnCore.Foundation;
using EnCore.Presentation;

namespace Beacons.Core.ViewModels._common.Controllers
{
    class MultiLanguageButtonController : FrameController<MultiLanguageButton>
    {
        ILanguageService _service => Service<ILanguageService>.GetInstance();

        protected override void Bind()
        {
            Frame.UpdateText();

            _service.CurrentLanguageChanged += Frame.UpdateText;
        }

        protected override void Unbind()
        {
            // Must mirror the subscription made in Bind so that the service stops updating this
            // frame after unbinding.
            _service.CurrentLanguageChanged -= Frame.UpdateText;
            base.Unbind();
        }
    }
}
