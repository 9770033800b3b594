// Stand-in for Android.Views (View, ViewGroup, LayoutInflater, Window, menus, animators) of Mono.Android.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Util;
using Android.Views.Animations;

namespace Android.Views
{
    public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }

    [Flags]
    public enum GravityFlags
    {
        NoGravity = 0, CenterHorizontal = 1, Left = 3, Right = 5, FillHorizontal = 7, CenterVertical = 16, Top = 48,
        Bottom = 80, FillVertical = 112, Center = 17, Fill = 119,
    }

    public enum Keycode { Back = 4, VolumeUp = 24, VolumeDown = 25, Enter = 66 }
    public enum MotionEventActions { Down = 0, Up = 1, Move = 2 }
    public enum WindowFeatures { NoTitle = 1 }
    [Flags] public enum WindowManagerFlags { KeepScreenOn = 128, DrawsSystemBarBackgrounds = int.MinValue }
    [Flags] public enum SoftInput { AdjustUnspecified = 0, StateVisible = 4, AdjustResize = 16 }

    public class KeyEvent : Java.Lang.Object
    {
        public KeyEvent(Keycode keyCode) { KeyCode = keyCode; }
        public Keycode KeyCode { get; }
    }

    public class MotionEvent : Java.Lang.Object
    {
        readonly float x, y;
        public MotionEvent(MotionEventActions action, float x, float y) { Action = action; this.x = x; this.y = y; }
        public MotionEventActions Action { get; }
        public float GetX() => x;
        public float GetY() => y;
    }

    public class View : Java.Lang.Object
    {
        bool enabled = true, attached;
        ViewStates visibility;

        public View(Context context) { Context = context; }
        public View(Context context, IAttributeSet attrs) : this(context) { }

        public Context Context { get; }
        public Resources Resources => Context.Resources;
        public ViewGroup Parent { get; internal set; }
        public virtual int Id { get; set; } = -1;
        public Java.Lang.Object Tag { get; set; }
        public ViewGroup.LayoutParams LayoutParameters { get; set; }
        public float Alpha { get; set; } = 1;
        public float TranslationX { get; set; }
        public float TranslationY { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public float Elevation { get; set; }
        public int PaddingLeft { get; private set; }
        public int PaddingTop { get; private set; }
        public int PaddingRight { get; private set; }
        public int PaddingBottom { get; private set; }
        public Drawable Background { get; set; }
        public Animations.Animation Animation { get; private set; }
        public bool IsAttachedToWindow => attached;
        internal int? ListItemType { get; set; }

        public virtual ViewStates Visibility
        {
            get => visibility;
            set => visibility = value;
        }

        public virtual bool Enabled
        {
            get => enabled;
            set => enabled = value;
        }

        // Whether the view is shown on screen: it and all its parents are visible.
        public bool IsShown => visibility == ViewStates.Visible && (Parent == null ? attached : Parent.IsShown);

        public event EventHandler Click;
        public event EventHandler<LongClickEventArgs> LongClick;
        public event EventHandler<FocusChangeEventArgs> FocusChange;
        public event EventHandler<ViewAttachedToWindowEventArgs> ViewAttachedToWindow;

        public virtual bool PerformClick()
        {
            // In this stub a disabled view or a view with no Click handler returns false, whereas
            // Android's performClick calls the click listener whether or not the view is enabled.
            if (!enabled || Click == null) return false;
            Click(this, EventArgs.Empty);
            return true;
        }

        public bool PerformLongClick()
        {
            if (!enabled || LongClick == null) return false;
            var e = new LongClickEventArgs(true);
            LongClick(this, e);
            return e.Handled;
        }

        public bool Focusable { get; set; } = true;
        public bool IsFocused { get; private set; }

        public bool RequestFocus()
        {
            if (!Focusable || IsFocused) return IsFocused;
            var root = this;
            while (root.Parent != null) root = root.Parent;
            foreach (var other in root.Descendants().Where(v => v.IsFocused)) other.SetFocused(false);
            SetFocused(true);
            return true;
        }

        public void ClearFocus() { if (IsFocused) SetFocused(false); }

        void SetFocused(bool value)
        {
            IsFocused = value;
            FocusChange?.Invoke(this, new FocusChangeEventArgs(value));
        }

        internal virtual IEnumerable<View> Descendants() { yield return this; }

        public virtual View FindViewById(int id) => id != -1 && Id == id ? this : null;
        public T FindViewById<T>(int id) where T : View => (T)FindViewById(id);

        public void SetPadding(int left, int top, int right, int bottom)
        {
            PaddingLeft = left; PaddingTop = top; PaddingRight = right; PaddingBottom = bottom;
        }

        public Color? BackgroundColor => (Background as ColorDrawable)?.Color;
        public int BackgroundResource { get; private set; }
        public virtual void SetBackgroundColor(Color color) { Background = new ColorDrawable(color); }
        public void SetBackgroundResource(int resId) { BackgroundResource = resId; Background = new Drawable(resId); }

        /// <summary>
        /// This stub takes the rect from the translation and size alone, whereas Android measures
        /// the hit rect from the view's laid-out position in its parent, with any transforms
        /// applied.
        /// </summary>
        public void GetHitRect(Rect rect) => rect.Set((int)TranslationX, (int)TranslationY, (int)TranslationX + Width, (int)TranslationY + Height);

        /// <summary>
        /// This stub creates a new animator on each call, unlike Android, which returns the same
        /// ViewPropertyAnimator for a view every time.
        /// </summary>
        public ViewPropertyAnimator Animate() => new ViewPropertyAnimator(this);

        // Animations just complete: the end state is applied when it is filled after.
        public void StartAnimation(Animations.Animation animation)
        {
            Animation = animation;
            animation.Run(this);
        }

        public void ClearAnimation() { Animation = null; }

        public bool Post(Action action)
        {
            Looper.MainLooper.Post(action, 0);
            return true;
        }

        public static View Inflate(Context context, int resource, ViewGroup root) => LayoutInflater.From(context).Inflate(resource, root);

        protected virtual void OnFinishInflate() { }
        internal void FinishInflate() => OnFinishInflate();

        internal virtual void Attach(bool value)
        {
            if (attached == value) return;
            attached = value;
            if (value) ViewAttachedToWindow?.Invoke(this, new ViewAttachedToWindowEventArgs(this));
        }

        public class LongClickEventArgs : EventArgs
        {
            public LongClickEventArgs(bool handled) { Handled = handled; }
            public bool Handled { get; set; }
        }

        public class FocusChangeEventArgs : EventArgs
        {
            public FocusChangeEventArgs(bool hasFocus) { HasFocus = hasFocus; }
            public bool HasFocus { get; }
        }

        public class ViewAttachedToWindowEventArgs : EventArgs
        {
            public ViewAttachedToWindowEventArgs(View attachedView) { AttachedView = attachedView; }
            public View AttachedView { get; }
        }
    }

    public class ViewGroup : View
    {
        readonly List<View> children = new List<View>();

        public ViewGroup(Context context) : base(context) { }
        public ViewGroup(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public int ChildCount => children.Count;
        public View GetChildAt(int index) => index >= 0 && index < children.Count ? children[index] : null;
        public IReadOnlyList<View> Children => children;

        public void AddView(View child) => AddView(child, -1);
        public void AddView(View child, LayoutParams layoutParams) { child.LayoutParameters = layoutParams; AddView(child, -1); }

        protected internal virtual LayoutParams GenerateLayoutParams(int width, int height) => new MarginLayoutParams(width, height);

        public virtual void AddView(View child, int index)
        {
            // This stub throws InvalidOperationException here, whereas Android throws
            // IllegalStateException for a child that already has a parent.
            if (child.Parent != null) throw new InvalidOperationException("The specified child already has a parent.");
            child.LayoutParameters ??= GenerateLayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);
            children.Insert(index < 0 ? children.Count : index, child);
            child.Parent = this;
            child.Attach(IsAttachedToWindow);
        }

        public virtual void RemoveView(View child)
        {
            if (!children.Remove(child)) return;
            child.Parent = null;
            child.Attach(false);
        }

        public void RemoveAllViews()
        {
            foreach (var child in children.ToList()) RemoveView(child);
        }

        public override View FindViewById(int id)
        {
            if (id == -1) return null;
            if (Id == id) return this;
            foreach (var child in children)
            {
                var found = child.FindViewById(id);
                if (found != null) return found;
            }
            return null;
        }

        internal override IEnumerable<View> Descendants() => children.SelectMany(c => c.Descendants()).Prepend(this);

        internal override void Attach(bool value)
        {
            base.Attach(value);
            foreach (var child in children) child.Attach(value);
        }

        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;
            public const int WrapContent = -2;
            public LayoutParams(int width, int height) { Width = width; Height = height; }
            public int Width { get; set; }
            public int Height { get; set; }
        }

        public class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height) : base(width, height) { }
            public int LeftMargin { get; set; }
            public int TopMargin { get; set; }
            public int RightMargin { get; set; }
            public int BottomMargin { get; set; }
            public void SetMargins(int left, int top, int right, int bottom)
            {
                LeftMargin = left; TopMargin = top; RightMargin = right; BottomMargin = bottom;
            }
        }
    }

    public class ViewPropertyAnimator : Java.Lang.Object
    {
        readonly View view;
        readonly List<Action> changes = new List<Action>();
        Java.Lang.IRunnable endAction;

        internal ViewPropertyAnimator(View view) { this.view = view; }

        public long Duration { get; private set; }
        public ViewPropertyAnimator SetDuration(long duration) { Duration = duration; return this; }
        public ViewPropertyAnimator Alpha(float value) { changes.Add(() => view.Alpha = value); return this; }
        public ViewPropertyAnimator TranslationXBy(float value) { changes.Add(() => view.TranslationX += value); return this; }
        public ViewPropertyAnimator TranslationYBy(float value) { changes.Add(() => view.TranslationY += value); return this; }
        public ViewPropertyAnimator WithEndAction(Java.Lang.IRunnable runnable) { endAction = runnable; return this; }

        // Completes on the main loop after its duration.
        public void Start()
        {
            // This stub sets the properties to their end values in one step once the delay passes,
            // whereas Android changes them gradually over the duration. Duration also stays 0 here
            // unless it is set, while Android defaults to 300 ms.
            Looper.MainLooper.Post(() =>
            {
                changes.ForEach(c => c());
                endAction?.Run();
            }, Duration);
        }
    }

    public class LayoutInflater : Java.Lang.Object
    {
        readonly Context context;
        LayoutInflater(Context context) { this.context = context; }

        public static LayoutInflater From(Context context) => new LayoutInflater(context);

        public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);

        public View Inflate(int resource, ViewGroup root, bool attachToRoot) =>
            LayoutXml.Inflate(context, resource, root, attachToRoot);
    }

    public interface IMenuItem
    {
        int ItemId { get; }
        Java.Lang.ICharSequence TitleFormatted { get; }
    }

    public interface IMenu
    {
        IMenuItem Add(Java.Lang.ICharSequence title);
        int Size();
        IMenuItem GetItem(int index);
    }

    // A menu kept as its items: a host reads them and picks one.
    public class Menu : Java.Lang.Object, IMenu
    {
        readonly List<IMenuItem> items = new List<IMenuItem>();
        public IMenuItem Add(Java.Lang.ICharSequence title) => Add(0, title);
        public int Size() => items.Count;
        public IMenuItem GetItem(int index) => items[index];
        public IReadOnlyList<IMenuItem> Items => items;

        internal IMenuItem Add(int itemId, Java.Lang.ICharSequence title)
        {
            var item = new MenuItem(itemId, title);
            items.Add(item);
            return item;
        }

        sealed class MenuItem : Java.Lang.Object, IMenuItem
        {
            public MenuItem(int id, Java.Lang.ICharSequence title) { ItemId = id; TitleFormatted = title; }
            public int ItemId { get; }
            public Java.Lang.ICharSequence TitleFormatted { get; }
            public override string ToString() => TitleFormatted?.ToString();
        }
    }

    public class MenuInflater : Java.Lang.Object
    {
        readonly Context context;
        internal MenuInflater(Context context) { this.context = context; }

        // Reads res/menu/<name>.xml: <item android:id="@+id/x" android:title="..."/>.
        public void Inflate(int menuRes, IMenu menu)
        {
            foreach (var item in AppResources.Xml("menu", menuRes).Root.Elements("item"))
                ((Menu)menu).Add(AppResources.IdOf(LayoutXml.Attr(item, "id")), new Java.Lang.String(AppResources.Text(LayoutXml.Attr(item, "title"))));
        }
    }

    public class WindowManagerLayoutParams : ViewGroup.LayoutParams
    {
        public WindowManagerLayoutParams() : base(MatchParent, MatchParent) { }
        public GravityFlags Gravity { get; set; }
    }

    public class Window : Java.Lang.Object
    {
        internal Window(Context context) { DecorView = new Widget.FrameLayout(context); }

        public View DecorView { get; }
        public WindowManagerLayoutParams Attributes { get; set; } = new WindowManagerLayoutParams();
        public WindowManagerFlags Flags { get; private set; }
        public SoftInput SoftInputMode { get; private set; }
        public Color StatusBarColor { get; private set; }
        public void AddFlags(WindowManagerFlags flags) { Flags |= flags; }
        /// <summary>
        /// This stub ignores the feature and always reports success, whereas Android returns
        /// whether the feature is supported and throws if the content has already been set.
        /// </summary>
        public bool RequestFeature(WindowFeatures feature) => true;
        public void SetLayout(int width, int height) { Attributes.Width = width; Attributes.Height = height; }
        public void SetSoftInputMode(SoftInput mode) { SoftInputMode = mode; }
        public void SetStatusBarColor(Color color) { StatusBarColor = color; }
    }
}

