/*
 * Extension methods that attach Android helpers to frames through ExtendBy. One is a
 * ListFrameToListViewAdapter that holds the delegates a list view uses to make cells, section
 * headers and table header and footer views. The other is a ManualVisibility callback, which
 * ViewWithFrameBinder looks up with As<ManualVisibility>() and uses in place of setting
 * Visibility. The adapter forwards each call to its matching delegate.
 */
using System;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using EnCore.Presentation.Bindings;
using EnCore.Presentation.Frames;

namespace EnCore.Presentation
{
    public static class AndroidFrameExtensions
    {
        /// <summary> Tells the list views that show the frame how to make its cells and section headers. </summary>
        public static ListFrame<T> WithAdapter<T>(this ListFrame<T> frame, Action<IListFrameToListViewAdapter> configure)
        {
            // configure fills the delegates before ExtendBy attaches the adapter, so if configure
            // throws, the frame gets no adapter.
            var adapter = new ListFrameToListViewAdapter();
            configure(adapter);
            // The type argument is the interface, given explicitly, rather than being inferred as
            // ListFrameToListViewAdapter.
            frame.ExtendBy<IListFrameToListViewAdapter>(adapter);
            return frame;
        }

        /// <summary>
        /// The view argument is not used. This overload only forwards to the frame's WithAdapter,
        /// so the adapter goes on the frame, not on the RecyclerView, and nothing is returned.
        /// </summary>
        public static void WithAdapter<T>(this RecyclerView view, ListFrame<T> frame, Action<IListFrameToListViewAdapter> configure) => frame.WithAdapter(configure);

        /// <summary> The view binder calls apply(view, visible) instead of setting the view's Visibility. </summary>
        public static TFrame InjectManualControlledVisibility<TFrame>(this TFrame frame, Action<View, bool> apply) where TFrame : Frame
        {
            // The type argument is inferred as ManualVisibility, which is the type
            // ViewWithFrameBinder asks for with As<ManualVisibility>().
            frame.ExtendBy(new ManualVisibility(apply));
            return frame;
        }
    }

    /// <summary>
    /// Wraps the callback in its own type so it can be attached to a frame and found on it by that
    /// type.
    /// </summary>
    internal class ManualVisibility
    {
        public ManualVisibility(Action<View, bool> apply)
        {
            Apply = apply;
        }

        public Action<View, bool> Apply { get; }
    }
}

namespace EnCore.Presentation.Bindings
{
    /// <summary>
    /// The style type or category string is passed unchanged to the matching delegate.
    /// </summary>
    public interface IListFrameToListViewAdapter
    {
        Func<string, View> CreateCellViewFunc { get; set; }

        Func<string, View> CreateSectionHeaderViewFunc { get; set; }

        Func<View> CreateTableHeaderViewFunc { get; set; }

        Func<View> CreateTableFooterViewFunc { get; set; }

        Action<View, string> BindSectionHeaderViewAction { get; set; }

        View CreateCellView(string styleType);

        View CreateSectionHeaderView(string category);

        View CreateTableHeaderView();

        View CreateTableFooterView();

        void BindSectionHeaderView(View view, string category);
    }

    public class ListFrameToListViewAdapter : IListFrameToListViewAdapter
    {
        public Func<string, View> CreateCellViewFunc { get; set; }

        public Func<string, View> CreateSectionHeaderViewFunc { get; set; }

        public Func<View> CreateTableHeaderViewFunc { get; set; }

        public Func<View> CreateTableFooterViewFunc { get; set; }

        public Action<View, string> BindSectionHeaderViewAction { get; set; }

        /// <summary>
        /// Each Create method returns null when its delegate is unset, and BindSectionHeaderView
        /// then does nothing.
        /// </summary>
        public View CreateCellView(string styleType) => CreateCellViewFunc?.Invoke(styleType);

        public View CreateSectionHeaderView(string category) => CreateSectionHeaderViewFunc?.Invoke(category);

        public View CreateTableHeaderView() => CreateTableHeaderViewFunc?.Invoke();

        public View CreateTableFooterView() => CreateTableFooterViewFunc?.Invoke();

        public void BindSectionHeaderView(View view, string category) => BindSectionHeaderViewAction?.Invoke(view, category);
    }
}
