/*
 * List cell that shows one LineItemVM: a name, a description and an unread-messages count in its
 * own container. CreateContentView inflates the layout and keeps the views in fields; Bind then
 * binds them to the view model and applies fonts, so CreateContentView must run before Bind.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using EnCore.Presentation;
using Beacons.Core.ViewModels.ShopMonitoringPage;
using Beacons.Droid.Views;

namespace Beacons.Droid
{
    public class ShopMonitoringListItemCell : BindableCell<LineItemVM>
    {
        TextView _shopName;
        TextView _description;
        RelativeLayout _messagesContainer;
        TextView _messages;

        public ShopMonitoringListItemCell(Context context) : base(context)
        {

        }

        public override View CreateContentView()
        {
            // The views are kept in fields here, so Bind does not search the layout on each call.
            var view = View.Inflate(Context, Resource.Layout.ShopMonitoring_item, null);

            _shopName = view.FindViewById<TextView>(Resource.Id.list_item_client_monitorings_item_shop_name_text_view);
            _description = view.FindViewById<TextView>(Resource.Id.list_item_client_monitorings_item_description_text_view);
            _messagesContainer = view.FindViewById<RelativeLayout>(Resource.Id.list_item_client_monitorings_item_messages_container);
            _messages = view.FindViewById<TextView>(Resource.Id.list_item_client_monitorings_item_messages_text_view);

            return view;
        }
        private void SetupTypefaces()
        {
            _shopName.ApplyTypeface(Font.RobotoRegular);
            _description.ApplyTypeface(Font.RobotoRegular);
            _messages.ApplyTypeface(Font.RobotoMedium);
        }

        public override void Bind(LineItemVM viewModel, ItemPositionEnum itemPosition)
        {
            _shopName.BindFrame(viewModel.Name);
            _description.BindFrame(viewModel.Description);
            _messages.BindFrame(viewModel.UnreadMessages);
            // The container is bound to the same frame as the unread-messages text.
            _messagesContainer.BindFrame(viewModel.UnreadMessages);

            // Fonts are applied on every bind; Font caches the typefaces, so the assets are not
            // loaded again.
            SetupTypefaces();
        }
    }
}
