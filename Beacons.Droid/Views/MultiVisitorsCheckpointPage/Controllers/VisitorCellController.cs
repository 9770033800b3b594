/*
 * Styles one visitor cell. While the item is marked as last added, the person count and timeslot
 * texts are highlighted. A shape drawable is also chosen from the item's position identity. Bind
 * subscribes to the last-added flag and applies its state immediately. The icon is set once per
 * Bind, because no change to PositionIdentity is watched.
 */
using Android.Widget;
using Beacons.Core.ViewModels.MultiVisitorsCheckpoint;
using EnCore.Presentation;

namespace Beacons.Droid.Views.MultiVisitorsCheckpointPage.Controllers
{
    public class VisitorCellController : BindingController<VisitorCell, VisitorItemVM>
    {
        protected override void Bind()
        {
            SubscribeOnPropertyChanged(Frame.IsLastAdded, nameof(Frame.IsLastAdded.Exists), OnIsLastAddedChanged);
            OnIsLastAddedChanged();
            SetIconByPositionIdentity();
        }

        /// <summary>
        /// Both texts always share one color: very_light_4 for the last-added item, and
        /// very_light_2 otherwise.
        /// </summary>
        private void OnIsLastAddedChanged()
        {
            if (Frame.IsLastAdded.Exists)
            {
                View.PersonsCount.SetTextColor(View.Context.Resources.GetColor(Resource.Color.color_primary_very_light_4));
                View.ReservedTimeslot.SetTextColor(View.Context.Resources.GetColor(Resource.Color.color_primary_very_light_4));
            }
            else
            {
                View.PersonsCount.SetTextColor(View.Context.Resources.GetColor(Resource.Color.color_primary_very_light_2));
                View.ReservedTimeslot.SetTextColor(View.Context.Resources.GetColor(Resource.Color.color_primary_very_light_2));
            }
        }

        /// <summary>
        /// Maps each PositionIdentity to a drawable, and a value without a case leaves the image
        /// unchanged. The drawable suffixes do not follow case order: BeaconTwo gives Shape_2, but
        /// VsmScanner gives Shape_4 and BeaconThree gives Shape_3. Edit the mapping case by case.
        /// </summary>
        private void SetIconByPositionIdentity()
        {
            var image = View.FindViewById<ImageView>(Resource.Id.image_position_identity);
            switch (Frame.PositionIdentity)
            {
                case Core.Servicies.PositionIdentity.BeaconOne:
                    image.SetImageResource(Resource.Drawable.Shape);
                    break;
                case Core.Servicies.PositionIdentity.BeaconTwo:
                    image.SetImageResource(Resource.Drawable.Shape_2);
                    break;
                case Core.Servicies.PositionIdentity.VsmScanner:
                    image.SetImageResource(Resource.Drawable.Shape_4);
                    break;
                case Core.Servicies.PositionIdentity.SmsSend:
                    image.SetImageResource(Resource.Drawable.Shape_6);
                    break;
                case Core.Servicies.PositionIdentity.SmsReceal:
                    image.SetImageResource(Resource.Drawable.Shape_8);
                    break;
                case Core.Servicies.PositionIdentity.BeaconThree:
                    image.SetImageResource(Resource.Drawable.Shape_3);
                    break;
                case Core.Servicies.PositionIdentity.BeaconFour:
                    image.SetImageResource(Resource.Drawable.Shape_5);
                    break;
            }
        }
    }
}
