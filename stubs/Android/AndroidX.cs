// Stand-in for the AndroidX libraries the app uses (AppCompat, Core, Fragment, RecyclerView, ViewPager).
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace AndroidX.AppCompat.App
{
    public class ActionBar : Java.Lang.Object
    {
        public bool IsShowing { get; private set; } = true;
        public bool DisplayHomeAsUpEnabled { get; private set; }
        public string Title { get; set; }
        public void Hide() { IsShowing = false; }
        public void SetDisplayHomeAsUpEnabled(bool showHomeAsUp) { DisplayHomeAsUpEnabled = showHomeAsUp; }
        /// <summary>
        /// The argument is ignored; the AppCompat ActionBar enables or disables the home button
        /// with it.
        /// </summary>
        public void SetHomeButtonEnabled(bool enabled) { }
    }

    public class AppCompatActivity : Activity
    {
        public ActionBar SupportActionBar { get; private set; } = new ActionBar();
        public AndroidX.AppCompat.Widget.Toolbar SupportToolbar { get; private set; }
        public AndroidX.Fragment.App.FragmentManager SupportFragmentManager { get; } = new AndroidX.Fragment.App.FragmentManager();

        public void SetSupportActionBar(AndroidX.AppCompat.Widget.Toolbar toolbar)
        {
            SupportToolbar = toolbar;
            SupportActionBar = new ActionBar();
        }
    }

    public class AlertDialog : Android.App.AlertDialog
    {
        protected AlertDialog(Context context) : base(context) { }

        public new class Builder : Java.Lang.Object
        {
            readonly Context context;
            readonly AlertParams p = new AlertParams();
            public Builder(Context context) { this.context = context; }
            public Builder SetMessage(string message) { p.Message = message; return this; }
            public Builder SetCancelable(bool cancelable) { p.Cancelable = cancelable; return this; }
            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) { p.Buttons[ButtonPositive] = (text, handler); return this; }
            public AlertDialog Create() => p.Apply(new AlertDialog(context));
        }
    }
}

namespace AndroidX.AppCompat.View
{
    public class ContextThemeWrapper : ContextWrapper
    {
        public ContextThemeWrapper(Context context, int themeResId) { BaseContext = context; Theme = themeResId; }
        public override Context BaseContext { get; }
        public int Theme { get; }
    }
}

