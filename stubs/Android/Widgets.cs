// Stand-in for Android.Widget (text, buttons, images, layouts, lists, spinner, popup menu, toast) of Mono.Android.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Database;
using Android.Graphics;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;

namespace Android.Widget
{
    public enum Orientation { Horizontal = 0, Vertical = 1 }
    public enum ToastLength { Short = 0, Long = 1 }

    public class TextView : View
    {
        string text = "";

        public TextView(Context context) : base(context) { }
        public TextView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public string Text
        {
            get => text;
            set
            {
                value ??= "";
                // In this stub, setting the same text again raises no TextChanged, whereas
                // Android's setText notifies its listeners even when the text is unchanged.
                if (value == text) return;
                var before = text;
                text = value;
                TextChanged?.Invoke(this, new TextChangedEventArgs(value, 0, before.Length, value.Length));
            }
        }

        public string Hint { get; set; }
        public Color TextColor { get; private set; }
        public float TextSize { get; private set; } = 14;
        public Typeface Typeface { get; private set; }
        public TypefaceStyle TypefaceStyle { get; private set; }
        public GravityFlags Gravity { get; set; }
        public InputTypes InputType { get; set; }

        public event EventHandler<TextChangedEventArgs> TextChanged;
        public event EventHandler<EditorActionEventArgs> EditorAction;

        public void SetTextColor(Color color) { TextColor = color; }
        /// <summary>
        /// This stub treats every unit other than Px as dp and scales it by Density. Android scales
        /// sp by the scaled density and gives pt, in and mm their own factors.
        /// </summary>
        public void SetTextSize(ComplexUnitType unit, float size) { TextSize = unit == ComplexUnitType.Px ? size : size * Resources.DisplayMetrics.Density; }
        public void SetTypeface(Typeface typeface, TypefaceStyle style) { Typeface = typeface; TypefaceStyle = style; }
        public void SetWidth(int pixels) { Width = pixels; }

        // The keyboard's action key (Done, Next ...) pressed in this view.
        public bool OnEditorAction(ImeAction action)
        {
            var e = new EditorActionEventArgs(action, null, false);
            EditorAction?.Invoke(this, e);
            return e.Handled;
        }

        public override string ToString() => $"{GetType().Name} \"{text}\"";

