/*
 * Sets a customer cell's join-mode icon from the customer's position data, at bind and again
 * whenever the frame's Position changes.
 */
using Android.Widget;
using EnCore.Presentation;

namespace Beacons.Droid.Views.CheckpointMonitoringPage.Controllers
{
    public class CustomerCellIconController : BindingController<CustomerCell, Core.ViewModels.CheckpointMonitoringPage.CustomerItemVM>
    {
        ImageView _joinModeImage;

        protected override void Bind()
        {
            _joinModeImage = View.FindViewById<ImageView>(Resource.Id.img_join_mode);

            UpdateJoinModeIcon();
            SubscribeOnPropertyChanged(Frame, nameof(Frame.Position), UpdateJoinModeIcon);
        }

        void UpdateJoinModeIcon()
        {
            // If the image view is missing or there is no position data, the update is skipped and
            // the previous icon stays on screen.
            if (_joinModeImage != null)
            {
                if(Frame.Position?.PositionData!= null)
                {

                    _joinModeImage.SetImageByPosition( Frame.Position?.PositionData);
                }
            }
        }
    }
}
