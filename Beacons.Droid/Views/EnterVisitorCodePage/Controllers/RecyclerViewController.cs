/*
 * Shows the view model's PossibleCodesItems list in the codes RecyclerView as a vertical staggered
 * grid with four columns. Each data-source change builds a new layout manager and a new adapter,
 * and carries the saved scroll state over from the previous layout manager. The adapter flattens
 * the list into one sequence of rows: an optional table header, then the items, either as given or
 * sorted and grouped by category with a section header before each group, then an optional table
 * footer. Headers and footers span all four columns. Visibility and enabled state follow the list
 * frame's State, and the layout manager's IsScrollable flag lets another controller lock vertical
 * scrolling.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Beacons.Core.ViewModels.EnterVisitorCodePage;
using Android.Animation;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using AndroidX.RecyclerView.Widget;
using Android.Views;
using EnCore.Presentation;
using EnCore.Presentation.Bindings;
using EnCore.Presentation.Frames;
using System.Linq;

namespace Beacons.Droid.Views.EnterVisitorCodePage.Controllers
{
	public class RecyclerViewController : BindingController<EnterVisitorCodeActivity, EnterVisitorCodePageVM>
	{
		/// <summary>
		/// Null when the controller has no View; the handlers check this before touching the list.
		/// </summary>
		RecyclerView RecyclerView => View?.CodesRecyclerView;
		TableHeaderView _tableHeader;
		TableFooterView _tableFooter;

		protected override void Bind()
		{
			Frame.PossibleCodesItems.ExtentionsChanged += ListExtentionsChanged;
			ListExtentionsChanged();
			SubscribeOnDataSourceChanged(Frame.PossibleCodesItems, OnDataSourceChanged);
			OnDataSourceChanged();
			SubscribeOnPropertyChanged(Frame.PossibleCodesItems, nameof(Frame.PossibleCodesItems.State), OnStateChanged);
			OnStateChanged();
		}

		void ListExtentionsChanged()
		{
			var adaptation = Frame.PossibleCodesItems.As<IListFrameToListViewAdapter>();
			if (adaptation != null)
			{
				// Header and footer views come from the list's adapter extension and are created
				// once; if either is missing, both are made again. An extension change after both
				// exist does not replace them.
				if (_tableHeader == null || _tableFooter == null)
				{
					_tableHeader = new TableHeaderView(adaptation.CreateTableHeaderView());
					_tableFooter = new TableFooterView(adaptation.CreateTableFooterView());
				}
			}
		}

		void OnStateChanged()
		{
			if (RecyclerView == null)
			{
				return;
			}

			RecyclerView.Visibility = Frame.PossibleCodesItems.IsVisible() ? ViewStates.Visible : ViewStates.Gone;
			RecyclerView.Enabled = Frame.PossibleCodesItems.IsEnabled();
		}

		CustomStaggeredGridLayoutManager _layoutManager;

		void OnDataSourceChanged()
		{
			if (RecyclerView == null)
			{
				return;
			}
			// The layout manager and the adapter are replaced on the UI thread.
			RunOnUIThread(() => {
												Android.OS.IParcelable _state = null;
												if (_layoutManager != null) {
													// Saves the old grid's scroll state before it is
													// discarded, so the new grid can restore the same
													// position.
													_state = _layoutManager.OnSaveInstanceState();
												}
												// A fresh instance starts with IsScrollable true,
												// whatever the previous one was set to.
												_layoutManager = new CustomStaggeredGridLayoutManager(4, StaggeredGridLayoutManager.Vertical);
												// Lets the grid move items between columns to close
												// gaps.
												_layoutManager.GapStrategy = StaggeredGridLayoutManager.GapHandlingMoveItemsBetweenSpans;
												if (_state != null) {
													_layoutManager.OnRestoreInstanceState(_state);
												}
				            RecyclerView.SetLayoutManager(_layoutManager);
				            // Passing true removes and recycles the views of the old adapter
				            // instead of keeping them.
				            RecyclerView.SwapAdapter(new MyAdapter(this), true);
			            });
			
		}

		protected override void Unbind()
		{
			Frame.PossibleCodesItems.ExtentionsChanged -= ListExtentionsChanged;
			base.Unbind();
		}

		/// <summary>
		/// Wraps the single header view so the adapter can tell it apart from data items in its row
		/// list; TableFooterView does the same for the footer.
		/// </summary>
		private class TableHeaderView
		{
			public View View { get; private set; }

			public TableHeaderView(View view)
			{
				View = view;
			}
		}

		private class TableFooterView
		{
			public View View { get; private set; }

			public TableFooterView(View view)
			{
				View = view;
			}
		}

		/// <summary>
		/// Grid layout manager whose vertical scrolling can be switched off through IsScrollable,
		/// which CanScrollVertically reports.
		/// </summary>
		public class CustomStaggeredGridLayoutManager : StaggeredGridLayoutManager {
			public bool IsScrollable { get; set; } = true;

			/// <summary>
			/// The handle constructor is the one the Android runtime uses to wrap an existing Java
			/// object.
			/// </summary>
			public CustomStaggeredGridLayoutManager(IntPtr handle, JniHandleOwnership ownership) : base(handle, ownership)
			{
			}

			public CustomStaggeredGridLayoutManager(Context context, Android.Util.IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
			{
			}

			public CustomStaggeredGridLayoutManager(int spanCount, int orientation) : base(spanCount, orientation)
			{
			}

			public override bool CanScrollVertically()
			{
				return IsScrollable;
			}
		}

		private class MyAdapter : RecyclerView.Adapter
		{
			readonly IListFrameToListViewAdapter _adapter;
			readonly List<object> _items;
			readonly RecyclerViewController _controller;

			public MyAdapter(RecyclerViewController controller)
			{
				_controller = controller;
				var items = controller.Frame.PossibleCodesItems;
				_adapter = items.As<IListFrameToListViewAdapter>();

				_items = new List<object>();
				if (controller._tableHeader != null) {
					_items.Add(controller._tableHeader);
				}
				// Without a category function the items keep their data-source order. Otherwise
				// they are sorted by category and grouped, and GroupBy keeps the sorted order, so
				// items in categories B, A, A give: section A, the two A items, section B, the B
				// item.
				if (items.GetItemCategory == null)
				{
					_items.AddRange(items.DataSource);
				}
				else 
				{
					foreach (var items1 in items.DataSource.OrderBy(x => items.GetItemCategory(x)).ToList().GroupBy(x=>items.GetItemCategory(x)).ToList())
					{
							// Each group's category is read from its first item and stored in a
							// section-header marker row.
							_items.Add(new TableSectionHeaderView(items.GetItemCategory(items1.FirstOrDefault())));
							_items.AddRange(items1.Select(x => x).ToList());
					}
				}
				if (controller._tableFooter != null) {
					_items.Add(controller._tableFooter);
				}
			}

			public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
			{
				View view = null;

				switch ((ViewType)viewType)
				{
					case ViewType.SectionHeader:
						// Section headers and the table header and footer get full-width,
						// content-height grid layout parameters; cell views keep the parameters
						// they were created with.
						view = _adapter?.CreateSectionHeaderView("default");
						view.LayoutParameters = new StaggeredGridLayoutManager.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
						break;
					case ViewType.TableHeader:
						// Header and footer rows reuse the one view created in
						// ListExtentionsChanged rather than a new view per holder.
						view = _controller._tableHeader.View;
						view.LayoutParameters = new StaggeredGridLayoutManager.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
						break;
					case ViewType.TableFooter:
						view = _controller._tableFooter.View;
						view.LayoutParameters = new StaggeredGridLayoutManager.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
						break;
					case ViewType.Cell:
						view = _adapter?.CreateCellView("default");
						break;
				}
				var vh = new MyViewHolder(view);
				return vh;
			}

			public override int GetItemViewType(int position)
			{
				// Any item that is not one of the three marker types is treated as a data cell.
				var item = _items[position];
				var type = ViewType.Cell;
				if (item is TableSectionHeaderView){
					type = ViewType.SectionHeader;
				} else if (item is TableHeaderView) {
					type = ViewType.TableHeader;
				} else if (item is TableFooterView) {
					type = ViewType.TableFooter;
				}
				return (int)type;
			}

			public override void OnBindViewHolder(RecyclerView.ViewHolder viewHolder, int position)
			{
				var item =_items[position];
				var vh = viewHolder as MyViewHolder;

				// Section headers are bound from their category alone.
				if (item is TableSectionHeaderView)
				{
					_adapter?.BindSectionHeaderView(vh.CellView, (_items[position] as TableSectionHeaderView).Category);
				}
				else if (vh.CellView is IBindableCell)
				{
					// A recycled cell may still be bound to its previous item, so it is unbound
					// first; then it is bound to the new item, always with the Center position.
					if (FrameBinder.IsViewBinded(vh.CellView))
					{
						(vh.CellView as IBindableCell).Unbind();
						vh.CellView.UnbindViewAndChildren();
					}
					vh.CellView.BindFrame(_items[position]);
					(vh.CellView as IBindableCell).BindItem(_items[position], ItemPositionEnum.Center);
				}

				// FullSpan stretches header, footer and section rows across all four columns;
				// layout parameters of any other type are left as they are.
				if (item is TableSectionHeaderView || item is TableHeaderView || item is TableFooterView)
				{
					var l = vh.ItemView.LayoutParameters;
					if (l is StaggeredGridLayoutManager.LayoutParams)
					{
						var lm = (StaggeredGridLayoutManager.LayoutParams)l;
						lm.FullSpan = true;
						vh.ItemView.LayoutParameters = lm;
					}
				}
			}

			public override int ItemCount => _items.Count;

			/// <summary>
			/// These values are the int view types handed to the RecyclerView.
			/// </summary>
			enum ViewType
			{
				SectionHeader,
				Cell,
				TableHeader,
				TableFooter
			}

			private class TableSectionHeaderView
			{
				public string Category { get; private set; }

				public TableSectionHeaderView(string category)
				{
					Category = category;
				}
			}
		}

		class MyViewHolder : RecyclerView.ViewHolder
		{
			/// <summary>
			/// Same view as the holder's ItemView.
			/// </summary>
			public View CellView { get; set; }
			public MyViewHolder(View v) : base(v)
			{
				CellView = v;
			}
		}
	}
}
