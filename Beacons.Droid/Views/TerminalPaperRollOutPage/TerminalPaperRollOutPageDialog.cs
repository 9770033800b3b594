/*
 * Shows a dialog with a title, a message, and yes and later buttons bound to
 * TerminalPaperRollOutPageVM, and dismisses itself when the view model calls Close.
 */
using Beacons.Core.ViewModels.TerminalPaperRollOutPage;
using EnCore.Locator;
using EnCore.Presentation;
using Android.Content;
using Android.Widget;
using Android.Graphics;
using Beacons.Droid.Views.SimpleMultiVisitorsCheckpointPage;

namespace Beacons.Droid.Views.TerminalPaperRollOutPage
{
    public class TerminalPaperRollOutPageDialog : BindableDialog<TerminalPaperRollOutPageVM>, ITerminalPaperRollOutPageView
    {
        public override int LayoutResource => Resource.Layout.terminal_paper_roll_out_page_dialog;

        public TerminalPaperRollOutPageDialog(BaseActivity activity, TerminalPaperRollOutPageVM viewModel) : base(activity, viewModel)
        {
        }

        /// <summary>
        /// Forwards to the same base constructor as the BaseActivity overload, but takes a
        /// SimpleMultiVisitorsCheckpointActivity directly.
        /// </summary>
        public TerminalPaperRollOutPageDialog(SimpleMultiVisitorsCheckpointActivity activity, TerminalPaperRollOutPageVM viewModel) : base(activity, viewModel)
        {
        }

        public override void BindControls()
        {
            View.BindFrameToChildView(Resource.Id.title_text, ViewModel.Title);
            View.BindFrameToChildView(Resource.Id.message_text, ViewModel.Message);
            View.BindFrameToChildView(Resource.Id.yes_button, ViewModel.YesButton);
            View.BindFrameToChildView(Resource.Id.later_button, ViewModel.LaterButton);
            SetupTypefaces();
        }

        void SetupTypefaces()
        {
            // Title and message fonts are applied by id through the owning activity, while the
            // buttons are found inside the dialog's own view.
            Activity.ApplyTypeface(Resource.Id.title_text, Font.RobotoMedium);
            Activity.ApplyTypeface(Resource.Id.message_text, Font.RobotoRegular);
            View.FindViewById<Button>(Resource.Id.yes_button).ApplyTypeface(Font.RobotoMedium);
            View.FindViewById<Button>(Resource.Id.later_button).ApplyTypeface(Font.RobotoMedium);
        }

        #region ITerminalPaperRollOutPageView implementation

        public void Close()
        {
            Dismiss();
        }

        #endregion
    }
}
