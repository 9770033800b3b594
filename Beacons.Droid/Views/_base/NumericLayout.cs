/*
 * Exposes the keypad's ten digit buttons and its remove and done buttons from this layout's
 * inflated children, so callers can wire clicks without knowing the resource ids. Each property
 * runs FindViewById over this view's subtree on every access. Nothing is cached, and a property
 * gives null until a child with that id is present.
 */
using Android.Content;
using Android.Util;
using Android.Widget;

namespace Beacons.Droid.Views._base
{
    /// <summary>
    /// The numeric keypad; its layout holds the digit, remove and done buttons
    /// </summary>
    public class NumericLayout : LinearLayout
    {
        public NumericLayout(Context context) : base(context)
        {
        }

        /// <summary>
        /// The constructor that takes attributes is the one the layout inflater calls when this
        /// class is used as a tag in XML.
        /// </summary>
        public NumericLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public Button ZeroButton => FindViewById<Button>(Resource.Id.zeroButton);
        public Button OneButton => FindViewById<Button>(Resource.Id.oneButton);
        public Button TwoButton => FindViewById<Button>(Resource.Id.twoButton);
        public Button ThreeButton => FindViewById<Button>(Resource.Id.threeButton);
        public Button FourButton => FindViewById<Button>(Resource.Id.fourButton);
        public Button FiveButton => FindViewById<Button>(Resource.Id.fiveButton);
        public Button SixButton => FindViewById<Button>(Resource.Id.sixButton);
        public Button SevenButton => FindViewById<Button>(Resource.Id.sevenButton);
        public Button EightButton => FindViewById<Button>(Resource.Id.eightButton);
        public Button NineButton => FindViewById<Button>(Resource.Id.nineButton);
        public Button RemoveButton => FindViewById<Button>(Resource.Id.removeButton);
        public Button DoneButton => FindViewById<Button>(Resource.Id.doneButton);
    }
}
