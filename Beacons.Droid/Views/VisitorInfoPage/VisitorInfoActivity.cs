/*
 * Shows a visitor's reservation details and the action buttons for that visitor in a portrait,
 * single-task activity. InitializeControls looks up the text views and sets their fonts.
 * BindControls then binds them, and the button and loading-indicator layouts, to the matching
 * frames of VisitorInfoPageVM, so it relies on the fields found first. Close and ShowChat let the
 * view model end the screen or open the chat page.
 */
using Beacons.Core.ViewModels;
using Beacons.Core.ViewModels.ChatPage;
using Beacons.Core.ViewModels.VisitorInfoPage;
using Beacons.Droid.Views._base;
using Android.App;
using Android.Content.PM;
using Android.Widget;
using EnCore.Presentation;

namespace Beacons.Droid.Views.VisitorInfoPage
{
	[Activity(Theme = "@style/Theme.BeaconMonitor.Main", ScreenOrientation = ScreenOrientation.Portrait, ConfigurationChanges = ConfigChanges.KeyboardHidden | ConfigChanges.Orientation | ConfigChanges.ScreenSize, LaunchMode = LaunchMode.SingleTask)]
	public class VisitorInfoActivity : BindableActivity<VisitorInfoPageVM>, IVisitorInfoPageView
	{
		public override int LayoutResource => Resource.Layout.VisitorInfo;

		/// <summary>
		/// Looked up again from the layout on every read, not cached in a field.
		/// </summary>
		public override ConnectionLostNotificationView ConnectionLostNotification => FindViewById<ConnectionLostNotificationView>(Resource.Id.ConnectionLostNotification);

		/// <summary>
		/// Labels and values found in InitializeControls; each is null until then.
		/// </summary>
		TextView _reservationModeText;
		TextView _reservationModeValue;
		TextView _reservedTimeSlotText;
		TextView _reservedTimeSlotValue;
		TextView _inServiceSinceText;
		TextView _inServiceSinceValue;
		TextView _reservedText;
		TextView _reservedPersonsText;
		TextView _presentedText;
		TextView _presentedPersonsText;
		TextView _postponeText;
		TextView _removeText;
		TextView _chatText;

		public override void InitializeControls()
		{
			base.InitializeControls();

			_reservationModeText = FindViewById<TextView>(Resource.Id.ReservationModeText);
			_reservationModeValue = FindViewById<TextView>(Resource.Id.ReservationModeValue);
			_reservedTimeSlotText = FindViewById<TextView>(Resource.Id.ReservedTimeSlotText);
			_reservedTimeSlotValue = FindViewById<TextView>(Resource.Id.ReservedTimeSlotValue);
			_inServiceSinceText = FindViewById<TextView>(Resource.Id.InServiceSinceText);
			_inServiceSinceValue = FindViewById<TextView>(Resource.Id.InServiceSinceValue);
			_reservedText = FindViewById<TextView>(Resource.Id.ReservedText);
			_reservedPersonsText = FindViewById<TextView>(Resource.Id.ReservedPersonsCount);
			_presentedText = FindViewById<TextView>(Resource.Id.PresentedText);
			_presentedPersonsText = FindViewById<TextView>(Resource.Id.PresentedPersonsCount);
			_postponeText = FindViewById<TextView>(Resource.Id.PostponeText);
			_removeText = FindViewById<TextView>(Resource.Id.RemoveFromLineText);
			_chatText = FindViewById<TextView>(Resource.Id.ChatText);

			SetupTypefaces();
		}

		/// <summary>
		/// Labels and values use the regular face, and the three button captions use the bold one.
		/// </summary>
		private void SetupTypefaces()
		{
			_reservationModeText.ApplyTypeface(Font.RobotoRegular);
			_reservationModeValue.ApplyTypeface(Font.RobotoRegular);
			_reservedTimeSlotText.ApplyTypeface(Font.RobotoRegular);
			_reservedTimeSlotValue.ApplyTypeface(Font.RobotoRegular);
			_inServiceSinceText.ApplyTypeface(Font.RobotoRegular);
			_inServiceSinceValue.ApplyTypeface(Font.RobotoRegular);
			_reservedText.ApplyTypeface(Font.RobotoRegular);
			_reservedPersonsText.ApplyTypeface(Font.RobotoRegular);
			_presentedText.ApplyTypeface(Font.RobotoRegular);
			_presentedPersonsText.ApplyTypeface(Font.RobotoRegular);
			_postponeText.ApplyTypeface(Font.RobotoBold);
			_removeText.ApplyTypeface(Font.RobotoBold);
			_chatText.ApplyTypeface(Font.RobotoBold);
		}

		public override void BindControls()
		{
			// The title is copied once from the frame's text, not bound, so later changes to it do
			// not show.
			Title = ViewModel.Title.Text;
			_reservationModeText.BindFrame(ViewModel.ReservationModeText);
			_reservationModeValue.BindFrame(ViewModel.ReservationModeValue);
			_reservedTimeSlotText.BindFrame(ViewModel.ReservedTimeslotText);
			_reservedTimeSlotValue.BindFrame(ViewModel.ReservedTimeslotValue);
			_inServiceSinceText.BindFrame(ViewModel.InServiceSinceText);
			_inServiceSinceValue.BindFrame(ViewModel.InServiceSinceValue);
			_reservedText.BindFrame(ViewModel.ReservedText);
			_reservedPersonsText.BindFrame(ViewModel.ReservedPersonsCount);
			_presentedText.BindFrame(ViewModel.PresentedText);
			_presentedPersonsText.BindFrame(ViewModel.PresentedPersonsCount);
			// Each button layout is bound together with its own loading indicator; the chat button
			// has no indicator.
			this.BindFrameToChildView(Resource.Id.RemovePersonLayout, ViewModel.RemovePersonButton);
			this.BindFrameToChildView(Resource.Id.RemovePersonLoadingIndicator, ViewModel.RemovePersonLoadingIndicator);
			this.BindFrameToChildView(Resource.Id.AddToLineLayout, ViewModel.AddPersonButton);
			this.BindFrameToChildView(Resource.Id.AddToLineLoadingIndicator, ViewModel.AddPersonLoadingIndicator);
			this.BindFrameToChildView(Resource.Id.PostponeLayout, ViewModel.PostponeButton);
			this.BindFrameToChildView(Resource.Id.PostponeLoadingIndicator, ViewModel.PostponeLoadingIndicator);
			this.BindFrameToChildView(Resource.Id.RemoveFromLineLayout, ViewModel.RemoveFromLineButton);
			this.BindFrameToChildView(Resource.Id.RemoveFromLineLoadingIndicator, ViewModel.RemoveFromLineLoadingIndicator);
			this.BindFrameToChildView(Resource.Id.ChatLayout, ViewModel.ChatButton);

			// Button captions are also copied once rather than bound.
			_postponeText.Text = ViewModel.PostponeButton.Text;
			_removeText.Text = ViewModel.RemoveFromLineButton.Text;
			_chatText.Text = ViewModel.ChatButton.Text;
		}

		/// <summary>
		/// Close and ShowChat are the screen's navigation calls: one finishes this activity, and
		/// the other starts the chat activity with the supplied view model.
		/// </summary>
		public void Close()
		{
			Finish();
		}

		public void ShowChat(ChatPageVM viewModel)
		{
			ShowActivity(typeof(Beacons.Droid.Views.ChatPage.ChatActivity), viewModel);
		}
	}
}
