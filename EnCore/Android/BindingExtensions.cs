using Android.App;
using Android.Views;
using EnCore.Presentation;

// The tree binds views from files that import no EnCore namespace, so these live in the global namespace.
public static class EnCoreAndroidBindingExtensions
{
    public static void BindFrame(this View view, object frame) => FrameBinder.Bind(view, frame, OwnerOf(view));

    public static void BindFrame(this Activity activity, View view, object frame) => FrameBinder.Bind(view, frame, activity);

    public static void BindFrameToChildView(this Activity activity, int viewId, object frame) => FrameBinder.Bind(activity.FindViewById(viewId), frame, activity);

    public static void BindFrameToChildView(this View view, int viewId, object frame) => FrameBinder.Bind(view.FindViewById(viewId), frame, FrameBinder.IsViewBinded(view) ? view : OwnerOf(view));

    public static void UnbindFrame(this View view) => FrameBinder.Unbind(view);

    /// <summary> The nearest bound parent of the view, else its context (the activity): unbinding the owner unbinds the view. </summary>
    static object OwnerOf(View view)
    {
        for (var parent = view?.Parent as View; parent != null; parent = parent.Parent as View)
            if (FrameBinder.IsViewBinded(parent))
                return parent;
        return view?.Context;
    }
}
