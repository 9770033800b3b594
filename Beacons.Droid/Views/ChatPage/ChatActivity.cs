/*
 * Shows a chat screen: a list of messages, plus an editor, a send button and a sending indicator,
 * all bound to a ChatPageVM. BindControls connects the list to ViewModel.Chat through an adapter
 * whose cell factory turns each item's style string into a ChatOutputCell or a ChatInputCell. Each
 * cell then binds its name, time and message text views to the item's frames. The two cell classes
 * differ only in the layout they inflate, the view ids they look up and the item type they accept.
 */
using Android.App;
using Android.Graphics;
using Android.Content.PM;
using Android.OS;
using Android.Text;
using Beacons.Droid.Views._base;
using EnCore.Presentation;
using EnCore.Presentation.Bindings;
using EnCore.Presentation.Frames;
using System;
using Beacons.Core.Entities.Location;
using Beacons.Core.Utilities;
using Beacons.Core.ViewModels.ChatPage;
using Beacons.Droid.Infrastructure;
using Android.Views;
using Android.Widget;
using Beacons.Core.Extentions;
using Android.Content;
using Beacons.Core.Services;

namespace Beacons.Droid.Views.ChatPage
{
    /// <summary>
    /// The screen is portrait only. Screen size and orientation changes are declared as handled by
    /// the activity itself rather than by recreating it, and SingleInstance keeps this activity
    /// alone in its own task.
    /// </summary>
    [Activity(Theme = "@style/Theme.BeaconMonitor.Main", ScreenOrientation = ScreenOrientation.Portrait, ConfigurationChanges = Android.Content.PM.ConfigChanges.ScreenSize | Android.Content.PM.ConfigChanges.Orientation, LaunchMode = LaunchMode.SingleInstance)]
    public class ChatActivity : BindableActivity<ChatPageVM>, IChatPageView
    {
        public override int LayoutResource => Resource.Layout.chat;

        public override ConnectionLostNotificationView ConnectionLostNotification => FindViewById<ConnectionLostNotificationView>(Resource.Id.connectionLostNotificationView);

        private ListView _chatList;

        public override void BindControls()
        {
            Title = ViewModel.Title.Text;


            _chatList = FindViewById<ListView>(Resource.Id.chatList);

            _chatList.BindFrame(
                    ViewModel.Chat
                        .WithAdapter<ChatMessageItemVM>(x => x.CreateCellViewFunc = style =>
                        {
                            // The style string chooses the cell class: an "output" cell binds a
                            // ChatOutputMessageItemVM and an "input" cell binds a
                            // ChatInputMessageItemVM, so each cell class accepts only its own item
                            // type.
                            switch (style)
                            {
                                case "output":
                                    return new ChatOutputCell(this);
                                case "input":
                                    return new ChatInputCell(this);
                            }

                            // Any other style, null included, falls through the switch and ends
                            // here with a plain Exception, so a new message style needs its own
                            // case above.
                            throw new Exception();
                        })
                );

            // The remaining controls are found by id under this activity and bound to their
            // frames, so the send command, the editor text and the loading indicator's state all
            // live in the view model.
            this.BindFrameToChildView(Resource.Id.sendMessageButton, ViewModel.SendCommand);
            this.BindFrameToChildView(Resource.Id.messageEditor, ViewModel.MessageEditor);
            this.BindFrameToChildView(Resource.Id.sendingLoadingIndicator, ViewModel.SendingLoadingIndicator);
        }

    }

    class ChatOutputCell : BindableCell<ChatOutputMessageItemVM>
    {
        public ChatOutputCell(Context context) : base(context)
        {
        }

        public override void Bind(ChatOutputMessageItemVM viewModel, ItemPositionEnum itemPosition)
        {
            // Views are looked up in Content on every Bind. The output layout uses the
            // Output-suffixed ids for the time and message views, while the name view shares its
            // id with the input layout.
            var nameTextView = Content.FindViewById<TextView>(Resource.Id.nameTextView);
            nameTextView.SetTypeface(Font.RobotoMedium, TypefaceStyle.Normal);
            nameTextView.BindFrame(viewModel.Name);

            var outputTimeTextView = Content.FindViewById<TextView>(Resource.Id.messageTimeTextViewOutput);
            outputTimeTextView.SetTypeface(Font.RobotoRegular, TypefaceStyle.Normal);
            outputTimeTextView.BindFrame(viewModel.Date);

            var outputMessageTextView = Content.FindViewById<TextView>(Resource.Id.messageTextViewOutput);
            outputMessageTextView.SetTypeface(Font.RobotoRegular, TypefaceStyle.Normal);
            outputMessageTextView.BindFrame(viewModel.Message);

        }

        public override View CreateContentView()
        {
            return View.Inflate(Context, Resource.Layout.chat_message_cell_output, null);
        }
    }

    public class ChatInputCell : BindableCell<ChatInputMessageItemVM>
    {
        public ChatInputCell(Context context) : base(context)
        {
        }

        public override void Bind(ChatInputMessageItemVM viewModel, ItemPositionEnum itemPosition)
        {

            var nameTextView = Content.FindViewById<TextView>(Resource.Id.nameTextView);
            nameTextView.SetTypeface(Font.RobotoMedium, TypefaceStyle.Normal);
            nameTextView.BindFrame(viewModel.Name);

            var timeTextView = Content.FindViewById<TextView>(Resource.Id.messageTimeTextView);
            timeTextView.SetTypeface(Font.RobotoRegular, TypefaceStyle.Normal);
            timeTextView.BindFrame(viewModel.Date);

            var messageTextView = Content.FindViewById<TextView>(Resource.Id.messageTextView);
            messageTextView.SetTypeface(Font.RobotoRegular, TypefaceStyle.Normal);
            messageTextView.BindFrame(viewModel.Message);
     
        }

        public override View CreateContentView()
        {
            return View.Inflate(Context, Resource.Layout.chat_message_cell_input, null);
        }
    }
}
