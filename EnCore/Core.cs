/*
 * Bootstrapper.Run records the main synchronization context and empties the service registry, the
 * controller list and FrameBinder's bindings. It then lets every module register through a
 * CompositionBatch before any module starts. Services are kept in ServiceRegistry as factories,
 * and each one's single instance is created on the first Get. Controllers are kept as (type,
 * factory) pairs that FrameBinder filters for each binding. Dispatcher posts work to the recorded
 * context, and the EnCore.Timer timers use it so their actions run on the main thread.
 */
using global::System;
using global::System.Collections.Generic;
using global::System.Linq;
using global::System.Threading;

namespace EnCore
{
    /// <summary> A part of the program: registers its services and controllers, then starts. </summary>
    public abstract class Module
    {
        public virtual void RegisterServices(ICompositionBatch batch)
        {
        }

        public virtual void Start()
        {
        }
    }

    public interface ICompositionBatch
    {
        /// <summary> A service, created once on its first Service&lt;T&gt;.GetInstance(). </summary>
        void Register<T>(Func<T> factory);

        /// <summary> A controller, created anew for each binding of a view and a frame that fit its type arguments. </summary>
        void RegisterController<T>(Func<T> factory);
    }

    public static class Bootstrapper
    {
        internal static readonly ServiceRegistry Services = new ServiceRegistry();

        /// <summary>
        /// Duplicates are allowed. The list is locked because FrameBinder reads it.
        /// </summary>
        internal static readonly List<(Type Type, Func<object> Factory)> Controllers = new List<(Type, Func<object>)>();

        /// <summary> Registers every module's services and controllers in order, then starts each module. Runs on the main thread. </summary>
        public static void Run(params Module[] modules)
        {
            // If SynchronizationContext.Current is null here, IsMainThread is always true and
            // RunOnMainThread runs actions inline on whichever thread calls it.
            Dispatcher.MainContext = SynchronizationContext.Current;
            // Clearing first makes a second Run start from nothing: earlier services, controllers
            // and view bindings are dropped.
            Services.Clear();
            lock (Controllers)
                Controllers.Clear();
            Presentation.FrameBinder.Reset();

            var batch = new CompositionBatch();
            foreach (var module in modules)
                module.RegisterServices(batch);
            // Every module has registered before any module starts, so a Start can resolve
            // services registered by a later module.
            foreach (var module in modules)
                module.Start();
        }

        class CompositionBatch : ICompositionBatch
        {
            /// <summary>
            /// The wrapper boxes T to object. Registering the same T again replaces its factory.
            /// </summary>
            public void Register<T>(Func<T> factory) => Services.Add(typeof(T), () => factory());

            public void RegisterController<T>(Func<T> factory)
            {
                lock (Controllers)
                    Controllers.Add((typeof(T), () => factory()));
            }
        }
    }

    internal class ServiceRegistry
    {
        readonly Dictionary<Type, Func<object>> _factories = new Dictionary<Type, Func<object>>();
        readonly Dictionary<Type, object> _instances = new Dictionary<Type, object>();

        public void Add(Type type, Func<object> factory)
        {
            lock (_factories)
            {
                _factories[type] = factory;
                // Dropping the cached instance makes the next Get use the new factory.
                _instances.Remove(type);
            }
        }

        public bool Contains(Type type)
        {
            lock (_factories)
                return _factories.ContainsKey(type);
        }

        public object Get(Type type)
        {
            Func<object> factory;
            lock (_factories)
            {
                if (_instances.TryGetValue(type, out var instance))
                    return instance;
                // Asking for an unregistered type throws instead of returning null.
                if (!_factories.TryGetValue(type, out factory))
                    throw new InvalidOperationException($"No service {type.FullName} is registered");
            }
            // The factory runs outside the lock. Two threads can both run it; the first instance
            // stored wins and the other result is discarded.
            var created = factory();
            lock (_factories)
            {
                if (_instances.TryGetValue(type, out var instance))
                    return instance;
                _instances[type] = created;
            }
            return created;
        }

