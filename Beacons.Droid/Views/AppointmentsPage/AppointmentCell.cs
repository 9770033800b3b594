/*
 * Builds one appointment row for a list. CreateContentView inflates the Appointment layout and
 * stores its child views in fields, and Bind then attaches those views to frames of an
 * AppointmentItemVM and sets their fonts. Bind reads only those fields, so it relies on
 * CreateContentView having run on the same instance first. Most values come in pairs: a caption
 * view bound to a ...Text frame sits beside a value view bound to the value frame. Both comment
 * blocks also bind their outer container to the same frame as their content view.
 */
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Beacons.Core.ViewModels.AppointmentsPage;
using Beacons.Droid.Utils;
using EnCore;
using EnCore.Presentation;

namespace Beacons.Droid.Views.AppointmentsPage
{
    public class AppointmentCell : BindableCell<AppointmentItemVM>
    {
        /// <summary>
        /// Caption and value views for the name. Each pair below follows the same pattern: the
        /// field ending in Text holds the caption and the other holds the value.
        /// </summary>
        private TextView _nameText;
        private TextView _name;
        
        private TextView _phoneText;
        private TextView _phone;
        
        private TextView _emailText;
        private TextView _email;
        
        private TextView _serviceText;
        private TextView _service;
        
        private TextView _timeText;
        private TextView _time;
        
        /// <summary>
        /// Wraps the comments caption and content, and is bound in Bind to the same Comments frame
        /// as _comments.
        /// </summary>
        private RelativeLayout _commentsContainer;
        private TextView _commentsText;
        private TextView _comments;
        
        private RelativeLayout _internalCommentsContainer;
        private TextView _internalCommentsText;
        private TextView _internalComments;
        
        /// <summary>
        /// Tappable layouts for the edit and remove actions are bound to the button frames. The two
        /// TextViews after them only carry the captions.
        /// </summary>
        private LinearLayout _editLayout;
        private LinearLayout _removeLayout;
        private TextView _editText;
        private TextView _removeText;

        /// <summary>
        /// Only passes the context on; no child views exist until CreateContentView fills the
        /// fields.
        /// </summary>
        public AppointmentCell(Context context) : base(context)
        {
        }

        public override void Bind(AppointmentItemVM viewModel, ItemPositionEnum itemPosition)
        {
            _name.BindFrame(viewModel.Name);
            _nameText.BindFrame(viewModel.NameText);

            _phoneText.BindFrame(viewModel.PhoneText);
            _phone.BindFrame(viewModel.Phone);
            
            _emailText.BindFrame(viewModel.EmailText);
            _email.BindFrame(viewModel.Email);
            
            _serviceText.BindFrame(viewModel.ServiceText);
            _service.BindFrame(viewModel.Service);
            
            _timeText.BindFrame(viewModel.TimeRangeText);
            _time.BindFrame(viewModel.TimeRange);
            
            _commentsText.BindFrame(viewModel.CommentsText);
            _comments.BindFrame(viewModel.Comments);
            // The container takes the content's frame, not a frame of its own.
            _commentsContainer.BindFrame(viewModel.Comments);
            
            _internalCommentsText.BindFrame(viewModel.InternalCommentsText);
            _internalComments.BindFrame(viewModel.InternalComments);
            _internalCommentsContainer.BindFrame(viewModel.InternalComments);

            _editLayout.BindFrame(viewModel.EditButton);
            _removeLayout.BindFrame(viewModel.RemoveButton);
            
            // The button captions are copied as plain strings from the frames' Text on each Bind,
            // unlike the other views, which go through BindFrame.
            _editText.Text = viewModel.EditButton.Text;
            _removeText.Text = viewModel.RemoveButton.Text;

            // Fonts are set again on every Bind, after all frames are attached.
            SetupTypefaces();
        }

        /// <summary>
        /// Every caption and value gets regular weight; only the two action captions get bold.
        /// </summary>
        private void SetupTypefaces()
        {
            _name.ApplyTypeface(Font.RobotoRegular);
            _nameText.ApplyTypeface(Font.RobotoRegular);

            _phoneText.ApplyTypeface(Font.RobotoRegular);
            _phone.ApplyTypeface(Font.RobotoRegular);
            
            _emailText.ApplyTypeface(Font.RobotoRegular);
            _email.ApplyTypeface(Font.RobotoRegular);
            
            _serviceText.ApplyTypeface(Font.RobotoRegular);
            _service.ApplyTypeface(Font.RobotoRegular);
            
            _timeText.ApplyTypeface(Font.RobotoRegular);
            _time.ApplyTypeface(Font.RobotoRegular);
            
            _commentsText.ApplyTypeface(Font.RobotoRegular);
            _comments.ApplyTypeface(Font.RobotoRegular);
            
            _internalCommentsText.ApplyTypeface(Font.RobotoRegular);
            _internalComments.ApplyTypeface(Font.RobotoRegular);

            _editText.ApplyTypeface(Font.RobotoBold);
            _removeText.ApplyTypeface(Font.RobotoBold);
        }

        public override View CreateContentView()
        {
            // Inflates with a null root, so the returned view is not attached to any parent.
            var view = Inflate(base.Context, Resource.Layout.Appointment, null);
            _name = view.FindViewById<TextView>(Resource.Id.name);
            _nameText = view.FindViewById<TextView>(Resource.Id.nameText);

            _emailText = view.FindViewById<TextView>(Resource.Id.emailText);
            _email = view.FindViewById<TextView>(Resource.Id.email);
            
            _phoneText = view.FindViewById<TextView>(Resource.Id.phoneText);
            _phone = view.FindViewById<TextView>(Resource.Id.phone);

            _serviceText = view.FindViewById<TextView>(Resource.Id.serviceText);
            _service = view.FindViewById<TextView>(Resource.Id.service);
            
            _timeText = view.FindViewById<TextView>(Resource.Id.timeText);
            _time = view.FindViewById<TextView>(Resource.Id.time);
            
            _commentsText = view.FindViewById<TextView>(Resource.Id.commentsText);
            // The content views use ids that differ from their field names: commentsContent here
            // and internalCommentsContainerContent below. Each id must exist in the Appointment
            // layout, or FindViewById returns null and Bind fails on that field.
            _comments = view.FindViewById<TextView>(Resource.Id.commentsContent);
            _commentsContainer = view.FindViewById<RelativeLayout>(Resource.Id.commentsContainer);
            
            _internalCommentsText = view.FindViewById<TextView>(Resource.Id.internalCommentsText);
            _internalComments = view.FindViewById<TextView>(Resource.Id.internalCommentsContainerContent);
            _internalCommentsContainer = view.FindViewById<RelativeLayout>(Resource.Id.internalCommentsContainer);
            
            _editText = view.FindViewById<TextView>(Resource.Id.editText);
            _removeText = view.FindViewById<TextView>(Resource.Id.removeText);
            _editLayout = view.FindViewById<LinearLayout>(Resource.Id.edit);
            _removeLayout = view.FindViewById<LinearLayout>(Resource.Id.remove);
            
            return view;
        }
    }
}
