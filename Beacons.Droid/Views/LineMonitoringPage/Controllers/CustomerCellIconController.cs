/*
 * Sets a customer cell's type icon from its position data on Bind and again whenever the item
 * reports a Position change. The image view is looked up once and cached.
 */
using Android.Views;
using Android.Widget;
using EnCore.Presentation;
using Beacons.Core.ViewModels.LineMonitoringPage;

namespace Beacons.Droid.Views.LineMonitoringPage.Controllers
{
	public class CustomerCellIconController :
		BindingController<CustomerCell, CustomerItemVM>
	{
		private ImageView _joinModeImage;

		protected override void Bind()
		{
			_joinModeImage = View.FindViewById<ImageView>(Resource.Id.customer_type_image);
			UpdateJoinModeIcon();
			SubscribeOnPropertyChanged(Frame, nameof(Frame.Position), UpdateJoinModeIcon);
		}

		private void UpdateJoinModeIcon()
		{
			if (_joinModeImage != null)
			{
				_joinModeImage.SetImageByPosition(Frame.Position.PositionData);
			}
		}
	}
}
