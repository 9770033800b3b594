/*
 * Gives typed access to the views of the visitor panel inside this layout, so a binder can fill
 * its text fields and hook its action areas. Every property runs FindViewById over this view's
 * subtree on each access. It therefore reflects the current children and gives null for an id that
 * is not there.
 */
using Android.Content;
using Android.Util;
using Android.Widget;

namespace Beacons.Droid.Views._base
{
    /// <summary>
    /// The panel of an arrived visitor: times, code, comments and the accept, decline and chat buttons
    /// </summary>
    public class VisitorLayout : LinearLayout
    {
        public VisitorLayout(Context context) : base(context)
        {
        }

        public VisitorLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public TextView TimeText => FindViewById<TextView>(Resource.Id.visitor_time);
        public TextView PersonsCount => FindViewById<TextView>(Resource.Id.persons_count);
        public TextView ReservedTimeSlot => FindViewById<TextView>(Resource.Id.reserved_time_slot);
        public TextView Code => FindViewById<TextView>(Resource.Id.value_text);
        public TextView AddionalInfoName => FindViewById<TextView>(Resource.Id.additional_info_name);
        public TextView AdditionalInfoValue => FindViewById<TextView>(Resource.Id.additional_info_value);
        public TextView StaffCommentText => FindViewById<TextView>(Resource.Id.staff_comment_text);
        public TextView StaffComment => FindViewById<TextView>(Resource.Id.staff_comment);
        public TextView CommentText => FindViewById<TextView>(Resource.Id.comment_text);
        public TextView Comment => FindViewById<TextView>(Resource.Id.comment);

        /// <summary>
        /// Accept, Decline and Chat are LinearLayouts, not Buttons: the tappable area is the
        /// layout, and its label is the separate TextView whose name ends in Text.
        /// </summary>
        public LinearLayout Accept => FindViewById<LinearLayout>(Resource.Id.accept_button);
        public TextView AcceptText => FindViewById<TextView>(Resource.Id.accept_text);
        public LinearLayout Decline => FindViewById<LinearLayout>(Resource.Id.decline_button);
        public TextView DeclineText => FindViewById<TextView>(Resource.Id.decline_text);
        public LinearLayout Chat => FindViewById<LinearLayout>(Resource.Id.chat_button);
        public TextView ChatText => FindViewById<TextView>(Resource.Id.chat_text);
    }
}
