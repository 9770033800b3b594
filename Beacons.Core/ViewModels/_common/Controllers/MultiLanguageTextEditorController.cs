/*
 * Keeps a multi-language text editor's hint translated. It sets the hint when bound and refreshes
 * it on each language change until unbound.
 */
using Beacons.Core.Servicies;
using EnCore;
using EnCore.Foundation;
using EnCore.Presentation;

namespace Beacons.Core.ViewModels._common.Controllers
{
    public class MultiLanguageTextEditorController : FrameController<MultiLanguageTextEditorFrame>
    {
        ILanguageService _service => Service<ILanguageService>.GetInstance();

        protected override void Bind()
        {
            Frame.UpdateHint();

            _service.CurrentLanguageChanged += Frame.UpdateHint;
        }

        protected override void Unbind()
        {
            // Detaches the handler added in Bind, so that language changes after unbinding no
            // longer rewrite this editor's hint.
            _service.CurrentLanguageChanged -= Frame.UpdateHint;
            base.Unbind();
        }
    }
}
