/*
 * Binds views to frames. FrameBinder.Bind records a Binding for the view in a weak table and links
 * it as a child of an owner that is itself bound. It then creates a new controller for each
 * registered type whose BindingController<TView,TFrame> arguments accept the view and the frame,
 * and calls Bind on each. Each controller keeps undo actions for its Subscribe* calls and runs
 * them in Unbind. FrameBinder.Unbind removes the view's record, unbinds its children, and then
 * unbinds its own controllers in reverse creation order.
 */
using global::System;
using global::System.Collections.Generic;
using global::System.Collections.Specialized;
using global::System.ComponentModel;
using global::System.Linq;
using global::System.Reflection;
using global::System.Runtime.CompilerServices;

namespace EnCore.Presentation
{
    internal interface IBindingController
    {
        void Bind(object view, object frame);

        void Unbind();
    }

    /// <summary>
    /// Logic that joins a view of type TView and a frame of type TFrame. FrameBinder creates one for each binding
    /// whose view and frame fit the type arguments; every Subscribe* registration is undone on Unbind.
    /// </summary>
    public abstract class BindingController<TView, TFrame> : IBindingController
    {
        /// <summary>
        /// Undo actions, one per subscription. Unbind takes a snapshot and clears the list under
        /// the lock, then runs the actions outside it.
        /// </summary>
        readonly List<Action> _subscriptions = new List<Action>();

        protected TView View { get; private set; }

        protected TFrame Frame { get; private set; }

        void IBindingController.Bind(object view, object frame)
        {
            // FrameBinder creates a controller only when both casts fit, so these casts succeed
            // there.
            View = (TView)view;
            Frame = (TFrame)frame;
            Bind();
        }

        void IBindingController.Unbind() => Unbind();

        protected abstract void Bind();

        /// <summary>
        /// Overrides must call base.Unbind, or their subscriptions stay attached.
        /// </summary>
        protected virtual void Unbind()
        {
            Action[] subscriptions;
            lock (_subscriptions)
            {
                // Because the list is emptied here, a second Unbind finds nothing to undo.
                subscriptions = _subscriptions.ToArray();
                _subscriptions.Clear();
            }
            foreach (var unsubscribe in subscriptions)
                unsubscribe();
        }

        void AddSubscription(Action unsubscribe)
        {
            lock (_subscriptions)
                _subscriptions.Add(unsubscribe);
        }

        protected void SubscribeOnPropertyChanged(INotifyPropertyChanged source, string propertyName, Action handler)
        {
            SubscribeOnPropertyChanged(source, name =>
            {
                if (name == propertyName)
                    handler();
            });
        }

        protected void SubscribeOnPropertyChanged(INotifyPropertyChanged source, Action<string> handler)
        {
            // A null source subscribes nothing and leaves no undo action.
            if (source == null)
                return;
            PropertyChangedEventHandler onChanged = (sender, e) => handler(e.PropertyName);
            source.PropertyChanged += onChanged;
            AddSubscription(() => source.PropertyChanged -= onChanged);
        }

        /// <summary> Fires when the frame's Value changes, or the items of a list frame's DataSource (not its replacement: a search replaces it with what it found). </summary>
        protected void SubscribeOnValueChanged(INotifyPropertyChanged frame, Action handler)
        {
            // DataSource is read once, now. A DataSource that is not INotifyCollectionChanged
            // subscribes nothing.
            if (frame != null && frame.GetType().GetProperty("DataSource") != null)
                SubscribeOnCollectionChanged(frame.GetType().GetProperty("DataSource").GetValue(frame) as INotifyCollectionChanged, handler);
            else
                SubscribeOnPropertyChanged(frame, "Value", handler);
        }

        /// <summary> Fires when the list frame's DataSource is replaced and when its items change. </summary>
        protected void SubscribeOnDataSourceChanged(INotifyPropertyChanged listFrame, Action handler)
        {
            if (listFrame == null)
                return;
            var property = listFrame.GetType().GetProperty("DataSource");
            // Holds the collection being watched, so Attach can move the handler off the old one.
            INotifyCollectionChanged current = null;
            NotifyCollectionChangedEventHandler onItems = (sender, e) => handler();

            // Example: when DataSource goes from A to B, onItems is removed from A and added to B,
            // so only one collection ever feeds the handler.
            void Attach()
            {
                if (current != null)
                    current.CollectionChanged -= onItems;
                current = property.GetValue(listFrame) as INotifyCollectionChanged;
                if (current != null)
                    current.CollectionChanged += onItems;
            }

            Attach();
            // Reattaches before calling handler, so changes to the new collection are caught, then
            // calls handler once for the replacement itself.
            SubscribeOnPropertyChanged(listFrame, "DataSource", () =>
            {
                Attach();
                handler();
            });
            // Detaches from whichever collection is current at unbind time, not necessarily the
            // first one attached.
            AddSubscription(() =>
            {
                if (current != null)
                    current.CollectionChanged -= onItems;
            });
        }

