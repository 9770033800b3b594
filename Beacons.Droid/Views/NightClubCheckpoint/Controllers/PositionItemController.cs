/*
 * Keeps a person cell's join-mode icon and flag in step with its PositionItemVM: Bind finds both
 * images in the cell, binds the flag to Language, and sets the icon once and again whenever
 * Position changes.
 */
using Beacons.Core.Helper;
using Beacons.Core.ViewModels.NightClubCheckpoint;
using EnCore.Presentation;

namespace Beacons.Droid.Views.NightClubCheckpoint.Controllers
{
    public class PositionItemController : BindingController<PersonCell, PositionItemVM>
    {
        Android.Widget.ImageView _joinModeImage;
        Android.Widget.ImageView _flag;

        protected override void Bind()
        {
            _joinModeImage = View.FindViewById<Android.Widget.ImageView>(Resource.Id.modeImage);
            _flag = View.FindViewById<Android.Widget.ImageView>(Resource.Id.flag);
            _flag.BindFrame(Frame.Language);
            UpdateJoinModeIcon();
            SubscribeOnPropertyChanged(Frame, nameof(Frame.Position), UpdateJoinModeIcon);
        }

        void UpdateJoinModeIcon()
        {
            // Does nothing if the cell has no modeImage view.
            _joinModeImage?.SetImageByPosition(Frame.Position.PositionData);
        }
    }
}
