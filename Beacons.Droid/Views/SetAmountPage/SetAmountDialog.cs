/*
 * Presents a dialog with three choices: full, empty or a value. Each choice is a clickable layout
 * bound to a SetAmountPageVM button frame and has its own progress bar. Button captions are copied
 * from the frames once, at bind time. Close and the back button both dismiss the dialog.
 * ShowChangeAmountPage starts ChangeAmountPageActivity, hands over a view model through
 * ViewModelTransactionManager and then dismisses the dialog.
 */
using System;

using Android.App;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using Beacons.Core.Data;
using Beacons.Core.ViewModels.ChangeAmountPage;
using Beacons.Core.ViewModels.SetAmountPage;
using Beacons.Droid.Views.ChangeAmountPage;

namespace Beacons.Droid.Views.SetAmountPage
{
    public class SetAmountDialog : BindableDialog<SetAmountPageVM>, ISetAmountPageView
    {
        TextView _fullText;
        TextView _emptyText;
        TextView _valueText;

        public override int LayoutResource => Resource.Layout.setAmountPage;


        public SetAmountDialog(BaseActivity activity, int themeResId, SetAmountPageVM viewModel)
            : base(activity, themeResId, viewModel)
        {

        }


        public override void BindControls()
        {
            _fullText = View.FindViewById<TextView>(Resource.Id.setAmountFullText_TextView);
            View.FindViewById<RelativeLayout>(Resource.Id.setAmountFull_RelativeLayout).BindFrame(ViewModel.SetFullButton);
            // The caption is copied once rather than bound, so it shows the frame's text as it was
            // when this call ran.
            _fullText.Text = ViewModel.SetFullButton.Text;

            _emptyText = View.FindViewById<TextView>(Resource.Id.setAmountEmptyText_TextView);
            View.FindViewById<RelativeLayout>(Resource.Id.setAmountEmpty_RelativeLayout).BindFrame(ViewModel.SetEmptyButton);
            _emptyText.Text = ViewModel.SetEmptyButton.Text;

            _valueText = View.FindViewById<TextView>(Resource.Id.setAmountValueText_TextView);
            View.FindViewById<RelativeLayout>(Resource.Id.setAmountValue_RelativeLayout).BindFrame(ViewModel.SetValueButton);
            _valueText.Text = ViewModel.SetValueButton.Text;

            // Each option has its own loading indicator frame, so the three progress bars can be
            // shown independently.
            View.BindFrameToChildView(Resource.Id.setAmountFullLoading_ProgressBar, ViewModel.FullLoading);
            View.BindFrameToChildView(Resource.Id.setAmountEmptyLoading_ProgressBar, ViewModel.EmptyLoading);
            View.BindFrameToChildView(Resource.Id.setAmountValueLoading_ProgressBar, ViewModel.ValueLoading);
            SetupTypefaces();
        }

        private void SetupTypefaces()
        {
            _valueText.ApplyTypeface(Font.RobotoRegular);
            _emptyText.ApplyTypeface(Font.RobotoRegular);
            _fullText.ApplyTypeface(Font.RobotoRegular);
        }

        public void Close()
        {
            Dismiss();
        }

        /// <summary>
        /// Overridden so that back closes the dialog through Dismiss, the same path as Close.
        /// </summary>
        public override void OnBackPressed()
        {
            Dismiss();
        }

        public void ShowChangeAmountPage(ChangeAmountPageVM viewModel)
        {
            var activityType = typeof(ChangeAmountPageActivity);
            var intent = new Android.Content.Intent(Activity, activityType);

            // With a null view model the activity is started with no transitionId extra and
            // nothing is registered. Otherwise a fresh GUID is put in the intent as a string and
            // is also used as the registration key, together with the activity type. That ties
            // this launch to this view model.
            if (viewModel != null)
            {
                var transitionId = Guid.NewGuid();
                intent.PutExtra("transitionId", transitionId.ToString());

                ViewModelTransactionManager.Add(transitionId, activityType, viewModel);
            }

            StartActivity(intent);
            // The dialog is dismissed only after the activity has been asked to start.
            Dismiss();
        }
    }
}
