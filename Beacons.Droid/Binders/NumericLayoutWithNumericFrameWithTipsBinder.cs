/*
 * Binds the numeric keypad to a frame that wraps a numeric frame plus a list of suggested codes.
 * The twelve keys and the done image work as in the plain keypad binding. Up to three tip buttons
 * are filled from the first three tip items, and the row is re-filled whenever the tip data source
 * changes.
 */
using Android.Views;
using Android.Widget;
using Beacons.Core.ViewModels.EnterVisitorCodePage;
using EnCore.Presentation;

namespace Beacons.Droid.Binders
{
    public class NumericLayoutWithNumericFrameWithTipsBinder : BindingController<Views._base.NumericLayout, NumericFrameWithTips>
    {
        ImageView _doneImage;
        LinearLayout _tipsLayout;
        Button _firstTip;
        Button _secondTip;
        Button _thirdTip;

        protected override void Bind()
        {     
            View.OneButton.BindFrame(Frame.NumericFrame.OneButton);
            View.TwoButton.BindFrame(Frame.NumericFrame.TwoButton);
            View.ThreeButton.BindFrame(Frame.NumericFrame.ThreeButton);
            View.FourButton.BindFrame(Frame.NumericFrame.FourButton);
            View.FiveButton.BindFrame(Frame.NumericFrame.FiveButton);
            View.SixButton.BindFrame(Frame.NumericFrame.SixButton);
            View.SevenButton.BindFrame(Frame.NumericFrame.SevenButton);
            View.EightButton.BindFrame(Frame.NumericFrame.EightButton);
            View.NineButton.BindFrame(Frame.NumericFrame.NineButton);
            View.ZeroButton.BindFrame(Frame.NumericFrame.ZeroButton);
            View.RemoveButton.BindFrame(Frame.NumericFrame.RemoveButton);
            View.DoneButton.BindFrame(Frame.NumericFrame.DoneButton);


            _doneImage = View.FindViewById<ImageView>(Resource.Id.imgDone);
            // The done image tracks the wrapped numeric frame's done button, not the outer frame.
            SubscribeOnPropertyChanged(Frame.NumericFrame.DoneButton, nameof(Frame.NumericFrame.DoneButton.State), OnDoneButtonStateChanged);
            OnDoneButtonStateChanged();

            _firstTip = View.FindViewById<Button>(Resource.Id.firstTipButton);
            _secondTip = View.FindViewById<Button>(Resource.Id.secondTipButton);
            _thirdTip = View.FindViewById<Button>(Resource.Id.thirdTipButton);
            _tipsLayout = View.FindViewById<LinearLayout>(Resource.Id.tips_layout);
            // Subscribing before the first manual call makes the tips row reflect both the initial
            // data and every later change.
            SubscribeOnDataSourceChanged(Frame.TipsItems, OnTipsDatasourceChanged);
            OnTipsDatasourceChanged();
        }

        void OnDoneButtonStateChanged()
        {
            if (Frame.NumericFrame.DoneButton.State == FrameState.Disabled)
                _doneImage.SetImageResource(Resource.Drawable.imgDone);
            else
                _doneImage.SetImageResource(Resource.Drawable.imgDoneActive);
        }

        /// <summary>
        /// A null or empty source hides the whole row with Gone. Otherwise, each of the first three
        /// items binds its SelectCodeButton to one tip button, and any items beyond the third are
        /// ignored. For example, with two items the first and second buttons are bound and the
        /// third is set to Invisible. Invisible keeps the empty slots' space, so the bound buttons
        /// stay in place.
        /// </summary>
        void OnTipsDatasourceChanged()
        {
            if (Frame.TipsItems.DataSource == null || Frame.TipsItems.DataSource.Count==0)
            {
                _tipsLayout.Visibility = ViewStates.Gone;
            }
            else
            {
                _tipsLayout.Visibility = ViewStates.Visible;
                // Each tip button is unbound before rebinding so it never stays attached to an
                // item from the previous data source.
                _firstTip.UnbindFrame();
                _firstTip.BindFrame(Frame.TipsItems.DataSource[0].SelectCodeButton);

                if (Frame.TipsItems.DataSource.Count > 1)
                {
                    _secondTip.UnbindFrame();
                    _secondTip.BindFrame(Frame.TipsItems.DataSource[1].SelectCodeButton);

                    if (Frame.TipsItems.DataSource.Count > 2)
                    {
                        _thirdTip.UnbindFrame();
                        _thirdTip.BindFrame(Frame.TipsItems.DataSource[2].SelectCodeButton);
                    }
                    else
                    {
                        _thirdTip.Visibility = ViewStates.Invisible;
                    }
                }
                else
                {
                    _secondTip.Visibility = ViewStates.Invisible;
                    _thirdTip.Visibility = ViewStates.Invisible;

                }
            }
        }
    }
}
