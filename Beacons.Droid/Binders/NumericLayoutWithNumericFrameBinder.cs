/*
 * Wires a numeric keypad view to a numeric frame by binding each of the twelve keys (ten digits,
 * remove and done) to its matching button frame. It also swaps the done-key image whenever the
 * done button's state changes. The tips row is always hidden because this frame carries no tips.
 */
using Android.Views;
using Android.Widget;
using EnCore.Presentation;

namespace Beacons.Droid.Binders
{
    public class NumericLayoutWithNumericFrameBinder : BindingController<Views._base.NumericLayout, Core.ViewModels._common.NumericFrame>
    {
        ImageView _doneImage;
        LinearLayout _tipsLayout;

        protected override void Bind()
        {         
            View.OneButton.BindFrame(Frame.OneButton);
            View.TwoButton.BindFrame(Frame.TwoButton);
            View.ThreeButton.BindFrame(Frame.ThreeButton);
            View.FourButton.BindFrame(Frame.FourButton);
            View.FiveButton.BindFrame(Frame.FiveButton);
            View.SixButton.BindFrame(Frame.SixButton);
            View.SevenButton.BindFrame(Frame.SevenButton);
            View.EightButton.BindFrame(Frame.EightButton);
            View.NineButton.BindFrame(Frame.NineButton);
            View.ZeroButton.BindFrame(Frame.ZeroButton);
            View.RemoveButton.BindFrame(Frame.RemoveButton);
            View.DoneButton.BindFrame(Frame.DoneButton);

            _doneImage = View.FindViewById<ImageView>(Resource.Id.imgDone);
            // Subscribing before the first manual call keeps the image correct from the start and
            // after every later State change.
            SubscribeOnPropertyChanged(Frame.DoneButton, nameof(Frame.DoneButton.State), OnDoneButtonStateChanged);
            OnDoneButtonStateChanged();

            _tipsLayout = View.FindViewById<LinearLayout>(Resource.Id.tips_layout);
            // The keypad layout contains a tips row, but this binding has no tip data to fill it,
            // so it is removed from the layout entirely.
            _tipsLayout.Visibility = ViewStates.Gone;
        }

        /// <summary>
        /// Only Disabled shows the inactive image, and every other state shows the active one.
        /// </summary>
        void OnDoneButtonStateChanged()
        {
            if (Frame.DoneButton.State == FrameState.Disabled)
                _doneImage.SetImageResource(Resource.Drawable.imgDone);
            else
                _doneImage.SetImageResource(Resource.Drawable.imgDoneActive);
        }
    }
}
