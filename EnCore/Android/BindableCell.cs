using Android.Content;
using Android.Views;
using Android.Widget;

namespace EnCore.Presentation
{
    /// <summary> A list cell: holds the view made by CreateContentView() and shows an item of type T in it. </summary>
    public abstract class BindableCell<T> : FrameLayout, IBindableCell
    {
        protected BindableCell(Context context) : base(context)
        {
            Content = CreateContentView();
            AddView(Content);
        }

        public View Content { get; }

        public abstract View CreateContentView();

        public abstract void Bind(T viewModel, ItemPositionEnum itemPosition);

        public void BindItem(object item, ItemPositionEnum position) => Bind((T)item, position);

        /// <summary> Releases the item's binding and the bindings the cell made for it. </summary>
        public void Unbind() => FrameBinder.Unbind(this);
    }
}
