/*
 * Extension helpers for Android views: recursive unbinding of a view tree, typeface and child-view
 * lookups by id, pixel and dp conversion against the application's display density, compat color
 * and drawable lookup, and animation shortcuts. Movement deltas are given in dp and go through
 * DpToPx before they reach the view's property animator, so every shift scales with screen
 * density. The Async animation variants pair a TaskCompletionSource with a RiseAction end action
 * so callers can await the end of the animation. ResizeTextAsync instead pairs the task with an
 * update listener and an AnimationEnd handler.
 */
using System;
using System.Threading.Tasks;
using Android.Views;
using Android.App;
using Android.Graphics;
using Android.Widget;
using Android.Util;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Animation;
using WidgetVisibility = Android.Views.ViewStates;
using AndroidX.Core.Content;

namespace Beacons.Droid
{
    public static class AndroidExtensionMethods
    {
        /// <summary>
        /// Walks the tree depth-first: the view itself is unbound first, then each child of a
        /// ViewGroup recursively, so nested groups are reached at any depth. A null view returns at
        /// once, which also ends recursion on a null child.
        /// </summary>
        public static void UnbindViewAndChildren(this View view)
        {
            if (view == null)
                return;

            view.UnbindFrame();
            ViewGroup container = view as ViewGroup;
            if (container != null)
            {
                for (int i = 0; i < container.ChildCount; i++)
                {
                    container.GetChildAt(i).UnbindViewAndChildren();
                }
            }
        }

        /// <summary>
        /// Looks the TextView up under the activity's content; if the id is not found, nothing
        /// happens and no error is raised.
        /// </summary>
        public static void ApplyTypeface(this Activity view, int textViewId, Typeface typeface, TypefaceStyle style = TypefaceStyle.Normal)
        {
            var textView = view.FindViewById<TextView>(textViewId);
            if (textView != null)
                textView.SetTypeface(typeface
                    , style);
        }

        public static void ApplyTypeface(this View view, int textViewId, Typeface typeface, TypefaceStyle style = TypefaceStyle.Normal)
        {
            var textView = view.FindViewById<TextView>(textViewId);
            if (textView != null)
                textView.SetTypeface(typeface
                    , style);
        }

        /// <summary>
        /// Views that are not TextViews are ignored; subclasses of TextView such as Button and
        /// EditText do receive the typeface.
        /// </summary>
        public static void ApplyTypeface(this View view, Typeface typeface, TypefaceStyle style = TypefaceStyle.Normal)
        {
            if (view is TextView)
            {
                ((TextView)view).SetTypeface(typeface, style);
            }
        }

        /// <summary>
        /// Adds view into the ViewGroup found by id under self; if there is no such group, the view
        /// is silently not added.
        /// </summary>
        public static void AddViewToChildView(this View self, int id, View view, ViewGroup.LayoutParams @params)
        {
            var viewGroup = self.FindViewById<ViewGroup>(id);
            if (viewGroup != null)
                viewGroup.AddView(view, @params);
        }

        /// <summary>
        /// Divides by the application context's display density, not a particular view's: at
        /// density 2.0, 300 px gives 150 dp. The int is promoted to float, so fractions are kept.
        /// </summary>
        public static float PxToDp(this int px)
        {
            var metrics = Application.Context.Resources.DisplayMetrics;
            return px / metrics.Density;
        }

        public static float PxToDp(this float px)
        {
            var metrics = Application.Context.Resources.DisplayMetrics;
            return px / metrics.Density;
        }

        /// <summary>
        /// ApplyDimension with Dip multiplies by the same density, so 10 dp at density 3.0 gives 30
        /// px; this is the inverse of PxToDp.
        /// </summary>
        public static float DpToPx(this float dp)
        {
            var metrics = Application.Context.Resources.DisplayMetrics;
            return TypedValue.ApplyDimension(ComplexUnitType.Dip, dp, metrics);
        }

        /// <summary>
        /// ContextCompat returns a packed ARGB int, which is wrapped here in a Color value.
        /// </summary>
        public static Android.Graphics.Color GetColorSafety(this Context context, int id)
        {
            var color = ContextCompat.GetColor(context, id);
            return new Android.Graphics.Color(color);
        }

        public static Drawable GetDrawableSafety(this Context context, int id)
        {
            return ContextCompat.GetDrawable(context, id);
        }

        #region ANIMATION


        /// <summary>
        /// TranslationYBy is relative to the current translation, so calls add up: two calls with
        /// 20 dp move the view 40 dp in total.
        /// </summary>
        public static void MoveVertical(this View self, float delta, long duration = 300L)
        {
            self.Animate().TranslationYBy(delta.DpToPx()).SetDuration(duration).Start();
        }

        /// <summary>
        /// The task completes with true from the end action. The property animator runs that action
        /// only when the animation ends normally, so a cancelled animation leaves the task pending.
        /// </summary>
        public static Task<bool> MoveVerticalAsync(this View self, float delta, long duration = 300L)
        {
            var tcs = new TaskCompletionSource<bool>();

            self.Animate().TranslationYBy(delta.DpToPx()).WithEndAction(new RiseAction(() => { tcs.SetResult(true); }))
                .SetDuration(duration).Start();

            return tcs.Task;
        }