namespace AndroidX.AppCompat.Widget
{
    public class AppCompatEditText : EditText
    {
        public AppCompatEditText(Context context) : base(context) { }
        public AppCompatEditText(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class SwitchCompat : CompoundButton
    {
        public SwitchCompat(Context context) : base(context) { }
        public SwitchCompat(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class Toolbar : ViewGroup
    {
        public Toolbar(Context context) : base(context) { }
        public Toolbar(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    // The AppCompat popup menu behaves as the platform one (a host picks from PopupMenu.Current).
    public class PopupMenu : Android.Widget.PopupMenu
    {
        public PopupMenu(Context context, Android.Views.View anchor) : base(context, anchor) { }
    }
}

namespace AndroidX.Core.App
{
    public static class ActivityCompat
    {
        // The user's answer to a permission prompt; by default the host's user allows it.
        public static Func<string, bool> Answer { get; set; } = permission => true;

        public static void RequestPermissions(Activity activity, string[] permissions, int requestCode)
        {
            // No prompt is shown. Each permission is answered by Answer, even one already granted,
            // and a denial leaves an earlier grant in PermissionChecker.Granted while the result
            // reports Denied. Android returns an already granted permission as granted without
            // asking.
            Looper.MainLooper.Post(() =>
            {
                var results = permissions.Select(p =>
                {
                    var granted = Answer(p);
                    Console.WriteLine($"[permission {p}: {(granted ? "granted" : "denied")}]");
                    if (granted) AndroidX.Core.Content.PermissionChecker.Granted.Add(p);
                    return granted ? Permission.Granted : Permission.Denied;
                }).ToArray();
                activity.OnRequestPermissionsResult(requestCode, permissions, results);
            }, 0);
        }
    }

    public class NotificationCompat
    {
        public class Builder : Java.Lang.Object
        {
            string title, text;
            /// <summary>
            /// The channel id is ignored. On Android 8 and later, a notification posted to a
            /// channel that was never created is not shown.
            /// </summary>
            public Builder(Context context, string channelId) { }
            public Builder SetContentTitle(string title) { this.title = title; return this; }
            public Builder SetContentText(string text) { this.text = text; return this; }
            /// <summary>
            /// The icon is ignored and Notify accepts a notification without one; Android rejects
            /// posting a notification with no valid small icon by throwing
            /// IllegalArgumentException.
            /// </summary>
            public Builder SetSmallIcon(int icon) => this;
            public Notification Build() => new Notification(title, text);
        }
    }

    public class NotificationManagerCompat : Java.Lang.Object
    {
        static readonly NotificationManagerCompat instance = new NotificationManagerCompat();
        readonly Dictionary<int, Notification> shown = new Dictionary<int, Notification>();

        public static NotificationManagerCompat From(Context context) => instance;

        // The notifications in the status bar, by id.
        public IReadOnlyDictionary<int, Notification> Shown => shown;

        public void Notify(int id, Notification notification)
        {
            shown[id] = notification;
            Console.WriteLine($"[notification {notification}]");
        }

        public void CancelAll()
        {
            shown.Clear();
            Console.WriteLine("[notification cancel all]");
        }
    }
}

namespace AndroidX.Core.Content
{
    public static class ContextCompat
    {
        public static int GetColor(Context context, int id) => context.Resources.GetColor(id);
        /// <summary>
        /// The resource id is not checked or loaded. Android throws Resources.NotFoundException for
        /// an id it does not know.
        /// </summary>
        public static Drawable GetDrawable(Context context, int id) => new Drawable(id);
    }

    public static class PermissionChecker
    {
        // Permissions the user has granted; a host may grant or revoke. NFC, a normal permission the manifest asks, is granted at install.
        public static ISet<string> Granted { get; } = new HashSet<string> { Android.Manifest.Permission.Nfc };

        public static int CheckSelfPermission(Context context, string permission) =>
            (int)(Granted.Contains(permission) ? Permission.Granted : Permission.Denied);
    }
}

namespace AndroidX.Core.View
{
    public static class ViewCompat
    {
        public static void SetElevation(Android.Views.View view, float elevation) { view.Elevation = elevation; }
    }
}

namespace AndroidX.Fragment.App
{
    public class Fragment : Java.Lang.Object
    {
        public bool IsAdded { get; internal set; }
        public int ContainerId { get; internal set; }
        public string Tag { get; internal set; }
    }

    public class FragmentManager : Java.Lang.Object
    {
        readonly List<Fragment> fragments = new List<Fragment>();
        public IReadOnlyList<Fragment> Fragments => fragments;
        public FragmentTransaction BeginTransaction() => new FragmentTransaction(this);

        internal void Replace(int containerId, Fragment fragment, string tag)
        {
            foreach (var f in fragments.Where(f => f.ContainerId == containerId).ToList()) Remove(f);
            fragment.ContainerId = containerId;
            fragment.Tag = tag;
            fragment.IsAdded = true;
            fragments.Add(fragment);
        }

        internal void Remove(Fragment fragment)
        {
            fragment.IsAdded = false;
            fragments.Remove(fragment);
        }
    }

    public class FragmentTransaction : Java.Lang.Object
    {
        readonly FragmentManager manager;
        readonly List<Action> operations = new List<Action>();
        internal FragmentTransaction(FragmentManager manager) { this.manager = manager; }

        public FragmentTransaction Replace(int containerViewId, Fragment fragment, string tag) { operations.Add(() => manager.Replace(containerViewId, fragment, tag)); return this; }
        public FragmentTransaction Remove(Fragment fragment) { operations.Add(() => manager.Remove(fragment)); return this; }

        public int Commit()
        {
            // The operations run at once and 0 is returned. In AndroidX, Commit schedules the
            // transaction on the main thread and returns a negative number when the transaction
            // was not added to the back stack.
            operations.ForEach(o => o());
            return 0;
        }
    }
}

namespace AndroidX.RecyclerView.Widget
{
    // Shows every item of its adapter as a child, reusing view holders by item type.
    public class RecyclerView : ViewGroup
    {
        Adapter adapter;
        LayoutManager layoutManager;
        readonly List<ViewHolder> holders = new List<ViewHolder>();

        public RecyclerView(Context context) : base(context) { }
        public RecyclerView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public IReadOnlyList<ViewHolder> ViewHolders => holders;

        public Adapter GetAdapter() => adapter;
        public void SetAdapter(Adapter value) => SwapAdapter(value, true);

        public void SwapAdapter(Adapter value, bool removeAndRecycleExistingViews)
        {
            if (adapter != null) adapter.Owner = null;
            adapter = value;
            if (removeAndRecycleExistingViews) { RemoveAllViews(); holders.Clear(); }
            if (adapter != null) adapter.Owner = this;
            Refresh();
        }

        public LayoutManager GetLayoutManager() => layoutManager;
        public void SetLayoutManager(LayoutManager layout) { layoutManager = layout; }

        /// <summary>
        /// Every item gets a holder and a child view at once, with or without a layout manager. A
        /// real RecyclerView binds only the items that fit on screen and lays out nothing while no
        /// LayoutManager is set.
        /// </summary>
        internal void Refresh()
        {
            var pool = holders.ToList();
            holders.Clear();
            RemoveAllViews();
            for (int i = 0; i < (adapter?.ItemCount ?? 0); i++)
            {
                var type = adapter.GetItemViewType(i);
                var holder = pool.FirstOrDefault(h => h.ItemViewType == type);
                if (holder != null) pool.Remove(holder);
                else
                {
                    holder = adapter.OnCreateViewHolder(this, type);
                    holder.ItemViewType = type;
                }
                holder.AdapterPosition = i;
                adapter.OnBindViewHolder(holder, i);
                holders.Add(holder);
                AddView(holder.ItemView);
            }
        }

        public abstract class Adapter : Java.Lang.Object
        {
            internal RecyclerView Owner { get; set; }
            public abstract int ItemCount { get; }
            public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);
            public abstract void OnBindViewHolder(ViewHolder holder, int position);
            public virtual int GetItemViewType(int position) => 0;
            /// <summary>
            /// Rebuilds all children synchronously; a real RecyclerView rebinds on its next layout
            /// pass.
            /// </summary>
            public void NotifyDataSetChanged() => Owner?.Refresh();
        }

        public abstract class ViewHolder : Java.Lang.Object
        {
            protected ViewHolder(Android.Views.View itemView) { ItemView = itemView; }
            public Android.Views.View ItemView { get; }
            public int AdapterPosition { get; internal set; } = -1;
            public int ItemViewType { get; internal set; }
        }

        public abstract class LayoutManager : Java.Lang.Object
        {
            protected LayoutManager() { }
            protected LayoutManager(IntPtr javaReference, JniHandleOwnership transfer) { }
            public virtual bool CanScrollVertically() => false;
            public virtual IParcelable OnSaveInstanceState() => null;
            public virtual void OnRestoreInstanceState(IParcelable state) { }
        }

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
        }
    }

    public class StaggeredGridLayoutManager : RecyclerView.LayoutManager
    {
        public const int Horizontal = 0, Vertical = 1;
        public const int GapHandlingNone = 0, GapHandlingMoveItemsBetweenSpans = 2;

        public StaggeredGridLayoutManager(int spanCount, int orientation) { SpanCount = spanCount; Orientation = orientation; }
        protected StaggeredGridLayoutManager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        /// <summary>
        /// The XML attributes are ignored, so the result is one vertical span; AndroidX reads
        /// spanCount and orientation from the attributes.
        /// </summary>
        public StaggeredGridLayoutManager(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : this(1, Vertical) { }

        public int SpanCount { get; }
        public int Orientation { get; }
        public int GapStrategy { get; set; } = GapHandlingMoveItemsBetweenSpans;
        public int FirstPosition { get; private set; }

        public override bool CanScrollVertically() => Orientation == Vertical;
        /// <summary>
        /// The offset is ignored; only the position is kept, and it is the only value saved in
        /// OnSaveInstanceState.
        /// </summary>
        public void ScrollToPositionWithOffset(int position, int offset) { FirstPosition = position; }

        public override IParcelable OnSaveInstanceState()
        {
            var state = new Bundle();
            state.PutInt("position", FirstPosition);
            return state;
        }

        public override void OnRestoreInstanceState(IParcelable state)
        {
            if (state is Bundle b) FirstPosition = b.GetInt("position");
        }

        public class LayoutParams : RecyclerView.LayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public bool FullSpan { get; set; }
        }
    }
}

namespace AndroidX.ViewPager.Widget
{
    public abstract class PagerAdapter : Java.Lang.Object
    {
        internal ViewPager Owner { get; set; }
        public abstract int Count { get; }
        public abstract bool IsViewFromObject(Android.Views.View view, Java.Lang.Object @object);
        public virtual Java.Lang.Object InstantiateItem(ViewGroup container, int position) => throw new NotSupportedException("Required method InstantiateItem was not overridden");
        public virtual void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object) => throw new NotSupportedException("Required method DestroyItem was not overridden");
        public virtual Java.Lang.ICharSequence GetPageTitleFormatted(int position) => null;
        public void NotifyDataSetChanged() => Owner?.Refresh();
    }

    // Holds every page of its adapter; CurrentItem is the one shown.
    public class ViewPager : ViewGroup
    {
        PagerAdapter adapter;
        readonly List<Java.Lang.Object> pages = new List<Java.Lang.Object>();
        int current;

        public ViewPager(Context context) : base(context) { }
        public ViewPager(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public PagerAdapter Adapter
        {
            get => adapter;
            set
            {
                if (adapter != null) { DestroyPages(); adapter.Owner = null; }
                adapter = value;
                if (adapter != null) adapter.Owner = this;
                current = 0;
                Refresh();
            }
        }

        public int CurrentItem
        {
            get => current;
            set => current = Math.Max(0, Math.Min(value, (adapter?.Count ?? 1) - 1));
        }

        public string CurrentTitle => adapter?.GetPageTitleFormatted(current)?.ToString();

        void DestroyPages()
        {
            for (int i = 0; i < pages.Count; i++) adapter.DestroyItem(this, i, pages[i]);
            pages.Clear();
        }

        internal void Refresh()
        {
            DestroyPages();
            // Every page is instantiated at once. AndroidX's ViewPager keeps only the current page
            // plus OffscreenPageLimit pages on each side, one by default.
            for (int i = 0; i < (adapter?.Count ?? 0); i++) pages.Add(adapter.InstantiateItem(this, i));
            CurrentItem = current;
        }
    }
}
