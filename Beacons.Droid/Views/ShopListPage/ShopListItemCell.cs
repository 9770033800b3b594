/*
 * A row of the shop list. CreateContentView inflates the row layout and stores the name, the
 * description, the unread messages text and its container, and Bind fills them from one shop item
 * view model.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using Beacons.Core.ViewModels.ShopListPage;
using EnCore.Presentation;

namespace Beacons.Droid.Views.ShopListPage
{
    public class ShopListItemCell : BindableCell<ShopItemVM>
    {
        TextView _shopName;
        TextView _description;
        RelativeLayout _messagesContainer;
        TextView _messages;

        public ShopListItemCell(Context context) : base(context) { }

        public override View CreateContentView()
        {
            var view = View.Inflate(Context, Resource.Layout.ShopMonitoring_item, null);
            _shopName = view.FindViewById<TextView>(Resource.Id.list_item_client_monitorings_item_shop_name_text_view);
            _description = view.FindViewById<TextView>(Resource.Id.list_item_client_monitorings_item_description_text_view);
            _messagesContainer = view.FindViewById<RelativeLayout>(Resource.Id.list_item_client_monitorings_item_messages_container);
            _messages = view.FindViewById<TextView>(Resource.Id.list_item_client_monitorings_item_messages_text_view);
            return view;
        }

        /// <summary>
        /// itemPosition is not used; every field is rebound for each item.
        /// </summary>
        public override void Bind(ShopItemVM viewModel, ItemPositionEnum itemPosition)
        {
            _shopName.BindFrame(viewModel.ShopName);
            _description.BindFrame(viewModel.Description);
            _messages.BindFrame(viewModel.UnreadMessages);
            // The unread messages frame is bound to both the count text and the container around
            // it, so this one frame drives both views.
            _messagesContainer.BindFrame(viewModel.UnreadMessages);
        }
    }
}