        /// <summary>
        /// Duration 0 applies the move and full opacity with no visible animation, but the change
        /// still passes through the animator and is not set directly.
        /// </summary>
        public static void MoveVerticalAndShow(this View self, float delta)
        {
            self.Animate().TranslationYBy(delta.DpToPx()).Alpha(1.0f).SetDuration(0).Start();
        }

        public static void MoveVerticalAndHide(this View self, float delta)
        {
            self.Animate().TranslationYBy(delta.DpToPx()).Alpha(0.0f).SetDuration(0).Start();
        }

        public static Task<bool> MoveVerticalAndShowAsync(this View self, float delta, long duration = 300L)
        {
            var tcs = new TaskCompletionSource<bool>();

            self.Animate().TranslationYBy(delta.DpToPx()).Alpha(1.0f)
                .WithEndAction(new RiseAction(() => { tcs.SetResult(true); }))
                .SetDuration(duration).Start();

            return tcs.Task;
        }

        public static Task<bool> MoveVerticalAndHideAsync(this View self, float delta, long duration = 300L)
        {
            var tcs = new TaskCompletionSource<bool>();

            self.Animate().TranslationYBy(delta.DpToPx()).Alpha(0.0f)
                .WithEndAction(new RiseAction(() => { tcs.SetResult(true); }))
                .SetDuration(duration).Start();

            return tcs.Task;
        }

        /// <summary>
        /// Unlike MoveVertical, this takes no duration and always jumps with duration 0.
        /// </summary>
        public static void MoveHorizontal(this View self, float delta)
        {
            self.Animate().TranslationXBy(delta.DpToPx()).SetDuration(0).Start();
        }

        public static Task<bool> MoveHorizontalAsync(this View self, float delta, long duration = 300L)
        {
            var tcs = new TaskCompletionSource<bool>();

            self.Animate().TranslationXBy(delta.DpToPx()).WithEndAction(new RiseAction(() => { tcs.SetResult(true); }))
                .SetDuration(duration).Start();

            return tcs.Task;
        }

        public static void MoveHorizontalAndShow(this View self, float delta)
        {
            self.Animate().TranslationXBy(delta.DpToPx()).Alpha(1.0f).SetDuration(0).Start();
        }

        public static void MoveHorizontalAndHide(this View self, float delta)
        {
            self.Animate().TranslationXBy(delta.DpToPx()).Alpha(0.0f).SetDuration(0).Start();
        }

        /// <summary>
        /// The alpha is an absolute target, not a delta: fading to 0.5 ends at 0.5 whatever the
        /// start value.
        /// </summary>
        public static Task<bool> AlphaAsync(this View self, float alpha, long duration = 300L)
        {
            var tcs = new TaskCompletionSource<bool>();

            self.Animate().Alpha(alpha)
                .WithEndAction(new RiseAction(() => { tcs.SetResult(true); }))
                .SetDuration(duration).Start();

            return tcs.Task;
        }

        /// <summary>
        /// Wraps a managed Action as a Java Runnable so it can be handed to WithEndAction; a null
        /// action is tolerated, and Run then does nothing.
        /// </summary>
        class RiseAction : Java.Lang.Object, Java.Lang.IRunnable
        {
            Action _action;

            public RiseAction(Action action)
            {
                _action = action;
            }

            public void Run()
            {
                if (_action != null)
                    _action();
            }
        }

        #endregion
    }

    public static class ViewExtensionMethods
    {
        /// <summary>
        /// TextSize reports pixels, so it is divided by density to start in dp: 42 px at density
        /// 3.0 starts at 14 dp and animates toward size, also in dp. Each frame sets the text size
        /// in dip units.
        /// </summary>
        public static Task<bool> ResizeTextAsync(this TextView self, float size, long duration = 300L)
        {
            var tcs = new TaskCompletionSource<bool>();

            var startDpSize = self.TextSize / self.Context.Resources.DisplayMetrics.Density;
            var valueAnimator = ValueAnimator.OfFloat(startDpSize, size);
            valueAnimator.AddUpdateListener(new UniversalUpdateListener(value =>
                            self?.SetTextSize(ComplexUnitType.Dip, (float)value)));
            valueAnimator.SetDuration(duration);
            valueAnimator.Start();

            // Declared before it is assigned so the lambda can refer to itself and detach once it
            // has completed the task, leaving no handler on the animator.
            EventHandler handler = null;
            handler = new EventHandler((sender, e) =>
            {
                tcs.SetResult(true);
                valueAnimator.AnimationEnd -= handler;
            });
            valueAnimator.AnimationEnd += handler;

            return tcs.Task;
        }

        /// <summary>
        /// Passes each frame's AnimatedValue, a boxed Java float for OfFloat animators, to the
        /// managed callback.
        /// </summary>
        class UniversalUpdateListener : Java.Lang.Object, ValueAnimator.IAnimatorUpdateListener
        {
            Action<Java.Lang.Object> _onAnimationUpdate;

            public UniversalUpdateListener(Action<Java.Lang.Object> onAnimationUpdate)
            {
                _onAnimationUpdate = onAnimationUpdate;
            }

            public void OnAnimationUpdate(ValueAnimator animation)
            {
                if (_onAnimationUpdate != null)
                    _onAnimationUpdate(animation.AnimatedValue);
            }
        }
    }
}