        public class EditorActionEventArgs : EventArgs
        {
            public EditorActionEventArgs(ImeAction actionId, KeyEvent e, bool handled) { ActionId = actionId; Event = e; Handled = handled; }
            public ImeAction ActionId { get; }
            public KeyEvent Event { get; }
            public bool Handled { get; set; }
        }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context) { }
        public EditText(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context) { }
        public Button(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class CompoundButton : Button
    {
        bool isChecked;

        public CompoundButton(Context context) : base(context) { }
        public CompoundButton(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public bool Checked
        {
            get => isChecked;
            set
            {
                if (value == isChecked) return;
                isChecked = value;
                CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value));
            }
        }

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        // A tap toggles it before the click listeners run.
        public override bool PerformClick()
        {
            // This stub skips disabled buttons and always returns true, whereas Android toggles
            // the button and returns whether a click listener handled the click.
            if (!Enabled) return false;
            Checked = !Checked;
            base.PerformClick();
            return true;
        }

        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(bool isChecked) { IsChecked = isChecked; }
            public bool IsChecked { get; }
        }
    }

    public class CheckBox : CompoundButton
    {
        public CheckBox(Context context) : base(context) { }
        public CheckBox(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class ImageView : View
    {
        public ImageView(Context context) : base(context) { }
        public ImageView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        // The image shown, kept as its resource id.
        public int ImageResource { get; private set; }
        public void SetImageResource(int resId) { ImageResource = resId; }
        public Android.Graphics.Drawables.Drawable Drawable => ImageResource == 0 ? null : new Android.Graphics.Drawables.Drawable(ImageResource);
    }

    public class ImageButton : ImageView
    {
        public ImageButton(Context context) : base(context) { }
        public ImageButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class ProgressBar : View
    {
        public ProgressBar(Context context) : base(context) { }
        public ProgressBar(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context) { }
        public FrameLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class ScrollView : FrameLayout
    {
        public ScrollView(Context context) : base(context) { }
        public ScrollView(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context) : base(context) { }
        public RelativeLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context) { }
        public LinearLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public LinearLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }

        public Orientation Orientation { get; set; }

        protected internal override ViewGroup.LayoutParams GenerateLayoutParams(int width, int height) => new LayoutParams(width, height);

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(int width, int height, float weight) : base(width, height) { Weight = weight; }
            public float Weight { get; set; }
            public GravityFlags Gravity { get; set; }
        }
    }

    // Adapters: the data behind list views and spinners.
    public interface IAdapter
    {
        int Count { get; }
        Java.Lang.Object GetItem(int position);
        long GetItemId(int position);
        View GetView(int position, View convertView, ViewGroup parent);
        int GetItemViewType(int position);
        int ViewTypeCount { get; }
        void RegisterDataSetObserver(DataSetObserver observer);
        void UnregisterDataSetObserver(DataSetObserver observer);
    }

    public interface IListAdapter : IAdapter { }

    public interface ISpinnerAdapter : IAdapter
    {
        View GetDropDownView(int position, View convertView, ViewGroup parent);
    }

    public abstract class BaseAdapter : Java.Lang.Object, IListAdapter, ISpinnerAdapter
    {
        readonly List<DataSetObserver> observers = new List<DataSetObserver>();

        public abstract int Count { get; }
        public abstract Java.Lang.Object GetItem(int position);
        public abstract long GetItemId(int position);
        public abstract View GetView(int position, View convertView, ViewGroup parent);
        public virtual View GetDropDownView(int position, View convertView, ViewGroup parent) => GetView(position, convertView, parent);
        public virtual int GetItemViewType(int position) => 0;
        public virtual int ViewTypeCount => 1;
        public void RegisterDataSetObserver(DataSetObserver observer) => observers.Add(observer);
        public void UnregisterDataSetObserver(DataSetObserver observer) => observers.Remove(observer);
        public void NotifyDataSetChanged() => observers.ToList().ForEach(o => o.OnChanged());
    }

    public abstract class AdapterView : ViewGroup
    {
        protected AdapterView(Context context) : base(context) { }
        protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public event EventHandler<ItemClickEventArgs> ItemClick;

        public bool PerformItemClick(View view, int position, long id)
        {
            if (ItemClick == null) return false;
            ItemClick(this, new ItemClickEventArgs(this, view, position, id));
            return true;
        }

        public class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }
            public AdapterView Parent { get; }
            public View View { get; }
            public int Position { get; }
            public long Id { get; }
        }

        public class ItemSelectedEventArgs : EventArgs
        {
            public ItemSelectedEventArgs(AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }
            public AdapterView Parent { get; }
            public View View { get; }
            public int Position { get; }
            public long Id { get; }
        }

        protected sealed class Observer : DataSetObserver
        {
            readonly Action changed;
            public Observer(Action changed) { this.changed = changed; }
            public override void OnChanged() => changed();
        }
    }

    // Shows every item of its adapter as a child view (headers first, footers last), reusing views of the same type.
    public class ListView : AdapterView
    {
        readonly List<View> headers = new List<View>(), footers = new List<View>();
        IListAdapter adapter;
        Observer observer;
        View emptyView;

        public ListView(Context context) : base(context) { }
        public ListView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public IListAdapter Adapter
        {
            get => adapter;
            set
            {
                adapter?.UnregisterDataSetObserver(observer);
                adapter = value;
                adapter?.RegisterDataSetObserver(observer = new Observer(Refresh));
                Refresh();
            }
        }

        public View EmptyView
        {
            get => emptyView;
            set { emptyView = value; Refresh(); }
        }

        public int Selector { get; private set; }
        public void SetSelector(int resID) { Selector = resID; }
        public void AddHeaderView(View view) { headers.Add(view); Refresh(); }
        public int HeaderViewsCount => headers.Count;
        public void AddFooterView(View view) { footers.Add(view); Refresh(); }

        // The item views, in order, without headers and footers.
        public IReadOnlyList<View> ItemViews { get; private set; } = new List<View>();

        void Refresh()
        {
            var old = ItemViews;
            var items = new List<View>();
            // This stub builds a view for every adapter item at once, whereas Android's ListView
            // creates views only for the rows on screen and recycles rows that scroll out of view.
            for (int i = 0; i < (adapter?.Count ?? 0); i++)
            {
                var reuse = i < old.Count && adapter.GetItemViewType(i) == old[i].ListItemType ? old[i] : null;
                var view = adapter.GetView(i, reuse, this);
                view.ListItemType = adapter.GetItemViewType(i);
                items.Add(view);
            }
            ItemViews = items;
            RemoveAllViews();
            foreach (var v in headers.Concat(items).Concat(footers))
            {
                if (v.Parent != null) v.Parent.RemoveView(v);
                AddView(v);
            }
            // This stub toggles only the empty view, whereas Android also hides the list while it
            // is empty and shows it again once items arrive.
            if (emptyView != null) emptyView.Visibility = items.Count == 0 ? ViewStates.Visible : ViewStates.Gone;
        }
    }

    public class Spinner : AdapterView
    {
        ISpinnerAdapter adapter;
        Observer observer;

        public Spinner(Context context) : base(context) { }
        public Spinner(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public ISpinnerAdapter Adapter
        {
            get => adapter;
            set
            {
                adapter?.UnregisterDataSetObserver(observer);
                adapter = value;
                adapter?.RegisterDataSetObserver(observer = new Observer(Refresh));
                SelectedItemPosition = adapter == null || adapter.Count == 0 ? -1 : 0;
                Refresh();
                // As on a device, the first selection is reported after layout.
                if (SelectedItemPosition >= 0) Post(() => RaiseSelected());
            }
        }

        public int SelectedItemPosition { get; private set; } = -1;
        public event EventHandler<ItemSelectedEventArgs> ItemSelected;

        public void SetSelection(int position)
        {
            if (adapter == null || position < 0 || position >= adapter.Count || position == SelectedItemPosition) return;
            SelectedItemPosition = position;
            Refresh();
            // This stub raises ItemSelected at once, whereas Android reports a new selection after
            // the next layout.
            RaiseSelected();
        }

        void RaiseSelected()
        {
            if (SelectedItemPosition >= 0 && adapter != null && SelectedItemPosition < adapter.Count)
                ItemSelected?.Invoke(this, new ItemSelectedEventArgs(this, GetChildAt(0), SelectedItemPosition, adapter.GetItemId(SelectedItemPosition)));
        }

        void Refresh()
        {
            var old = GetChildAt(0);
            RemoveAllViews();
            if (adapter != null && SelectedItemPosition >= 0 && SelectedItemPosition < adapter.Count)
                AddView(adapter.GetView(SelectedItemPosition, old, this));
        }
    }

    public class PopupMenu : Java.Lang.Object
    {
        public PopupMenu(Context context, View anchor) { Anchor = anchor; }

        // The popup on screen, for a host to pick from.
        public static PopupMenu Current { get; private set; }

        public View Anchor { get; }
        public IMenu Menu { get; } = new Views.Menu();

        public event EventHandler<MenuItemClickEventArgs> MenuItemClick;
        public event EventHandler<DismissEventArgs> DismissEvent;

        public void Show()
        {
            Current = this;
            Console.WriteLine($"[popup {string.Join(" | ", ((Views.Menu)Menu).Items)}]");
        }

        public void Dismiss()
        {
            if (Current != this) return;
            Current = null;
            DismissEvent?.Invoke(this, new DismissEventArgs(Menu));
        }

        // Picks the item at index, then the popup closes.
        public void PerformItemClick(int index)
        {
            MenuItemClick?.Invoke(this, new MenuItemClickEventArgs(Menu.GetItem(index)));
            Dismiss();
        }

        public class MenuItemClickEventArgs : EventArgs
        {
            public MenuItemClickEventArgs(IMenuItem item) { Item = item; }
            public IMenuItem Item { get; }
            public bool Handled { get; set; } = true;
        }

        public class DismissEventArgs : EventArgs
        {
            public DismissEventArgs(IMenu menu) { Menu = menu; }
            public IMenu Menu { get; }
        }
    }

    public class Toast : Java.Lang.Object
    {
        readonly string text;
        Toast(string text) { this.text = text; }

        // The last toast shown.
        public static string LastText { get; private set; }

        /// <summary>
        /// This stub ignores the context and duration and keeps only the text.
        /// </summary>
        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(text);

        public void Show()
        {
            LastText = text;
            Console.WriteLine($"[toast {text}]");
        }
    }
}
