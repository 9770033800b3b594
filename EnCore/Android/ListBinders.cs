/*
 * Shows a ListFrame<T> in a ListView, a RecyclerView or a LinearLayout. Bind finds the frame's T
 * through ListFrameAccess.Of and builds a ListCells for it. It then subscribes Update to data and
 * extension changes, lets the subclass Attach its adapter, and shows the first rows. Each Update
 * rebuilds the full row list with ListFrameAccess.Rows and hands it to the subclass's Show on the
 * UI thread. ListCells creates views through the frame's IListFrameToListViewAdapter extension,
 * remembers each view's kind and current row, binds items to views and sends clicks to the frame's
 * ItemClick. Unbind detaches the view and clears that state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using EnCore.Presentation.Frames;

namespace EnCore.Presentation.Bindings
{
    /// <summary> A view showing a ListFrame&lt;T&gt;: its rows shown again on each change of the frame. </summary>
    public abstract class ListFrameBinder<TView> : BindingController<TView, Frame>
    {
        /// <summary>
        /// Null when the frame is not a ListFrame&lt;T&gt;, and again after Unbind; Update and
        /// Unbind check it, so such a binder does nothing.
        /// </summary>
        private protected ListCells Cells;

        private protected abstract bool ClickOnCell { get; }

        private protected abstract void Attach();

        private protected abstract void Show(List<ListRow> rows);

        private protected abstract void Detach();

        protected override void Bind()
        {
            var list = ListFrameAccess.Of(Frame);
            if (list == null)
                return;
            Cells = new ListCells(list, View, ClickOnCell);
            // Subscribing first, then Attach, then the first Update means the adapter exists
            // whenever Show runs. Extension changes also rebuild the rows, since cell and header
            // views come from an extension.
            SubscribeOnDataSourceChanged(Frame, Update);
            Frame.ExtentionsChanged += Update;
            Attach();
            Update();
        }

        /// <summary>
        /// The null check sits inside the posted action because Unbind may set Cells to null
        /// between posting and running.
        /// </summary>
        void Update() => RunOnUIThread(() =>
        {
            if (Cells != null)
                Show(Cells.List.Rows());
        });

        protected override void Unbind()
        {
            // Detach runs while Cells is still set, because the LinearLayout binder's Detach uses
            // it; Cells goes null last. base.Unbind runs even when Bind returned early.
            if (Cells != null)
            {
                Frame.ExtentionsChanged -= Update;
                Detach();
                Cells.Clear();
                Cells = null;
            }
            base.Unbind();
        }
    }

    /// <summary> A ListView showing a ListFrame&lt;T&gt;. </summary>
    public class ListViewWithListFrameBinder : ListFrameBinder<ListView>
    {
        RowsAdapter _adapter;

        private protected override bool ClickOnCell => false;

        private protected override void Attach()
        {
            _adapter = new RowsAdapter(Cells);
            var extension = Frame.As<IListFrameToListViewAdapter>();
            // Header and footer views take list positions of their own, which OnItemClick
            // subtracts. They are added before the adapter is set.
            if (extension?.CreateTableHeaderView() is View header)
                View.AddHeaderView(header);
            if (extension?.CreateTableFooterView() is View footer)
                View.AddFooterView(footer);
            View.Adapter = _adapter;
            View.ItemClick += OnItemClick;
        }

        void OnItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // Maps the tapped position back to a row. Example: with one header view, position 3
            // gives row 2. Tapping the header view gives -1, and a footer gives an index past the
            // end; ElementAtOrDefault turns both into null, which is ignored just like a section
            // header row.
            var row = _adapter?.Rows.ElementAtOrDefault(e.Position - View.HeaderViewsCount);
            if (row != null && !row.IsHeader)
                Cells.List.Click(row.Item);
        }

        private protected override void Show(List<ListRow> rows)
        {
            _adapter.Rows = rows;
            _adapter.NotifyDataSetChanged();
        }

        private protected override void Detach()
        {
            View.ItemClick -= OnItemClick;
            View.Adapter = null;
            _adapter = null;
        }

        class RowsAdapter : BaseAdapter
        {
            readonly ListCells _cells;

            public RowsAdapter(ListCells cells)
            {
                _cells = cells;
            }

            public List<ListRow> Rows { get; set; } = new List<ListRow>();

            public override int Count => Rows.Count;

            public override global::Java.Lang.Object GetItem(int position) => null;

            public override long GetItemId(int position) => position;

            public override View GetView(int position, View convertView, ViewGroup parent) => _cells.GetView(Rows[position], convertView);
        }
    }

    /// <summary> A RecyclerView showing a ListFrame&lt;T&gt;. </summary>
    public class RecyclerViewWithListFrameBinder : ListFrameBinder<RecyclerView>
    {
        RowsAdapter _adapter;

        private protected override bool ClickOnCell => true;

        private protected override void Attach()
        {
            _adapter = new RowsAdapter(Cells);
            // A layout manager already set in XML or code is kept; only a missing one becomes a
            // single vertical column.
            if (View.GetLayoutManager() == null)
                View.SetLayoutManager(new StaggeredGridLayoutManager(1, StaggeredGridLayoutManager.Vertical));
            View.SetAdapter(_adapter);
        }

        private protected override void Show(List<ListRow> rows)
        {
            _adapter.Rows = rows;
            _adapter.NotifyDataSetChanged();
        }

        private protected override void Detach()
        {
            View.SetAdapter(null);
            _adapter = null;
        }

        class RowsAdapter : RecyclerView.Adapter
        {
            readonly ListCells _cells;
            readonly List<ListRow> _kindSamples = new List<ListRow>();

            public RowsAdapter(ListCells cells)
            {
                _cells = cells;
            }

            public List<ListRow> Rows { get; set; } = new List<ListRow>();

            public override int ItemCount => Rows.Count;

            // A view type per kind of view (cell style or section), with the first row of that kind to make it from
            public override int GetItemViewType(int position)
            {
                // The index of a kind's first sample row is its view type, and samples are never
                // removed, so types stay stable across updates. Example: rows [header A, item of
                // style x, item of style x, header B] give types 0, 1, 1, 2. Headers of different
                // categories never share a type.
                var kind = _cells.KindOf(Rows[position]);
                var type = _kindSamples.FindIndex(x => _cells.KindOf(x) == kind);
                if (type >= 0)
                    return type;
                _kindSamples.Add(Rows[position]);
                return _kindSamples.Count - 1;
            }

            /// <summary>
            /// RecyclerView asks only for types that GetItemViewType returned, so the sample
            /// exists. The view is built from the sample, and the real row is bound in
            /// OnBindViewHolder.
            /// </summary>
            public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType) => new Holder(_cells.Create(_kindSamples[viewType]));

            public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position) => _cells.Bind(holder.ItemView, Rows[position]);
        }

        class Holder : RecyclerView.ViewHolder
        {
            public Holder(View view) : base(view)
            {
            }
        }
    }

    /// <summary> A LinearLayout showing a ListFrame&lt;T&gt;: a child view per row, made again on each change. </summary>
    public class ListFrameWithLinearLayoutViewBinder : ListFrameBinder<LinearLayout>
    {
        private protected override bool ClickOnCell => true;

        private protected override void Attach()
        {
        }

        private protected override void Show(List<ListRow> rows)
        {
            // Every Show removes all children and creates new ones, with no view reuse; rows whose
            // view cannot be created are left out.
            Detach();
            foreach (var row in rows)
            {
                var view = Cells.GetView(row, null);
                if (view != null)
                    View.AddView(view);
            }
        }

        private protected override void Detach()
        {
            // Children are unbound before removal so the bindings made for their items are
            // released; Cells.Clear then forgets the removed views.
            for (var i = 0; i < View.ChildCount; i++)
                FrameBinder.Unbind(View.GetChildAt(i));
            View.RemoveAllViews();
            Cells.Clear();
        }
    }

    /// <summary> A row of a list: a section header, or an item at its position in its section. </summary>
    internal class ListRow
    {
        public object Item;
        public string Category;
        public bool IsHeader;
        public ItemPositionEnum Position;
    }

    /// <summary> A ListFrame&lt;T&gt; seen without its T. </summary>
    internal abstract class ListFrameAccess
    {
        public static ListFrameAccess Of(object frame)
        {
            // Walks the base types, so a subclass of ListFrame<T> is found too; any other frame,
            // or null, gives null and the binder shows nothing.
            for (var type = frame?.GetType(); type != null; type = type.BaseType)
                if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(ListFrame<>))
                    return (ListFrameAccess)Activator.CreateInstance(typeof(ListFrameAccess<>).MakeGenericType(type.GetGenericArguments()), frame);
            return null;
        }

        public abstract IListFrameToListViewAdapter Adapter { get; }

        protected abstract IEnumerable Items { get; }

        protected abstract bool HasCategories { get; }

        public abstract string CategoryOf(object item);

        public abstract string StyleTypeOf(object item);

        public abstract void Click(object item);

        /// <summary> The items grouped into sections by category, each section after its header if the adapter makes headers. </summary>
        public List<ListRow> Rows()
        {
            var rows = new List<ListRow>();
            // No cell factory on the adapter extension, or a null data source, means no rows.
            if (Adapter?.CreateCellViewFunc == null || Items == null)
                return rows;
            var items = Items.Cast<object>().ToList();
            // GroupBy keeps categories in first-seen order and items in their original order.
            // Example: items p, q, r in categories A, B, A give sections A [p, r] and B [q].
            // Without categories there is one section, with a null category.
            var sections = HasCategories ? items.GroupBy(CategoryOf).Select(x => (x.Key, x.ToList())) : new[] { ((string)null, items) };
            foreach (var (category, sectionItems) in sections)
            {
                if (HasCategories && Adapter.CreateSectionHeaderViewFunc != null)
                    rows.Add(new ListRow { Category = category, IsHeader = true });
                for (var i = 0; i < sectionItems.Count; i++)
                    rows.Add(new ListRow { Item = sectionItems[i], Category = category, Position = PositionOf(i, sectionItems.Count) });
            }
            return rows;
        }

        /// <summary>
        /// Example: sections of 1, 2 and 4 items give Singular; First, Last; and First, Middle,
        /// Middle, Last. LastAndFirst and Center are never produced here.
        /// </summary>
        static ItemPositionEnum PositionOf(int index, int count) =>
            count == 1 ? ItemPositionEnum.Singular : index == 0 ? ItemPositionEnum.First : index == count - 1 ? ItemPositionEnum.Last : ItemPositionEnum.Middle;
    }

    internal class ListFrameAccess<T> : ListFrameAccess
    {
        readonly ListFrame<T> _frame;

        public ListFrameAccess(ListFrame<T> frame)
        {
            _frame = frame;
        }

        public override IListFrameToListViewAdapter Adapter => _frame.As<IListFrameToListViewAdapter>();

        protected override IEnumerable Items => _frame.DataSource;

        protected override bool HasCategories => _frame.GetItemCategory != null;

        public override string CategoryOf(object item) => _frame.GetItemCategory?.Invoke((T)item);

        public override string StyleTypeOf(object item) => _frame.GetItemStyleType?.Invoke((T)item);

        public override void Click(object item) => _frame.ItemClick?.Invoke((T)item);
    }

    /// <summary>
    /// Makes and binds the views of a list's rows: a cell is bound to its item (owned by the list view, so the list's
    /// unbinding releases it), then shown by IBindableCell.BindItem; a click on it (or on the list's item) is the list's ItemClick.
    /// </summary>
    internal class ListCells
    {
        readonly object _owner;
        readonly bool _clickOnCell;
        readonly Dictionary<View, string> _kinds = new Dictionary<View, string>(ReferenceEqualityComparer.Instance);
        readonly Dictionary<View, ListRow> _rows = new Dictionary<View, ListRow>(ReferenceEqualityComparer.Instance);

        public ListCells(ListFrameAccess list, object owner, bool clickOnCell)
        {
            List = list;
            _owner = owner;
            _clickOnCell = clickOnCell;
        }

        public ListFrameAccess List { get; }

        /// <summary>
        /// Header kinds include the category, and items with a null style type all share the kind
        /// "cell:".
        /// </summary>
        public string KindOf(ListRow row) => row.IsHeader ? "header:" + row.Category : "cell:" + List.StyleTypeOf(row.Item);

        public View GetView(ListRow row, View reusable)
        {
            // A reusable view is kept only if this instance created it for the same kind of row.
            // Otherwise a new view is created, and it can be null.
            var view = reusable != null && _kinds.TryGetValue(reusable, out var kind) && kind == KindOf(row) ? reusable : Create(row);
            if (view != null)
                Bind(view, row);
            return view;
        }

        public View Create(ListRow row)
        {
            var view = row.IsHeader ? List.Adapter?.CreateSectionHeaderView(row.Category) : List.Adapter?.CreateCellView(List.StyleTypeOf(row.Item));
            if (view == null)
                return null;
            _kinds[view] = KindOf(row);
            // The handler reads the row the view shows at click time rather than capturing this
            // row, because a reused view shows other items later.
            if (_clickOnCell && !row.IsHeader)
                view.Click += (sender, e) =>
                {
                    if (_rows.TryGetValue(view, out var shown))
                        List.Click(shown.Item);
                };
            return view;
        }

        public void Bind(View view, ListRow row)
        {
            _rows[view] = row;
            if (row.IsHeader)
            {
                List.Adapter?.BindSectionHeaderView(view, row.Category);
                return;
            }
            // Header rows return above with no frame binding. Item rows get the frame binding
            // first, then BindItem receives the item's position within its section.
            FrameBinder.Bind(view, row.Item, _owner);
            (view as IBindableCell)?.BindItem(row.Item, row.Position);
        }

        public void Clear()
        {
            _kinds.Clear();
            _rows.Clear();
        }
    }
}
