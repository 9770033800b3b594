/*
 * Overlays a full-screen loading layout on the activity and ties its progress bar, error message
 * and retry button to the page view model's Frame. Bind must run before the lazy view properties
 * are read, because each one finds its widget inside the inflated layout on first access and then
 * caches it. The progress bar appears at once and fades out over 500 ms when hidden. The message
 * and retry button follow the error panel's State through OnStateChanged, which also runs once
 * during Bind to match the current state.
 */
using System;
using Android.Views;
using Android.Widget;
using Android.Views.Animations;
using Android.App;
using Beacons.Droid;
using Beacons.Droid.Views;
using Android.Graphics;
using EnCore.Legacy;
using EnCore.Presentation;
using ValueChangeAnimation = System.Action<Android.Views.View, bool>;

namespace Controllers
{
    public class DataLoadingController : BindingController<BaseActivity, IDataPageVM>
    {
        View _dataLoadingView;

        ProgressBar _loadingIndicator;
        /// <summary>
        /// The lookup happens on first read and is cached; a read before Bind has set
        /// _dataLoadingView throws.
        /// </summary>
        public ProgressBar LoadingIndicator
        {
            get
            {
                if (_loadingIndicator == null)
                    _loadingIndicator = _dataLoadingView.FindViewById<ProgressBar>(Resource.Id.data_loading_indicator);
                return _loadingIndicator;
            }
        }

        TextView _message;
        public TextView Message
        {
            get
            {
                if (_message == null)
                    _message = _dataLoadingView.FindViewById<TextView>(Resource.Id.data_load_error_message);
                return _message;
            }
        }

        ImageButton _retry;
        public ImageButton Retry
        {
            get
            {
                if (_retry == null)
                    _retry = _dataLoadingView.FindViewById<ImageButton>(Resource.Id.data_load_error_retry);
                return _retry;
            }
        }

        protected override void Bind()
        {
            _dataLoadingView = View.LayoutInflater.Inflate(Resource.Layout.data_loading, null);
            // AddContentView places the layout over the existing content, filling the activity in
            // both dimensions.
            View.AddContentView(_dataLoadingView, new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent));
            _dataLoadingView.Animate();
            _dataLoadingView.SetBackgroundColor(Color.Transparent);

            LoadingIndicator.BindFrame(Frame.DataLoadingIndicator.InjectManualControlledVisibility((view, visible) =>
                {
                    // Any running fade is dropped first so that its end callback cannot hide the
                    // indicator after it has been made visible again.
                    if (visible == true)
                    {
                        ClearLoadingIndicatorAnimation();
                        view.Alpha = 1f;
                        LoadingIndicator.Visibility = ViewStates.Visible;
                    }
                    else
                    {
                        ClearLoadingIndicatorAnimation();
                        // Fades from the current alpha rather than from 1, so a partly faded view
                        // continues smoothly; FillAfter holds it at 0 until the end callback sets
                        // it Gone.
                        var animation = new AlphaAnimation(view.Alpha, 0f);
                        animation.Duration = 500L;
                        animation.FillAfter = true;
                        animation.SetAnimationListener(new AnimationListener(LoadingIndicator) { OnAnimationEnded = e => LoadingIndicator.Visibility = ViewStates.Gone });
                        view.StartAnimation(animation);
                    }
                }));
            // The visibility callbacks for the message and the retry button do nothing;
            // OnStateChanged drives their visibility instead.
            Message.BindFrame(Frame.DataLoadErrorPanel.ErrorMessage.InjectManualControlledVisibility((view, visible) =>
                {
                }));
            Retry.BindFrame(Frame.DataLoadErrorPanel.RetryCommand.InjectManualControlledVisibility((view, visible) =>
                {
                }));

            SubscribeOnPropertyChanged(Frame.DataLoadErrorPanel, nameof(Frame.DataLoadErrorPanel.State), OnStateChanged);

            OnStateChanged();
        }

        void ClearLoadingIndicatorAnimation()
        {
            if (LoadingIndicator == null)
                return;
            
            // The listener is detached before ClearAnimation so that clearing an unfinished
            // fade-out does not run its end callback and set the indicator Gone.
            if (LoadingIndicator.Animation != null && LoadingIndicator.Animation is AlphaAnimation)
                LoadingIndicator.Animation.SetAnimationListener(null);
            LoadingIndicator.ClearAnimation();
        }

        /// <summary>
        /// A hidden panel hides both controls whatever their own flags say; otherwise each control
        /// follows its own IsVisible.
        /// </summary>
        void OnStateChanged()
        {
            if (!Frame.DataLoadErrorPanel.IsVisible())
            {
                Message.Visibility = ViewStates.Gone;
                Retry.Visibility = ViewStates.Gone;
            }
            else
            {
                Message.Visibility = Frame.DataLoadErrorPanel.ErrorMessage.IsVisible() ? ViewStates.Visible : ViewStates.Gone;
                Retry.Visibility = Frame.DataLoadErrorPanel.RetryCommand.IsVisible() ? ViewStates.Visible : ViewStates.Gone;
            }
        }

        protected override void Unbind()
        {
            // Clearing runs before base.Unbind so that no fade callback reaches the indicator
            // after unbinding.
            ClearLoadingIndicatorAnimation();
            base.Unbind();
        }

        /// <summary>
        /// Sends Android animation callbacks to optional managed delegates and passes them the view
        /// given at construction, not the animation; repeat events are ignored.
        /// </summary>
        class AnimationListener : Java.Lang.Object, Animation.IAnimationListener
        {
            View _view;

            public Action<View> OnAnimationEnded { get; set; }

            public Action<View> OnAnimationStarted { get; set; }

            public AnimationListener(View view)
            {
                _view = view;
            }

            public void OnAnimationEnd(Animation animation)
            {
                if (OnAnimationEnded != null && _view != null)
                    OnAnimationEnded(_view);
            }

            public void OnAnimationRepeat(Animation animation)
            {
                return;
            }

            public void OnAnimationStart(Animation animation)
            {
                if (OnAnimationStarted != null && _view != null)
                    OnAnimationStarted(_view);
            }
        }
    }
}
