/*
 * Screen that collects a new visitor's first name and surname, either typed or dictated through
 * the system speech recognizer, and leaves the choice of the next step to its view model.
 * InitializeControls looks up the two text fields and their hints, and BindControls then attaches
 * view-model frames to the fields, the voice buttons, the language, group and number choices and
 * the create button. The voice buttons lead to StartVoiceRecognition, which launches a recognizer
 * activity with a separate request code for each field, and OnActivityResult appends the first
 * match to that field. The Open… methods push the next activity for a given view model, and Close
 * unwinds the shared activity stack back to a monitoring screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Speech;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Beacons.Core.ViewModels.CreateNewVisitor;
using Beacons.Core.ViewModels.EnterPhoneNumber;
using Beacons.Droid.Presenters.CreateNewVisitor;
using Beacons.Droid.Views._base;
using EnCore.Presentation;
using EnCore.Presentation.SlideMenu;
using AndroidX.AppCompat.Widget;
using Beacons.Core.Extentions;
using Java.Util;
using ISerializable = Java.IO.ISerializable;

namespace Beacons.Droid.Views.CreateNewVisitor
{
    /// <summary>
    /// Portrait only. Orientation and screen-size changes do not recreate the activity, and the
    /// soft keyboard is requested as visible on entry.
    /// </summary>
    [Activity(ScreenOrientation = ScreenOrientation.Portrait, Theme = "@style/Theme.BeaconMonitor.Main", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize, WindowSoftInputMode = SoftInput.StateVisible)]
    public class CreateNewVisitorActivity : BindableActivity<CreateNewVisitorPageVM>, ICreateNewVisitorPageView
    {
        public override int LayoutResource => Resource.Layout.CreateNewVisitorLayout;
        public override ConnectionLostNotificationView ConnectionLostNotification => FindViewById<ConnectionLostNotificationView>(Resource.Id.ConnectionLostNotificationView);
        public AppCompatEditText NameTextField { get; private set; }
        public TextView NameTextFieldHint { get; private set; }
        public AppCompatEditText SurNameTextField { get; private set; }
        public TextView SurNameTextFieldHint { get; private set; }

        /// <summary>
        /// Request codes passed to StartActivityForResult. OnActivityResult compares against them
        /// to tell whether a recognition result belongs to the name field or the surname field, so
        /// the two must differ.
        /// </summary>
        private readonly int VOICE_FOR_NAME = 44556;
        private readonly int VOICE_FOR_SURNAME = 44557;

        /// <summary>
        /// Non-cancelable progress dialog created by ShowInProgressMessage and dismissed by
        /// HideInProgressMessage. It is null until the first show.
        /// </summary>
        AlertDialog _joinInProgressDialog;

        #region Lifetime
        // ##############################
        // Lifetime
        // ##############################

        public override void InitializeControls()
        {
            // Base lookups run first. The fields assigned below must be set before BindControls
            // uses them.
            base.InitializeControls();

            NameTextField = FindViewById<AppCompatEditText>(Resource.Id.NameTextField);
            NameTextFieldHint = FindViewById<TextView>(Resource.Id.NameTextFieldHint);

            SurNameTextField = FindViewById<AppCompatEditText>(Resource.Id.SurNameTextField);
            SurNameTextFieldHint = FindViewById<TextView>(Resource.Id.SurNameTextFieldHint);

            

        }
        #endregion

        #region Binding
        // ##############################
        // Binding
        // ##############################

        public override void BindControls()
        {
            // Relies on InitializeControls having already assigned NameTextField and
            // SurNameTextField. Each bind call ties a view to the matching view-model frame.
            Title = ViewModel.Title.Text;
            NameTextField.BindFrame(ViewModel.Name);

            this.BindFrameToChildView(Resource.Id.StartVoiceRecognitionOfNameButtonFrame, ViewModel.StartVoiceRecognitionOfName);

            SurNameTextField.BindFrame(ViewModel.SurName);

            this.BindFrameToChildView(Resource.Id.StartVoiceRecognitionOfSurnameButtonFrame, ViewModel.StartVoiceRecognitionOfSurname);


            this.BindFrameToChildView(Resource.Id.LanguagesChoiceFrame, ViewModel.Languages);

            this.BindFrameToChildView(Resource.Id.ft_CompanyChoiceView, ViewModel.Group);

            this.BindFrameToChildView(Resource.Id.NumberTextField, ViewModel.Numbers);


            this.BindFrameToChildView(Resource.Id.CreateNewVisitorButtonFrame, ViewModel.CreateNewVisitorButton);
            SetupTypefaces();

            // Focus goes to the name field on bind. Both fields share one editor-action handler,
            // so the keyboard's Next and Done keys behave the same from either field.
            this.NameTextField.RequestFocus();
            this.NameTextField.EditorAction += NameTextField_EditorAction;
            this.SurNameTextField.EditorAction += NameTextField_EditorAction;
        }
        void SetupTypefaces()
        {
            this.ApplyTypeface(Resource.Id.NameTextField, Font.RobotoRegular, TypefaceStyle.Normal);
            this.ApplyTypeface(Resource.Id.SurNameTextField, Font.RobotoRegular, TypefaceStyle.Normal);
        }

        public void OpenEnterPhoneNumberPage(EnterPhoneNumberPageVM viewModel)
        {
            ShowActivity(typeof(Views.EnterPhoneNumber.EnterPhoneNumberActivity), viewModel);
        }
        /// <summary>
        /// Checks for a microphone first, then asks an installed speech recognizer for a single
        /// free-form result in the device's default locale. The request code tells OnActivityResult
        /// which field to fill.
        /// </summary>
        private void StartVoiceRecognition(bool isNameRecognition)
        {
            PackageManager pm = PackageManager;
            if (pm.HasSystemFeature(PackageManager.FeatureMicrophone))
            {
                try
                {
                    Intent voiceIntent = new Intent(RecognizerIntent.ActionRecognizeSpeech);
                    voiceIntent.PutExtra(RecognizerIntent.ExtraLanguageModel, RecognizerIntent.LanguageModelFreeForm);
                    // Both silence thresholds are 1500 ms and the minimum input length is 15000
                    // ms. All of these are passed as millisecond extras on the intent.
                    voiceIntent.PutExtra(RecognizerIntent.ExtraSpeechInputCompleteSilenceLengthMillis, 1500);
                    voiceIntent.PutExtra(RecognizerIntent.ExtraSpeechInputPossiblyCompleteSilenceLengthMillis, 1500);
                    voiceIntent.PutExtra(RecognizerIntent.ExtraSpeechInputMinimumLengthMillis, 15000);
                    // Only one candidate is requested, so OnActivityResult reads matches[0].
                    voiceIntent.PutExtra(RecognizerIntent.ExtraMaxResults, 1);
                    voiceIntent.PutExtra(RecognizerIntent.ExtraLanguage, Locale.Default);
                    
                    StartActivityForResult(voiceIntent, isNameRecognition ? VOICE_FOR_NAME : VOICE_FOR_SURNAME);
                }
                catch (Android.Content.ActivityNotFoundException)
                {
                    ShowAlert("You don't seem to have voice search app from google play");
                }
            }
            else
            {
                ShowAlert("You don't seem to have a microphone to record with");
            }
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            // Only the two voice request codes are handled here. A result with any other code
            // passes through without action.
            if (requestCode == VOICE_FOR_NAME || requestCode == VOICE_FOR_SURNAME)
            {
                if (resultCode == Result.Ok)
                {
                    IList<string> matches = data.GetStringArrayListExtra(RecognizerIntent.ExtraResults);
                    if (matches.Count != 0)
                    {
                        if(requestCode == VOICE_FOR_NAME)
                        {
                            // Recognized text is appended to what is already in the field with no
                            // separator. For example, existing "Ann" plus the match "a" gives
                            // "Anna", which then goes through CapitalizeFirstLetter. The length
                            // check skips that call when the combined text is empty.
                            var tx = NameTextField.Text;

                            tx += matches[0];
                            if (tx.Length > 0)
                            {
                                tx = tx.CapitalizeFirstLetter();
                            }
                            NameTextField.Text = tx;
                        }
                        else if (requestCode == VOICE_FOR_SURNAME)
                        {
                            // Same append-and-capitalize step as for the name, applied to the
                            // surname field.
                            var tx = SurNameTextField.Text;

                            tx += matches[0];
                            if (tx.Length > 0)
                            {
                                tx = tx.CapitalizeFirstLetter();
                            }
                            SurNameTextField.Text = tx;
                        }
                    }
                }
                base.OnActivityResult(requestCode, resultCode, data);
            }
        }
        /// <summary>
        /// Focuses the name field and asks the input method manager to show the soft keyboard for
        /// it, using the implicit flag.
        /// </summary>
        public void RequestFocusForName()
        {
            NameTextField.RequestFocus();
            InputMethodManager inputMethodManager = (InputMethodManager)GetSystemService(Context.InputMethodService);
            inputMethodManager.ShowSoftInput(NameTextField, ShowFlags.Implicit);
        }

        /// <summary>
        /// Shared by both text fields. Next always moves focus to the surname field, and Done calls
        /// the view model's ShowEnterPhoneNumberPageIfNeeded action when it is set. Other action
        /// ids are ignored.
        /// </summary>
        void NameTextField_EditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            if (e.ActionId == Android.Views.InputMethods.ImeAction.Next)
            {
                SurNameTextField.RequestFocus();
            }
            else if (e.ActionId == Android.Views.InputMethods.ImeAction.Done)
            {
                // отработать жест Done
                ViewModel.ShowEnterPhoneNumberPageIfNeeded?.Invoke();
            }
        }
        public void OpenServicesChoicePage(Beacons.Core.ViewModels.ServicesChoice.ServicesChoicePageVM viewModel)
        {
            ShowActivity(typeof(Views.ServicesChoice.ServicesChoiceActivity), viewModel);
        }
        /// <summary>
        /// Alert whose only button just closes it. The message is shown as the dialog title.
        /// </summary>
        private void ShowAlert(string text)
        {
            var alert = new AlertDialog.Builder(this);
            alert.SetTitle(text);
            alert.SetPositiveButton("OK", (sender, e) =>
            {
                return;
            });
            alert.Show();
        }
        public void OpenJoinModeChoicePage(Beacons.Core.ViewModels.JoinModeChoice.JoinModeChoicePageVM viewModel)
        {
            ShowActivity(typeof(Views.JoinModeChoice.JoinModeChoiceActivity), viewModel);
        }

        public void OpenCommentsPage(Beacons.Core.ViewModels.Comments.CommentsPageVM viewModel)
        {
            ShowActivity(typeof(Views.Comments.CommentsActivity), viewModel);
        }
        #endregion

        #region Closing
        // ##############################
        // Closing
        // ##############################

        public void Close()
        {
            // Walks the application's activity stack from the top down, finishing each activity
            // until it meets one of the five checkpoint or monitoring activity types, which is
            // left open. For a stack of CheckpointMonitoring, CreateNewVisitor and
            // EnterPhoneNumber, indices 2 and 1 are finished and the loop stops at 0. If none of
            // those types is present, every activity on the stack is finished.
            for (int i = BeaconMonitoringApplication.ActivityStack.Count - 1; i >= 0; i--)
            {
                if (BeaconMonitoringApplication.ActivityStack[i] is Beacons.Droid.Views.NightClubCheckpoint.NightClubCheckpointActivity
                    || BeaconMonitoringApplication.ActivityStack[i] is Beacons.Droid.Views.CheckpointMonitoringPage.CheckpointMonitoringActivity
                    || BeaconMonitoringApplication.ActivityStack[i] is Beacons.Droid.Views.SimpleMultiVisitorsCheckpointPage.SimpleMultiVisitorsCheckpointActivity
                    || BeaconMonitoringApplication.ActivityStack[i] is Beacons.Droid.Views.MultiVisitorsCheckpointPage.MiltiVIsitorsCheckpointActivity
                    || BeaconMonitoringApplication.ActivityStack[i] is Beacons.Droid.Views.LineMonitoringPage.LineMonitoringPageActivity)
                {
                    break;
                }
                BeaconMonitoringApplication.ActivityStack[i].Finish();
            }
        }
        #endregion

        #region Progress message
        // ##############################
        // Progress message
        // ##############################

        public void ShowInProgressMessage(string message)
        {
            var builder = new AlertDialog.Builder(this);
            builder.SetMessage(message);
            // Not cancelable, so the back key and taps outside do not dismiss it.
            // HideInProgressMessage must be called to close it.
            builder.SetCancelable(false);
            _joinInProgressDialog = builder.Show();
        }

        public void HideInProgressMessage()
        {
            // Dismisses only a dialog that exists and is still showing. Any failure is reported
            // through ReportIfNeededAndContinue and not rethrown to the caller.
            try
            {
                if (_joinInProgressDialog != null && _joinInProgressDialog.IsShowing)
                {
                    _joinInProgressDialog.Dismiss();
                }
            }
            catch (Exception exc)
            {
                exc.ReportIfNeededAndContinue();
            }
        }
        #endregion


        public void OpenEnterEmailPage(Beacons.Core.ViewModels.EnterEmailPage.EnterEmailPageVM viewModel)
        {
            ShowActivity(typeof(Views.EnterEmail.EnterEmailActivity), viewModel);
        }

        /// <summary>
        /// True selects the name request code, so the result lands in NameTextField.
        /// </summary>
        public void StartVoiceRecognitionOfName()
        {
            StartVoiceRecognition(true);
        }

        public void StartVoiceRecognitionOfSurname()
        {
            StartVoiceRecognition(false);
        }

        /// <summary>
        /// Detaches the shared editor-action handler from both fields after the base dispose has
        /// run.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            NameTextField.EditorAction -= NameTextField_EditorAction;
            SurNameTextField.EditorAction -= NameTextField_EditorAction;
        }

        public void OpenCheckoutTimePage(Beacons.Core.ViewModels.CheckoutTime.CheckpoutTimePageVM viewModel)
        {
            ShowActivity(typeof(Views.CheckoutTime.CheckoutTimeActivity), viewModel);
        }

        public void OpenAvailableTimePage(Beacons.Core.ViewModels.AvailableTime.AvailableTimePageVM viewModel)
        {
            ShowActivity(typeof(Views.AvailableTime.AvailableTimeActivity), viewModel);
        }
    }
}
