/*
 * Base for dialogs bound to a page view model. On creation it inflates the subclass's layout at
 * full width, binds the view model through FrameBinder once and calls BindControls; Dismiss
 * unbinds it. It passes activity starts on to the owning activity, and hands a view model to the
 * next activity through ViewModelTransactionManager under a new transition id.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using EnCore.Presentation;

namespace Beacons.Droid.Views
{
    public abstract class BindableDialog<MODEL> : Dialog where MODEL : IPageVM
    {
        private MODEL _viewModel;
        public abstract int LayoutResource { get; }
        public abstract void BindControls();

        protected BindableDialog<MODEL> Dialog { get; private set; }
        protected View View { get; private set; }
        public Activity Activity { get; private set; }

        public virtual MODEL ViewModel
        {
            get
            {
                return _viewModel;
            }
        }

        /// <summary>
        /// Without a theme id, the AppDialogTheme style is used.
        /// </summary>
        public BindableDialog(Activity activity) : base(activity, Resource.Style.AppDialogTheme)
        {
            Dialog = this;
            Activity = activity;
        }

        public BindableDialog(Activity activity, int themeResId) : base(activity, themeResId)
        {
            Dialog = this;
            Activity = activity;
        }

        /// <summary>
        /// The view-model constructors chain to the theme constructors; only they set the view
        /// model, so a dialog built without one is never bound.
        /// </summary>
        public BindableDialog(Activity activity, MODEL viewModel) : this(activity)
        {
            Dialog = this;
            Activity = activity;

            _viewModel = viewModel;
        }

        public BindableDialog(Activity activity, int themeResId, MODEL viewModel) : this(activity, themeResId)
        {
            Dialog = this;
            Activity = activity;

            _viewModel = viewModel;
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // The dialog cannot be cancelled, so back presses and outside taps do not close it by
            // default; subclasses must close it themselves.
            SetCancelable(false);

            var view = View.Inflate(Context, LayoutResource, null);
            SetContentView(view);
            // View is set before binding so BindControls can look up child views through it.
            View = view;

            Dialog.Window.SetLayout(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);

            // Binding is skipped if this dialog is already bound or has no view model, and in
            // either case BindControls is not called.
            if (!FrameBinder.IsViewBinded(this) && ViewModel != null)
            {
                FrameBinder.Bind(this, ViewModel);
                BindControls();
            }
        }

        public override void Dismiss()
        {
            base.Dismiss();
            // Unbinding happens after the window is dismissed, so a later OnCreate can bind again.
            FrameBinder.Unbind(this);
        }

        public void ShowDialog(Dialog dialog)
        {
            if (dialog == null)
            {
                return;
            }

            dialog.Show();
        }

        public void StartActivity(Intent intent)
        {
            Activity.StartActivity(intent);
        }

        public void ShowActivity(System.Type activityType, IPageVM viewModel)
        {
            Intent intent = new Intent(Activity, activityType);

            if (viewModel != null)
            {
                // The intent carries only the id string; the view model itself stays in
                // ViewModelTransactionManager under that id until something removes it.
                Guid transitionId = Guid.NewGuid();
                intent.PutExtra("transitionId", transitionId.ToString());
                ViewModelTransactionManager.Add(transitionId, activityType, viewModel);
            }

            StartActivity(intent);
        }

        public void ShowActivity<TActivity>(IPageVM viewModel)
        {
            ShowActivity(typeof(TActivity), viewModel);
        }

    }
}
