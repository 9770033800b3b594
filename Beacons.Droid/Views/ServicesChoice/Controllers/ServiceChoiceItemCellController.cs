/*
 * Keeps a service list cell's check icon in step with its item's IsSelected frame: the active icon
 * when Exists is true, the inactive icon otherwise. Bind sets the icon once, then repeats the
 * update on every Exists change.
 */
using Beacons.Core.ViewModels.ServicesChoice;
using Beacons.Droid.Views._base;
using EnCore.Presentation;

namespace Beacons.Droid.Views.ServicesChoice.Controllers
{
    public class ServiceChoiceItemCellController : BindingController<ServiceChoiceItemCell, ServiceItemVM>
    {
        protected override void Bind()
        {
            // Sets the icon for the current state before any change notification arrives.
            UpdateSelected();

            SubscribeOnPropertyChanged(Frame.IsSelected, nameof(Frame.IsSelected.Exists), UpdateSelected);
        }

        void UpdateSelected()
        {
            if (Frame.IsSelected.Exists)
            {
                View.SelectedImage.SetImageResource(Resource.Drawable.select_item_active_icon);
            }
            else
            {
                View.SelectedImage.SetImageResource(Resource.Drawable.select_item_inactive_icon);
            }
        }
    }
}
