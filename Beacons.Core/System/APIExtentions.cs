/*
 * Extension methods placed in the System namespace so they are visible wherever System is
 * imported. They cover null-tolerant sequence helpers, task continuation and cancellation helpers,
 * dictionary lookups, culture-aware string formatting and date parsing, token source replacement,
 * and exception unwrapping. The reflection part decides whether one type is compatible with
 * another, including open or partly open generic types. The public Is calls private Is overloads
 * that recurse into each other, and its interface branch relies on GetGenericArguments to find the
 * matching constructed interface.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Concurrent;
using System.Reflection;

namespace System
{
    public static class EnumerableExtentionMethods
    {
        public static bool IsNullOrEmpty<T>(this IEnumerable<T> self)
        {
            return self == null || !self.Any();
        }

        /// <summary>
        /// Runs eagerly, not deferred: the action is applied to every item during the call, and the
        /// same collection instance (possibly null) is returned for chaining. A null action throws
        /// before anything runs; a null collection is simply skipped.
        /// </summary>
        public static IEnumerable<ITEM> Foreach<ITEM>(this IEnumerable<ITEM> collection, Action<ITEM> action)
        {
            if (action is null)
                throw new ArgumentNullException(nameof(action));

            if (collection != null)
            {
                foreach (var item in collection)
                {
                    action.Invoke(item);
                }
            }

            return collection;
        }

        /// <summary>
        /// Deferred iterator, so nothing runs until enumeration. A null collection acts as empty
        /// and yields only the item. Example: [1, 2] with 3 yields 1, 2, 3.
        /// </summary>
        public static IEnumerable<ITEM> AppendItem<ITEM>(this IEnumerable<ITEM> collection, ITEM item)
        {
            if (collection != null)
            {
                foreach (var __item in collection)
                {
                    yield return __item;
                }
            }

            yield return item;
        }

        /// <summary>
        /// Same as AppendItem but the item comes first: [1, 2] with 0 yields 0, 1, 2.
        /// </summary>
        public static IEnumerable<ITEM> PrependItem<ITEM>(this IEnumerable<ITEM> collection, ITEM item)
        {
            yield return item;
            if (collection != null)
            {
                foreach (var __item in collection)
                {
                    yield return __item;
                }
            }
        }

        public static ObservableCollection<T> ToObservableCollection<T>(this IEnumerable<T> sequence)
        {
            return new ObservableCollection<T>(sequence);
        }
    }


    public static partial class TaskExtentionMethods
    {
        /// <summary>
        /// The handler runs only on successful completion. A source fault is rethrown inside the
        /// continuation, so the returned task faults with the AggregateException wrapped again. On
        /// cancellation the handler is skipped and Exception is null, so the returned task
        /// completes normally.
        /// </summary>
        public static Task OnCompleted(this Task self, Action handler)
        {
            return self.ContinueWith(t =>
            {
                if (!t.IsFaulted && !t.IsCanceled)
                    handler.Invoke();

                if (t.Exception != null)
                    throw t.Exception;
            });
        }

        /// <summary>
        /// The handler runs whatever the outcome. If the handler throws, the source exception is
        /// not rethrown.
        /// </summary>
        public static Task OnContinue(this Task self, Action handler)
        {
            return self.ContinueWith(t =>
            {
                handler.Invoke();

                if (t.Exception != null)
                    throw t.Exception;
            });
        }

        /// <summary>
        /// Waits for whichever comes first, the original task or the token. The original task is
        /// not stopped and keeps running after cancellation wins.
        /// </summary>
        public static async Task<TResult> WithCancellation<TResult>(this Task<TResult> originalTask, CancellationToken ct, bool throwCanceledException = true)
        {
            var cancelTask = new TaskCompletionSource<Void>();

            // On cancellation, complete the cancel task
            using (ct.Register(t => ((TaskCompletionSource<Void>)t).TrySetResult(default(Void)), cancelTask))
            {
                // The using block disposes the registration once this wait ends, so the callback
                // does not stay attached to the token.
                if (await Task.WhenAny(originalTask, cancelTask.Task) == cancelTask.Task)
                {
                    // With throwCanceledException false, cancellation returns default(TResult),
                    // for example null or 0, which callers cannot tell apart from a real result.
                    if (throwCanceledException)
                        // the above task has been ended by the CancellationToken
                        ct.ThrowIfCancellationRequested();
                    else
                        return default(TResult);
                }
            }

            // Awaiting rethrows the original task's own exception rather than an
            // AggregateException.
            return await originalTask;
        }
    }


    public static class DictionaryExtentionMethods
    {
        /// <summary>
        /// The factory is called only on a miss. If the factory throws, nothing is added.
        /// </summary>
        public static VALUE GetOrAdd<KEY, VALUE>(this IDictionary<KEY, VALUE> dictionary, KEY key, Func<KEY, VALUE> factory)
        {
            if (!dictionary.TryGetValue(key, out var value))
            {
                value = factory(key);
                dictionary.Add(key, value);
            }

            return value;
        }

        /// <summary>
        /// A missing key yields default, for example null or 0, which looks the same as a stored
        /// default value.
        /// </summary>
        public static VALUE GetOrDefault<KEY, VALUE>(this IDictionary<KEY, VALUE> dictionary, KEY key)
        {
            if (dictionary.TryGetValue(key, out var value))
            {
                return value;
            }
            return default;
        }
    }



    public static class StringExtentionMethods
    {
        public static string FormatWith(this string str, params object[] args)
        {
            // Uses the current thread culture, so "{0}".FormatWith(1.5) gives "1,5" under a
            // culture that writes a comma as the decimal separator.
            return string.Format(Globalization.CultureInfo.CurrentCulture, str, args);
        }

        public static bool IsNullOrEmpty(this string str)
        {
            return string.IsNullOrEmpty(str);
        }

        public static bool IsNullOrWhiteSpace(this string str)
        {
            return string.IsNullOrWhiteSpace(str);
        }

        /// <summary>
        /// Parses with the invariant culture unless one is given. With AssumeUniversal alone, a
        /// string without a zone is read as UTC and then converted to local time. A null or
        /// unparsable string returns DateTime.MinValue.
        /// </summary>
        public static DateTime ParseToDateOrDefault(this string str, Globalization.DateTimeStyles styles = Globalization.DateTimeStyles.AssumeUniversal, Globalization.CultureInfo culture = null)
        {
            if (DateTime.TryParse(str, culture ?? Globalization.CultureInfo.InvariantCulture, styles, out var value))
            {
                return value;
            }
            return DateTime.MinValue;
        }
    }

    public static class SystemExtentionMethods
    {
        /// <summary>
        /// Tokens from the old source observe cancellation. The caller must store the returned
        /// source, because the argument is not modified.
        /// </summary>
        public static CancellationTokenSource Recreate(this CancellationTokenSource cts)
        {
            cts?.Cancel();
            return new CancellationTokenSource();
        }

        public static Exception GetLowestBaseException(this Exception ex)
        {
            // GetBaseException on an AggregateException can stop at an aggregate, so the loop
            // steps into its InnerException, which is the first inner exception only. Example:
            // Aggregate(Aggregate(IOException)) ends at the IOException.
            while (true)
            {
                var baseException = ex.GetBaseException();
                if (ex == baseException && !(baseException is AggregateException))
                {
                    return baseException;
                }

                if (baseException is AggregateException ae)
                {
                    ex = ae.InnerException;
                }
                else
                {
                    ex = baseException;
                }
            }
        }
    }



    public static class TypeExtentionMethods
    {
        /// <summary>
        /// Null on either side gives false. Example: List&lt;int&gt; against IEnumerable&lt;&gt; is
        /// true, and against IEnumerable&lt;string&gt; is false.
        /// </summary>
        public static bool Is(this Type type, Type baseType)
        {
            if (type == null || baseType == null)
            {
                return false;
            }

            return Is(type, baseType, null);
        }

        /// <summary>
        /// currentParamType is the generic parameter being checked. A base argument equal to it is
        /// accepted as is, so a constraint such as T : IComparable&lt;T&gt; does not recurse
        /// endlessly.
        /// </summary>
        private static bool Is(this Type type, Type baseType, Type currentParamType)
        {
            if (type == null || baseType == null)
            {
                return false;
            }

            if (type == baseType)
            {
                return true;
            }

            var inputTypeInfo = type.GetTypeInfo();
            var baseTypeInfo = baseType.GetTypeInfo();
            // For a generic parameter such as T, the type must satisfy every constraint on T.
            if (baseType.IsGenericParameter)
            {
                return type.Is(baseTypeInfo.GetGenericParameterConstraints(), currentParamType);
            }
            else if (!baseTypeInfo.ContainsGenericParameters)
            {
                return baseTypeInfo.IsAssignableFrom(inputTypeInfo);
            }

            if (baseTypeInfo.IsInterface)
            {
                // For an open definition such as IEnumerable<>, any constructed form among the
                // type's interfaces or bases counts as a match.
                if (baseTypeInfo.IsGenericTypeDefinition)
                {
                    var genericArgumentss = type.GetGenericArguments(baseType);
                    return genericArgumentss.Length != 0;
                }
                else
                {
                    // For a partly open interface such as IDictionary<string, T>, the arguments
                    // are compared pairwise. A parameter position is checked against its
                    // constraints, and a closed position must be compatible.
                    var genericType = baseType.GetGenericTypeDefinition();
                    var genericArgs = type.GetGenericArguments(genericType);
                    if (genericArgs.Length == 0)
                    {
                        return false;
                    }

                    var baseGenericArgs = baseTypeInfo.GenericTypeArguments;
                    for (var i = 0; i < genericArgs.Length; i += 1)
                    {
                        if (!(baseGenericArgs[i] == currentParamType || genericArgs[i].Is(baseGenericArgs[i], baseGenericArgs[i])))
                        {
                            return false;
                        }
                    }

                    return true;
                }
            }
            else if (inputTypeInfo.IsInterface)
            {
                // An interface cannot derive from a generic class, so this case is always false.
                return false;
            }
            else
            {
                // Walks the class chain up to object and stops at the first generic type built
                // from the same definition as baseType.
                var genericTypeDef = baseType.GetGenericTypeDefinition();
                var typeInfo = inputTypeInfo;

                while (typeInfo.AsType() != typeof(object))
                {
                    if (!typeInfo.IsGenericType || typeInfo.GetGenericTypeDefinition() != genericTypeDef)
                    {
                        typeInfo = typeInfo.BaseType.GetTypeInfo();
                        continue;
                    }

                    // An open class definition such as List<> matches as soon as a constructed
                    // form is found.
                    if (baseTypeInfo.IsGenericTypeDefinition)
                    {
                        return true;
                    }

                    var genericArgs = typeInfo.GenericTypeArguments;
                    var baseGenericArgs = baseTypeInfo.GenericTypeArguments;
                    // Arguments are compared only for the first matching base; a mismatch here
                    // returns false without searching further up.
                    for (var i = 0; i < genericArgs.Length; i += 1)
                    {
                        if (!(baseGenericArgs[i] == currentParamType || genericArgs[i].Is(baseGenericArgs[i], baseGenericArgs[i])))
                        {
                            return false;
                        }
                    }

                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// When the input is itself a generic parameter, its constraints must equal baseTypes
        /// exactly and in the same order. Otherwise the type must satisfy every constraint, and an
        /// empty list gives true.
        /// </summary>
        private static bool Is(this Type type, Type[] baseTypes, Type currentParamType)
        {
            var typeInfo = type.GetTypeInfo();
            if (type.IsGenericParameter)
            {
                var typeconstraints = typeInfo.GetGenericParameterConstraints();
                if (typeconstraints.Length != baseTypes.Length)
                {
                    return false;
                }

                for (var i = 0; i < baseTypes.Length; i += 1)
                {
                    if (typeconstraints[i] != baseTypes[i])
                    {
                        return false;
                    }
                }

                return true;
            }

            foreach (var baseType in baseTypes)
            {
                if (!type.Is(baseType, currentParamType))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Shared empty result, so a failed lookup does not allocate an array.
        /// </summary>
        private static readonly Type[] _emptyTypes = new Type[0];
        /// <summary>
        /// Searches the type itself, then its interfaces, then each base class, and returns the
        /// arguments of the first one built from genericBase. Example: Dictionary&lt;string,
        /// int&gt; with IEnumerable&lt;&gt; gives [KeyValuePair&lt;string, int&gt;].
        /// </summary>
        public static Type[] GetGenericArguments(this Type type, Type genericBase)
        {
            if (type == null)
            {
                throw new ArgumentNullException(nameof(type));
            }

            if (genericBase == null)
            {
                throw new ArgumentNullException(nameof(genericBase));
            }

            var typeInfo = type.GetTypeInfo();
            var baseTypeInfo = genericBase.GetTypeInfo();
            if (!baseTypeInfo.IsGenericTypeDefinition)
            {
                throw new ArgumentException("Type is not generic definition type", nameof(genericBase));
            }

            var types = new List<Type> { type };
            types.AddRange(typeInfo.ImplementedInterfaces);

            while (typeInfo.BaseType != null)
            {
                typeInfo = typeInfo.BaseType.GetTypeInfo();
                types.Add(typeInfo.AsType());
            }

            foreach (var t in types)
            {
                var ti = t.GetTypeInfo();
                if (ti.IsGenericType)
                {
                    // This matches only when t is the open definition itself, whose
                    // GenericTypeArguments is empty, so callers that test Length treat it as no
                    // match.
                    if (t == genericBase)
                    {
                        return ti.GenericTypeArguments;
                    }

                    if (t.GetGenericTypeDefinition() == genericBase)
                    {
                        return t.GenericTypeArguments;
                    }
                }
            }

            // An empty result means no match, and Is reads it as false.
            return _emptyTypes;
        }
    }
}
