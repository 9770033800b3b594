/*
 * Binds each text and button part of a VisitorLayout to the matching sub-frame of a
 * VisitorPanelFrame, so the visitor's time, head count, time slot, code, extra info and comments
 * show in the layout. The accept, decline and chat buttons get their frames too, and their
 * separate label views get the button text.
 */
using Beacons.Core.ViewModels.SimpleMultiVisitorsCheckpointPage;
using Beacons.Droid.Views._base;
using EnCore.Presentation;

namespace Beacons.Droid.Binders
{
    public class VisitorLayoutWithVisitorPanelFrameBinder : BindingController<VisitorLayout, VisitorPanelFrame>
    {
        protected override void Bind()
        {
            View.TimeText.BindFrame(Frame.TimeMessage);
            View.PersonsCount.BindFrame(Frame.PersonsCount);
            View.ReservedTimeSlot.BindFrame(Frame.ReservedTimeSlot);
            View.Code.BindFrame(Frame.Code);
            View.AddionalInfoName.BindFrame(Frame.AdditionalInfoName);
            View.AdditionalInfoValue.BindFrame(Frame.AdditionalInfoValue);
            View.StaffCommentText.BindFrame(Frame.StaffCommentText);
            View.StaffComment.BindFrame(Frame.StaffComment);
            View.CommentText.BindFrame(Frame.CommentText);
            View.Comment.BindFrame(Frame.Comment);

            View.Accept.BindFrame(Frame.AcceptButton);
            View.Decline.BindFrame(Frame.DeclineButton);
            View.Chat.BindFrame(Frame.ChatButton);

            // The label texts are copied once here rather than bound, so they hold whatever text
            // the button frames have at bind time.
            View.AcceptText.Text = Frame.AcceptButton.Text;
            View.DeclineText.Text = Frame.DeclineButton.Text;
            View.ChatText.Text = Frame.ChatButton.Text;
        }
    }
}