namespace Android.Views.Animations
{
    public class Animation : Java.Lang.Object
    {
        IAnimationListener listener;

        public long Duration { get; set; }
        public bool FillAfter { get; set; }
        public void SetAnimationListener(IAnimationListener listener) { this.listener = listener; }

        // Runs on the main loop: start now, end after its duration.
        internal void Run(View view)
        {
            listener?.OnAnimationStart(this);
            Looper.MainLooper.Post(() =>
            {
                // This stub writes the end state into the view's properties, for example Alpha.
                // Android's view animations change only how the view is drawn and leave those
                // properties as they were.
                if (FillAfter) Apply(view);
                listener?.OnAnimationEnd(this);
            }, Duration);
        }

        protected virtual void Apply(View view) { }

        public interface IAnimationListener : Runtime.IJavaObject
        {
            void OnAnimationEnd(Animation animation);
            void OnAnimationRepeat(Animation animation);
            void OnAnimationStart(Animation animation);
        }
    }

    public class AlphaAnimation : Animation
    {
        readonly float to;
        /// <summary>
        /// This stub discards fromAlpha. Only the target value is applied when the animation ends.
        /// </summary>
        public AlphaAnimation(float fromAlpha, float toAlpha) { to = toAlpha; }
        protected override void Apply(View view) { view.Alpha = to; }
    }

