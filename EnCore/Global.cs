using global::System;
using global::System.Collections.Generic;

// The tree calls these from files that import no EnCore namespace (and often not System either),
// so they live in the global namespace, which the compiler searches before any imported one.

public static class Service<T>
{
    public static T GetInstance() => global::System.Service<T>.GetInstance();
}

public static class EnCoreGlobalEnumerableExtensions
{
    public static bool IsNullOrEmpty(this string self) => string.IsNullOrEmpty(self);

    public static bool IsNullOrEmpty<T>(this IEnumerable<T> self) => self == null || !global::System.Linq.Enumerable.Any(self);

    public static IEnumerable<T> Foreach<T>(this IEnumerable<T> collection, Action<T> action)
    {
        if (collection != null)
            foreach (var item in collection)
                action(item);
        return collection;
    }

    public static V GetOrAdd<K, V>(this IDictionary<K, V> dictionary, K key, Func<K, V> factory)
    {
        if (!dictionary.TryGetValue(key, out var value))
            dictionary[key] = value = factory(key);
        return value;
    }
}

namespace Timer
{
    /// <summary> `Timer.Main.X` as written in files that import only EnCore. </summary>
    public static class Main
    {
        public static EnCore.Presentation.ITimer SheduleAction(Action action, int delayMs = 0) => EnCore.Timer.Main.SheduleAction(action, delayMs);

        public static EnCore.Presentation.ITimer Repeat(Action action, int periodMs) => EnCore.Timer.Main.Repeat(action, periodMs);
    }
}