        public void Clear()
        {
            lock (_factories)
            {
                _factories.Clear();
                _instances.Clear();
            }
        }
    }

    /// <summary> Runs actions on the main (UI) thread: the synchronization context that Bootstrapper.Run was called on. </summary>
    public static class Dispatcher
    {
        public static SynchronizationContext MainContext { get; set; }

        /// <summary>
        /// With no recorded context, every thread counts as the main thread.
        /// </summary>
        public static bool IsMainThread => MainContext == null || SynchronizationContext.Current == MainContext;

        public static void RunOnMainThread(Action action)
        {
            if (IsMainThread)
                action();
            else
                MainContext.Post(_ => action(), null);
        }
    }

    public interface IAppKeyValueStore
    {
        string this[string key] { get; set; }

        event Action<string> ValueChanged;
    }
}

namespace EnCore.Cross
{
    public static class AppKeyValueStoreExtensions
    {
        /// <summary>
        /// A missing key, or any text other than true or false in any case, gives false.
        /// </summary>
        public static bool GetBoolean(this IAppKeyValueStore store, string key) => bool.TryParse(store[key], out var value) && value;

        /// <summary>
        /// Stores "True" or "False", which GetBoolean parses back.
        /// </summary>
        public static void SetValue(this IAppKeyValueStore store, string key, bool value) => store[key] = value.ToString();
    }
}

namespace EnCore.Timer
{
    /// <summary> Timers whose actions run on the main thread. </summary>
    public static class Main
    {
        /// <summary>
        /// Negative delays are clamped to 0. The Timeout.Infinite period makes the timer fire once.
        /// </summary>
        public static Presentation.ITimer SheduleAction(Action action, int delayMs = 0) => new MainTimer(action, Math.Max(0, delayMs), Timeout.Infinite);

        /// <summary>
        /// The first run comes after one period and then repeats every period. periodMs is not
        /// clamped, so it must be zero, positive or Timeout.Infinite.
        /// </summary>
        public static Presentation.ITimer Repeat(Action action, int periodMs) => new MainTimer(action, periodMs, periodMs);

        class MainTimer : Presentation.ITimer
        {
            readonly global::System.Threading.Timer _timer;
            /// <summary>
            /// The timer callback runs on a pool thread and posts to the main thread. A post queued
            /// before Dispose can still run afterwards, and this flag stops it from calling action.
            /// </summary>
            volatile bool _disposed;

            public MainTimer(Action action, int dueTime, int period)
            {
                _timer = new global::System.Threading.Timer(_ => Dispatcher.RunOnMainThread(() =>
                {
                    if (!_disposed)
                        action();
                }), null, dueTime, period);
            }

            public void Dispose()
            {
                _disposed = true;
                _timer.Dispose();
            }
        }
    }
}

namespace EnCore.Utils
{
    public interface IStringSerializer
    {
        string Serialize(object obj);

        object Deserialize(string data, Type type);
    }
}

namespace EnCore.SystemExtentions.Domain
{
    public class ReadonlyDictionary<TKey, TValue> : IReadOnlyDictionary<TKey, TValue>
    {
        readonly Dictionary<TKey, TValue> _data;

        public ReadonlyDictionary(IDictionary<TKey, TValue> data)
        {
            // Copies the entries, so later changes to the source are not seen. A null source
            // throws.
            _data = new Dictionary<TKey, TValue>(data);
        }

        public TValue this[TKey key] => _data[key];

        public IEnumerable<TKey> Keys => _data.Keys;

        public IEnumerable<TValue> Values => _data.Values;

        public int Count => _data.Count;

        public bool ContainsKey(TKey key) => _data.ContainsKey(key);

        public bool TryGetValue(TKey key, out TValue value) => _data.TryGetValue(key, out value);

        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator() => _data.GetEnumerator();

        global::System.Collections.IEnumerator global::System.Collections.IEnumerable.GetEnumerator() => _data.GetEnumerator();
    }
}