        protected void SubscribeOnCollectionChanged(INotifyCollectionChanged collection, Action handler)
        {
            if (collection == null)
                return;
            NotifyCollectionChangedEventHandler onChanged = (sender, e) => handler();
            collection.CollectionChanged += onChanged;
            AddSubscription(() => collection.CollectionChanged -= onChanged);
        }

        protected void RunOnUIThread(Action action) => Dispatcher.RunOnMainThread(action);
    }

    /// <summary> A controller of a frame, whatever view shows it. </summary>
    public abstract class FrameController<TFrame> : BindingController<object, TFrame>
    {
    }

    /// <summary> Joins views and frames through the registered controllers. </summary>
    public static class FrameBinder
    {
        class Binding
        {
            public object Frame;
            public List<IBindingController> Controllers = new List<IBindingController>();
            public List<object> Children = new List<object>();
        }

        /// <summary>
        /// ConditionalWeakTable matches keys by reference and does not keep views alive.
        /// </summary>
        static readonly ConditionalWeakTable<object, Binding> Bindings = new ConditionalWeakTable<object, Binding>();

        /// <summary>
        /// Forgets every binding without calling Unbind on any controller or child.
        /// </summary>
        internal static void Reset() => Bindings.Clear();

        public static bool IsViewBinded(object view) => view != null && Bindings.TryGetValue(view, out _);

        /// <summary> The frame that the view is bound to, or null. </summary>
        public static object GetFrame(object view) => view != null && Bindings.TryGetValue(view, out var binding) ? binding.Frame : null;

        public static void Bind(object view, object frame) => Bind(view, frame, null);

        /// <summary> Binds the view to the frame; with an owner, the binding is undone when the owner is unbound. </summary>
        public static void Bind(object view, object frame, object owner)
        {
            // A null view or frame does nothing. Use Unbind to clear a binding.
            if (view == null || frame == null)
                return;
            // Rebinding a bound view first unbinds it along with its children.
            if (IsViewBinded(view))
                Unbind(view);

            var binding = new Binding { Frame = frame };
            // The record goes in before any controller binds, so IsViewBinded(view) is already
            // true inside controller Bind methods, and child bindings made there can name this
            // view as owner.
            Bindings.AddOrUpdate(view, binding);
            // An owner that is not bound is ignored. The Contains check keeps a view from being
            // listed twice.
            if (owner != null && Bindings.TryGetValue(owner, out var ownerBinding))
                lock (ownerBinding.Children)
                    if (!ownerBinding.Children.Contains(view))
                        ownerBinding.Children.Add(view);

            // Controllers are created and bound one at a time in order. If one throws, later ones
            // are not created and earlier ones stay bound.
            foreach (var factory in ControllersFor(view.GetType(), frame.GetType()))
            {
                var controller = (IBindingController)factory();
                binding.Controllers.Add(controller);
                controller.Bind(view, frame);
            }
        }

        public static void Unbind(object view)
        {
            if (view == null || !Bindings.TryGetValue(view, out var binding))
                return;
            // Removed first, so a repeated Unbind of this view returns at once.
            Bindings.Remove(view);

            object[] children;
            lock (binding.Children)
                children = binding.Children.ToArray();
            // Children are unbound before this view's controllers, which run in reverse of the
            // order they were bound.
            foreach (var child in children)
                Unbind(child);
            foreach (var controller in Enumerable.Reverse(binding.Controllers))
                controller.Unbind();
        }

        static IEnumerable<Func<object>> ControllersFor(Type viewType, Type frameType)
        {
            (Type Type, Func<object> Factory)[] registered;
            lock (Bootstrapper.Controllers)
                registered = Bootstrapper.Controllers.ToArray();

            // The optional IControllerFilter is looked up on every call and can veto any fitting
            // controller.
            var filter = Bootstrapper.Services.Contains(typeof(IControllerFilter)) ? (IControllerFilter)Bootstrapper.Services.Get(typeof(IControllerFilter)) : null;

            return registered
                .Where(x => Fits(x.Type, viewType, frameType))
                .Where(x => filter == null || !filter.Skip(x.Type, viewType, frameType))
                .OrderBy(x => x.Type.GetCustomAttribute<RunsBeforeAllAttribute>() != null ? 0 : x.Type.GetCustomAttribute<RunsAfterAllAttribute>() != null ? 2 : 1)
                .Select(x => x.Factory);
        }

        static bool Fits(Type controllerType, Type viewType, Type frameType)
        {
            // Walks base types to the closed BindingController. TextViewWithTextFrameBinder gives
            // (TextView, ITextFrame), and FrameController<T> gives object as the view type, so it
            // fits any view.
            for (var type = controllerType; type != null; type = type.BaseType)
            {
                if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(BindingController<,>))
                {
                    var arguments = type.GetGenericArguments();
                    return arguments[0].IsAssignableFrom(viewType) && arguments[1].IsAssignableFrom(frameType);
                }
            }
            // A type not derived from BindingController<,> never fits.
            return false;
        }
    }
}