    // An animation read from res/anim: only its name and duration matter here.
    public class ResourceAnimation : Animation
    {
        internal ResourceAnimation(string name) { Name = name; }
        public string Name { get; }
    }

    public static class AnimationUtils
    {
        public static Animation LoadAnimation(Context context, int id)
        {
            var animation = new ResourceAnimation(AppResources.Name("Animation", id));
            var duration = AppResources.TryXml("anim", id)?.Root.Attribute(LayoutXml.Android + "duration")?.Value;
            if (long.TryParse(duration, out var ms)) animation.Duration = ms;
            return animation;
        }
    }
}

namespace Android.Views.InputMethods
{
    public enum ImeAction { Unspecified = 0, Go = 2, Search = 3, Send = 4, Next = 5, Done = 6 }
    [Flags] public enum ShowFlags { Implicit = 1, Forced = 2 }

    public class InputMethodManager : Java.Lang.Object
    {
        public View ShownFor { get; private set; }
        public bool ShowSoftInput(View view, ShowFlags flags)
        {
            // This stub only records the view and prints a line, then always returns true, whereas
            // Android returns whether the keyboard was actually shown.
            ShownFor = view;
            Console.WriteLine($"[keyboard for #{AppResources.NameOrNumber("Id", view.Id)}]");
            return true;
        }
    }
}

