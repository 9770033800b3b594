/*
 * Turns the state text of the tickets, coins and cards rows on TerminalPageActivity red when the
 * matching info frame reports a warning, and gray otherwise. Bind subscribes a separate handler to
 * each frame's HasWarning.Exists, so a change recolors only its own row. It then calls all three
 * handlers once to apply the initial state. The handlers write to the activity's public
 * TicketsState, CoinsState and CardsState views, which must already be assigned when Bind runs.
 */
using Android.Content;
using Android.Graphics;
using Android.Widget;
using AndroidX.Core.Content;
using AndroidX.Core.Content.Resources;
using Beacons.Core.ViewModels.Presentation;
using Beacons.Core.ViewModels.TerminalPage;
using Beacons.Droid.Views.TerminalPage;
using EnCore.Presentation;
using EnCore.Presentation.Frames;

namespace Beacons.Droid.Views.TerminalPage.Controllers
{
    public class StateColorController : BindingController<TerminalPageActivity, TerminalPageVM>
    {
        protected override void Bind()
        {
            SubscribeOnPropertyChanged(Frame.CardsInfo.HasWarning, nameof(Frame.CardsInfo.HasWarning.Exists), OnHasCardWarningChanged);
            SubscribeOnPropertyChanged(Frame.CoinsInfo.HasWarning, nameof(Frame.CoinsInfo.HasWarning.Exists), OnHasCoinsWarningChanged);
            SubscribeOnPropertyChanged(Frame.TicketsInfo.HasWarning, nameof(Frame.TicketsInfo.HasWarning.Exists), OnHasTicketsWarningChanged);

            OnHasTicketsWarningChanged();
            OnHasCoinsWarningChanged();
            OnHasCardWarningChanged();
        }

        /// <summary>
        /// Exists true gives text_warning_red and false gives text_gray. The coins and cards
        /// handlers below follow the same rule for their own rows.
        /// </summary>
        private void OnHasTicketsWarningChanged()
        {
            if (Frame.TicketsInfo.HasWarning.Exists)
                View.TicketsState.SetTextColor(View.GetColorSafety(Resource.Color.text_warning_red));
            else
                View.TicketsState.SetTextColor(View.GetColorSafety(Resource.Color.text_gray));
        }

        private void OnHasCoinsWarningChanged()
        {
            if (Frame.CoinsInfo.HasWarning.Exists)
                View.CoinsState.SetTextColor(View.GetColorSafety(Resource.Color.text_warning_red));
            else
                View.CoinsState.SetTextColor(View.GetColorSafety(Resource.Color.text_gray));
        }

        private void OnHasCardWarningChanged()
        {
            if (Frame.CardsInfo.HasWarning.Exists)
                View.CardsState.SetTextColor(View.GetColorSafety(Resource.Color.text_warning_red));
            else
                View.CardsState.SetTextColor(View.GetColorSafety(Resource.Color.text_gray));
        }
    }

}
