/*
 * Renders one PositionItemVM as a list cell. CreateContentView inflates the
 * checkpoint_position_item layout, caches its child views and sets their fonts. Bind then binds
 * those cached views to the item's frames, so CreateContentView must run before it. The flag and
 * mode-image views are looked up here but bound by PositionItemController, which finds them by the
 * same ids.
 */
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Beacons.Core.Helper;
using Beacons.Core.ViewModels.NightClubCheckpoint;
using EnCore.Presentation;

namespace Beacons.Droid.Views.NightClubCheckpoint
{
    public class PersonCell : BindableCell<PositionItemVM>
    {
        TextView _name;
        TextView _personsCount;
        TextView _stateWithTime;
        TextView _telephone;
        TextView _language;
        ImageView _joinModeImage;
        ImageView _flag;
        TextView _distance;
        TextView _waitingTime;
        RelativeLayout _messagesContainer;
        TextView _messages;
        TextView _offline;
        RelativeLayout _offlineLayout;
        Button _suggestedAction;

        public PersonCell(Context context) : base(context)
        {
        }

        /// <summary>
        /// OfflineSince and UnreadMessages are each bound twice, to the value text and to the
        /// container around it, so both views follow the same frame.
        /// </summary>
        public override void Bind(PositionItemVM viewModel, ItemPositionEnum itemPosition)
        {
            _name.BindFrame(viewModel.Name);
            _personsCount.BindFrame(viewModel.PersonsCount);
            _stateWithTime.BindFrame(viewModel.StateWithTime);
            _telephone.BindFrame(viewModel.Telephone);
            _language.BindFrame(viewModel.Language);
            _distance.BindFrame(viewModel.Distance);
            _offline.BindFrame(viewModel.OfflineSince);
            _offlineLayout.BindFrame(viewModel.OfflineSince);
            _waitingTime.BindFrame(viewModel.WaitingTime);
            _suggestedAction.BindFrame(viewModel.SuggestedActionButton);
            _messages.BindFrame(viewModel.UnreadMessages);
            _messagesContainer.BindFrame(viewModel.UnreadMessages);
        }

        public override View CreateContentView()
        {
            // Inflated with no parent, so the returned view is not yet attached to any view group.
            var view =  View.Inflate(Context, Resource.Layout.checkpoint_position_item, null);
            _name = view.FindViewById<TextView>(Resource.Id.name_text_field);
            _personsCount = view.FindViewById<TextView>(Resource.Id.personsCount);
            _stateWithTime = view.FindViewById<TextView>(Resource.Id.stateValue);
            _telephone = view.FindViewById<TextView>(Resource.Id.phone_value);
            _language = view.FindViewById<TextView>(Resource.Id.preferedLanguageValue);
            // Cached here but not bound in Bind; PositionItemController sets the flag and the mode
            // image.
            _flag = view.FindViewById<ImageView>(Resource.Id.flag);
            _joinModeImage = view.FindViewById<ImageView>(Resource.Id.modeImage);
            _distance = view.FindViewById<TextView>(Resource.Id.LocationValue);
            _offline = view.FindViewById<TextView>(Resource.Id.offlineSinceValue);
            _offlineLayout = view.FindViewById<RelativeLayout>(Resource.Id.offline_since_container);
            _waitingTime = view.FindViewById<TextView>(Resource.Id.waitingTimeValue);
            _suggestedAction = view.FindViewById<Button>(Resource.Id.tracking_state_button);
            _messagesContainer = view.FindViewById<RelativeLayout>(Resource.Id.messagesValueContainer);
            _messages = view.FindViewById<TextView>(Resource.Id.messagesValue);
 
            // Fonts are set once for each inflated view, before any Bind.
            SetupTypefaces();
            return view;
        }

        void SetupTypefaces()
        {
            _name.ApplyTypeface(Font.RobotoRegular);
            _personsCount.ApplyTypeface(Font.RobotoRegular);
            _language.ApplyTypeface(Font.RobotoRegular);
            _telephone.ApplyTypeface(Font.RobotoRegular);
            _stateWithTime.ApplyTypeface(Font.RobotoRegular);
            _distance.ApplyTypeface(Font.RobotoRegular);
            _offline.ApplyTypeface(Font.RobotoRegular);
            _waitingTime.ApplyTypeface(Font.RobotoRegular);
            // The action button and the unread count use RobotoMedium; the other texts set here
            // use RobotoRegular.
            _suggestedAction.ApplyTypeface(Font.RobotoMedium);
            _messages.ApplyTypeface(Font.RobotoMedium);
        }
    }
}