namespace Android.Animation
{
    // Animates between float values: the start value now, the end value after the duration, then AnimationEnd.
    public class ValueAnimator : Java.Lang.Object
    {
        readonly float[] values;
        readonly List<IAnimatorUpdateListener> listeners = new List<IAnimatorUpdateListener>();

        ValueAnimator(float[] values) { this.values = values; }

        public static ValueAnimator OfFloat(params float[] values) => new ValueAnimator(values);

        public long Duration { get; private set; } = 300;
        public Java.Lang.Object AnimatedValue { get; private set; }
        public event EventHandler AnimationEnd;

        public ValueAnimator SetDuration(long duration) { Duration = duration; return this; }
        public void AddUpdateListener(IAnimatorUpdateListener listener) => listeners.Add(listener);

        public void Start()
        {
            Update(values[0]);
            Looper.MainLooper.Post(() =>
            {
                Update(values[values.Length - 1]);
                AnimationEnd?.Invoke(this, EventArgs.Empty);
            }, Duration);
        }

        void Update(float value)
        {
            AnimatedValue = new Java.Lang.Float(value);
            listeners.ToList().ForEach(l => l.OnAnimationUpdate(this));
        }

        public interface IAnimatorUpdateListener : Runtime.IJavaObject
        {
            void OnAnimationUpdate(ValueAnimator animation);
        }
    }
}
