/*
 * Exposes the two buttons and the value text inside this layout's inflated children. Each property
 * looks its view up by id on every access, caches nothing, and gives null where no child has that
 * id.
 */
using Android.Content;
using Android.Util;
using Android.Widget;

namespace Beacons.Droid.Views._base.Stepper
{
    /// <summary>
    /// A value with the decrease (left) and increase (right) buttons
    /// </summary>
    public class Stepper : LinearLayout
    {
        public Stepper(Context context) : base(context)
        {
        }

        public Stepper(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public Button LeftButton => FindViewById<Button>(Resource.Id.stepperLeftButton);

        public TextView Value => FindViewById<TextView>(Resource.Id.stepperValue);

        public Button RightButton => FindViewById<Button>(Resource.Id.stepperRightButton);
    }
}
