/*
 * Wires the error page buttons. Try again runs the retry callback first and then closes the page;
 * cancel only closes it.
 */
using EnCore.Presentation;

namespace Beacons.Core.ViewModels.BeaconErrorPage.Controllers
{
    public class BindingController : BindingController<IBeaconErrorPageView, BeaconErrorPageVM>
    {
        private IBeaconErrorPageView _view;

        protected override void Bind () 
        {
            _view = this.View;

            this.Frame.TryAgainButton.Execute = OnTryAgainButtonClick;
            this.Frame.CanselButton.Execute = () =>
            {
                _view?.Cancel();
            };
        }

        private void OnTryAgainButtonClick ()
        {
            this.Frame.tryAgainAction();

            _view?.Cancel();
        }
    }
}
