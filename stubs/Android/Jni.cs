// Stand-in for the JNI layer of Mono.Android/Java.Interop: handles name objects of a managed "Java side" (see JavaSide).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using Java.Interop;

namespace Android.Runtime
{
    public enum JniHandleOwnership { DoNotTransfer = 0, TransferLocalRef = 1, TransferGlobalRef = 2 }

    public interface IJavaObject : IDisposable
    {
        IntPtr Handle { get; }
    }

    public static class CharSequence
    {
        public static Java.Lang.ICharSequence[] ArrayFromStringArray(string[] values) => Array.ConvertAll(values, v => (Java.Lang.ICharSequence)new Java.Lang.String(v));
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    public sealed class RegisterAttribute : Attribute
    {
        public RegisterAttribute(string name) { Name = name; }
        public RegisterAttribute(string name, string signature, string connector) { Name = name; Signature = signature; Connector = connector; }
        public string Name { get; }
        public string Signature { get; }
        public string Connector { get; }
        public bool DoNotGenerateAcw { get; set; }
    }

    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class GeneratedEnumAttribute : Attribute { }

    // A JNI value; same layout as JniArgumentValue.
    [StructLayout(LayoutKind.Explicit)]
    public struct JValue
    {
        [FieldOffset(0)] internal bool z;
        [FieldOffset(0)] internal int i;
        [FieldOffset(0)] internal long j;
        [FieldOffset(0)] internal double d;
        [FieldOffset(0)] internal IntPtr l;
        public JValue(int value) : this() { i = value; }
        public JValue(double value) : this() { d = value; }
        public JValue(IntPtr value) : this() { l = value; }
    }

    // The handle table: every handle names one object of the Java side; managed peers are kept beside it.
    internal static class JniHandles
    {
        static readonly object gate = new object();
        static long next = 0x10;
        static readonly Dictionary<IntPtr, object> objects = new Dictionary<IntPtr, object>();
        static readonly Dictionary<object, IntPtr> handles = new Dictionary<object, IntPtr>(ReferenceEqualityComparer.Instance);
        static readonly Dictionary<IntPtr, Java.Lang.Object> peers = new Dictionary<IntPtr, Java.Lang.Object>();

        public static IntPtr ToHandle(object value)
        {
            if (value == null) return IntPtr.Zero;
            if (value is IJavaObject j && j.Handle != IntPtr.Zero) return j.Handle;
            lock (gate)
            {
                if (handles.TryGetValue(value, out var h)) return h;
                h = new IntPtr(next++);
                objects[h] = value;
                handles[value] = h;
                return h;
            }
        }

        public static object FromHandle(IntPtr handle)
        {
            if (handle == IntPtr.Zero) return null;
            lock (gate)
                return objects.TryGetValue(handle, out var o) ? o : throw new ArgumentException("Invalid JNI handle " + handle);
        }

        internal static void SetPeer(IntPtr handle, Java.Lang.Object peer)
        {
            lock (gate)
            {
                peers[handle] = peer;
                if (!objects.ContainsKey(handle)) { objects[handle] = peer; handles[peer] = handle; }
            }
        }

        internal static T GetObject<T>(IntPtr handle) where T : class => (T)ToManaged(typeof(T), handle);

        // The managed view of a Java-side object: itself, its peer, a live list, or a new peer made by the (IntPtr, JniHandleOwnership) constructor.
        public static object ToManaged(Type type, IntPtr handle)
        {
            if (handle == IntPtr.Zero) return null;
            lock (gate)
                if (peers.TryGetValue(handle, out var p) && type.IsInstanceOfType(p)) return p;
            var o = FromHandle(handle);
            if (type.IsInstanceOfType(o)) return o;
            if (type.IsGenericType && o is IList list && type.GetGenericArguments().Length == 1)
                return Activator.CreateInstance(typeof(JavaList<>).MakeGenericType(type.GetGenericArguments()), list);
            var ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null,
                new[] { typeof(IntPtr), typeof(JniHandleOwnership) }, null)
                ?? throw new InvalidCastException($"No managed peer of type {type} for {o.GetType()}");
            return ctor.Invoke(new object[] { handle, JniHandleOwnership.DoNotTransfer });
        }
    }

    public static class JNIEnv
    {
        public static IntPtr NewString(string text) => JniHandles.ToHandle(text);
        public static string GetString(IntPtr handle, JniHandleOwnership transfer) => JniHandles.FromHandle(handle)?.ToString();
        public static IntPtr ToLocalJniHandle(IJavaObject value) => value == null ? IntPtr.Zero : value.Handle;
        /// <summary>
        /// Deleting a reference does nothing in this stub, so handles and their objects stay in the
        /// table for good; in JNI, deleting a reference releases it and the handle becomes invalid.
        /// </summary>
        public static void DeleteLocalRef(IntPtr handle) { }
        public static void DeleteGlobalRef(IntPtr handle) { }
        /// <summary>
        /// A new global reference is the same handle here, whereas JNI returns a separate reference
        /// that must be deleted on its own.
        /// </summary>
        public static IntPtr NewGlobalRef(IntPtr handle) => handle;
        public static IntPtr NewArray(byte[] array) => JniHandles.ToHandle(array?.Clone());
        public static IntPtr NewArray(int[] array) => JniHandles.ToHandle(array?.Clone());
        public static Array GetArray(IntPtr handle, JniHandleOwnership transfer, Type elementType) => (Array)((Array)JniHandles.FromHandle(handle))?.Clone();
        public static void CopyArray(IntPtr src, byte[] dest) => Array.Copy((Array)JniHandles.FromHandle(src), dest, dest.Length);
        public static void CopyArray(IntPtr src, int[] dest) => Array.Copy((Array)JniHandles.FromHandle(src), dest, dest.Length);
        public static void CopyArray(byte[] src, IntPtr dest) => Array.Copy(src, (Array)JniHandles.FromHandle(dest), src.Length);
        public static void CopyArray(int[] src, IntPtr dest) => Array.Copy(src, (Array)JniHandles.FromHandle(dest), src.Length);
        public static IntPtr GetObjectClass(IntPtr handle) => JniHandles.ToHandle(JavaClass.Of(JniHandles.FromHandle(handle)));
        public static string GetClassNameFromInstance(IntPtr handle) => JavaClass.Of(JniHandles.FromHandle(handle)).Name.Replace('/', '.');
        public static bool IsInstanceOf(IntPtr handle, IntPtr classHandle) =>
            JavaClass.Of(JniHandles.FromHandle(handle)).Is((JavaClass)JniHandles.FromHandle(classHandle));
        /// <summary>
        /// Any name and signature give a method handle here, and the class handle is ignored;
        /// Mono.Android's GetMethodID throws NoSuchMethodError when the class has no such method.
        /// </summary>
        public static IntPtr GetMethodID(IntPtr classHandle, string name, string signature) => JniHandles.ToHandle(name + "." + signature);
        public static unsafe void CallVoidMethod(IntPtr handle, IntPtr method, JValue* args) =>
            JavaSide.Invoke(JniHandles.FromHandle(handle), (string)JniHandles.FromHandle(method), (JniArgumentValue*)args);
        public static unsafe double CallDoubleMethod(IntPtr handle, IntPtr method, JValue* args) =>
            Convert.ToDouble(JavaSide.Invoke(JniHandles.FromHandle(handle), (string)JniHandles.FromHandle(method), (JniArgumentValue*)args));
    }

    public static class JNINativeWrapper
    {
        /// <summary>
        /// The delegate comes back unwrapped, so an exception thrown in it reaches its caller
        /// directly; Mono.Android wraps it so that such exceptions go to its unhandled-exception
        /// handling.
        /// </summary>
        public static Delegate CreateDelegate(Delegate dlg) => dlg;
    }

    public class XAPeerMembers : JniPeerMembers
    {
        public XAPeerMembers(string jniPeerTypeName, Type managedPeerType) : base(jniPeerTypeName, managedPeerType) { }
    }

    // Java collections seen from C#: a live view over the Java side's list.
    public class JavaList<T> : Java.Lang.Object, IList<T>
    {
        readonly IList items;
        public JavaList(IList items) { this.items = items; }
        public static IList<T> FromJniHandle(IntPtr handle, JniHandleOwnership transfer) =>
            JniHandles.FromHandle(handle) switch { null => null, IList<T> l => l, IList l => new JavaList<T>(l), IEnumerable e => new JavaList<T>(e.Cast<object>().ToList()), var o => throw new InvalidCastException(o.GetType().Name) };
        public static IntPtr ToLocalJniHandle(IList<T> items) => JniHandles.ToHandle(items);
        public T this[int index] { get => Peer(items[index]); set => items[index] = value; }
        static T Peer(object o) => o is T t ? t : (T)JniHandles.ToManaged(typeof(T), JniHandles.ToHandle(o));
        public int Count => items.Count;
        public bool IsReadOnly => false;
        public void Add(T item) => items.Add(item);
        public void Clear() => items.Clear();
        public bool Contains(T item) => items.Contains(item);
        public void CopyTo(T[] array, int index) => this.ToList().CopyTo(array, index);
        public IEnumerator<T> GetEnumerator() => items.Cast<object>().Select(Peer).GetEnumerator();
        public int IndexOf(T item) => items.IndexOf(item);
        public void Insert(int index, T item) => items.Insert(index, item);
        public bool Remove(T item) { var had = items.Contains(item); items.Remove(item); return had; }
        public void RemoveAt(int index) => items.RemoveAt(index);
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public static class JavaList
    {
        public static IList FromJniHandle(IntPtr handle, JniHandleOwnership transfer) => (IList)JniHandles.FromHandle(handle);
        public static IntPtr ToLocalJniHandle(IList items) => JniHandles.ToHandle(items);
    }

    public static class JavaSet
    {
        public static ICollection FromJniHandle(IntPtr handle, JniHandleOwnership transfer) => (ICollection)JniHandles.FromHandle(handle);
        public static IntPtr ToLocalJniHandle(ICollection items) => JniHandles.ToHandle(items);
    }

    public static class JavaSet<T>
    {
        public static ICollection<T> FromJniHandle(IntPtr handle, JniHandleOwnership transfer) => JavaList<T>.FromJniHandle(handle, transfer);
        public static IntPtr ToLocalJniHandle(ICollection<T> items) => JniHandles.ToHandle(items);
    }

    public static class JavaCollection
    {
        public static ICollection FromJniHandle(IntPtr handle, JniHandleOwnership transfer) => (ICollection)JniHandles.FromHandle(handle);
        public static IntPtr ToLocalJniHandle(ICollection items) => JniHandles.ToHandle(items);
    }

    public static class JavaCollection<T>
    {
        public static ICollection<T> FromJniHandle(IntPtr handle, JniHandleOwnership transfer) => JavaList<T>.FromJniHandle(handle, transfer);
        public static IntPtr ToLocalJniHandle(ICollection<T> items) => JniHandles.ToHandle(items);
    }

    public static class JavaArray<T>
    {
        public static IList<T> FromJniHandle(IntPtr handle, JniHandleOwnership transfer) => (T[])((T[])JniHandles.FromHandle(handle))?.Clone();
        public static IntPtr ToLocalJniHandle(IList<T> items) => JniHandles.ToHandle(items?.ToArray());
    }

    // A Java class as the Java side sees it: a name and a base class.
    internal sealed class JavaClass
    {
        static readonly Dictionary<string, JavaClass> classes = new Dictionary<string, JavaClass>();
        JavaClass(string name, JavaClass super) { Name = name; Super = super; }
        public string Name { get; }
        public JavaClass Super { get; }

        public static JavaClass Get(string name, JavaClass super = null)
        {
            lock (classes)
                return classes.TryGetValue(name, out var c) ? c : classes[name] = new JavaClass(name, super);
        }

        public static JavaClass Of(object o) => o switch
        {
            JavaSide.JavaObject j => j.Class,
            string => Get("java/lang/String"),
            _ => Get(o.GetType().FullName.Replace('.', '/')),
        };

        public bool Is(JavaClass other)
        {
            for (var c = this; c != null; c = c.Super)
                if (c == other) return true;
            return false;
        }
    }
}

namespace Java.Interop
{
    using Android.Runtime;

    [StructLayout(LayoutKind.Explicit)]
    public struct JniArgumentValue
    {
        [FieldOffset(0)] public bool z;
        [FieldOffset(0)] public int i;
        [FieldOffset(0)] public long j;
        [FieldOffset(0)] public double d;
        [FieldOffset(0)] public IntPtr l;
        public JniArgumentValue(bool value) : this() { z = value; }
        public JniArgumentValue(int value) : this() { i = value; }
        public JniArgumentValue(long value) : this() { j = value; }
        public JniArgumentValue(IntPtr value) : this() { l = value; }
    }

    public struct JniObjectReference
    {
        public JniObjectReference(IntPtr handle) { Handle = handle; }
        public IntPtr Handle { get; }
    }

    public sealed class JniType
    {
        internal JniType(string name) { PeerReference = new JniObjectReference(JniHandles.ToHandle(JavaClass.Get(name))); }
        public JniObjectReference PeerReference { get; }
    }

    public class JniPeerMembers
    {
        public JniPeerMembers(string jniPeerTypeName, Type managedPeerType)
        {
            JniPeerTypeName = jniPeerTypeName;
            ManagedPeerType = managedPeerType;
            JniPeerType = new JniType(jniPeerTypeName);
            InstanceMethods = new JniInstanceMethods(this);
            StaticMethods = new JniStaticMethods(this);
            InstanceFields = new JniInstanceFields();
            StaticFields = new JniStaticFields(this);
        }

        public string JniPeerTypeName { get; }
        public Type ManagedPeerType { get; }
        public JniType JniPeerType { get; }
        public JniInstanceMethods InstanceMethods { get; }
        public JniStaticMethods StaticMethods { get; }
        public JniInstanceFields InstanceFields { get; }
        public JniStaticFields StaticFields { get; }

        static object Target(IJavaObject self) => JniHandles.FromHandle(self.Handle);
        static JniObjectReference Ref(object o) => new JniObjectReference(JniHandles.ToHandle(o));

        public sealed unsafe class JniInstanceMethods
        {
            readonly JniPeerMembers members;
            internal JniInstanceMethods(JniPeerMembers members) { this.members = members; }
            /// <summary>
            /// declaringType is ignored here, so the Java side always builds the class named by
            /// JniPeerTypeName; Java.Interop creates the declaring subclass's Java type when it
            /// differs from the peer type.
            /// </summary>
            public JniObjectReference StartCreateInstance(string signature, Type declaringType, JniArgumentValue* args) =>
                Ref(JavaSide.New(members.JniPeerTypeName, signature, args));
            /// <summary>
            /// Nothing happens here because StartCreateInstance already built the whole object,
            /// while in Java.Interop this step runs the Java constructor.
            /// </summary>
            public void FinishCreateInstance(string signature, IJavaObject self, JniArgumentValue* args) { }
            public void InvokeVirtualVoidMethod(string member, IJavaObject self, JniArgumentValue* args) => JavaSide.Invoke(Target(self), member, args);
            public bool InvokeVirtualBooleanMethod(string member, IJavaObject self, JniArgumentValue* args) => (bool)JavaSide.Invoke(Target(self), member, args);
            public int InvokeVirtualInt32Method(string member, IJavaObject self, JniArgumentValue* args) => Convert.ToInt32(JavaSide.Invoke(Target(self), member, args));
            public double InvokeVirtualDoubleMethod(string member, IJavaObject self, JniArgumentValue* args) => Convert.ToDouble(JavaSide.Invoke(Target(self), member, args));
            public long InvokeVirtualInt64Method(string member, IJavaObject self, JniArgumentValue* args) => Convert.ToInt64(JavaSide.Invoke(Target(self), member, args));
            public JniObjectReference InvokeVirtualObjectMethod(string member, IJavaObject self, JniArgumentValue* args) => Ref(JavaSide.Invoke(Target(self), member, args));
        }

        public sealed unsafe class JniStaticMethods
        {
            readonly JniPeerMembers members;
            internal JniStaticMethods(JniPeerMembers members) { this.members = members; }
            public void InvokeVoidMethod(string member, JniArgumentValue* args) => JavaSide.InvokeStatic(members.JniPeerTypeName, member, args);
            public bool InvokeBooleanMethod(string member, JniArgumentValue* args) => (bool)JavaSide.InvokeStatic(members.JniPeerTypeName, member, args);
            public long InvokeInt64Method(string member, JniArgumentValue* args) => Convert.ToInt64(JavaSide.InvokeStatic(members.JniPeerTypeName, member, args));
            public JniObjectReference InvokeObjectMethod(string member, JniArgumentValue* args) => Ref(JavaSide.InvokeStatic(members.JniPeerTypeName, member, args));
        }

        // Fields are "name.signature"; the Java side keeps them by name.
        public sealed class JniInstanceFields
        {
            /// <summary>
            /// Only the text before the first dot names the field, so the signature is never
            /// checked; JNI looks fields up by name and signature and fails on a mismatch.
            /// </summary>
            public JniObjectReference GetObjectValue(string field, IJavaObject self) =>
                Ref(((JavaSide.JavaObject)Target(self)).Fields.GetValueOrDefault(field.Split('.')[0]));
            public void SetValue(string field, IJavaObject self, JniObjectReference value) =>
                ((JavaSide.JavaObject)Target(self)).Fields[field.Split('.')[0]] = JniHandles.FromHandle(value.Handle);
        }

        public sealed class JniStaticFields
        {
            readonly JniPeerMembers members;
            internal JniStaticFields(JniPeerMembers members) { this.members = members; }
            public JniObjectReference GetObjectValue(string field) => Ref(JavaSide.StaticFields(members.JniPeerTypeName).GetValueOrDefault(field.Split('.')[0]));
            public void SetValue(string field, JniObjectReference value) =>
                JavaSide.StaticFields(members.JniPeerTypeName)[field.Split('.')[0]] = JniHandles.FromHandle(value.Handle);
        }
    }

    // The Java side: Java classes registered by JNI name answer member strings ("name.(signature)").
    internal static unsafe class JavaSide
    {
        public abstract class JavaObject
        {
            protected JavaObject(JavaClass javaClass) { Class = javaClass; }
            public JavaClass Class { get; }
            public Dictionary<string, object> Fields { get; } = new Dictionary<string, object>();
            public abstract object Invoke(string member, JniArgumentValue* args);
        }

        public delegate object NewDelegate(string signature, JniArgumentValue* args);
        public delegate object StaticDelegate(string member, JniArgumentValue* args);

        static readonly Dictionary<string, (NewDelegate New, StaticDelegate Static)> classes = new Dictionary<string, (NewDelegate, StaticDelegate)>();
        static readonly Dictionary<string, Dictionary<string, object>> statics = new Dictionary<string, Dictionary<string, object>>();

        public static void Register(string jniName, NewDelegate create, StaticDelegate statics)
        {
            lock (classes) classes[jniName] = (create, statics);
        }

        static (NewDelegate New, StaticDelegate Static) Class(string jniName)
        {
            AltBeacon.JavaAltBeacon.EnsureRegistered();
            lock (classes)
                return classes.TryGetValue(jniName, out var c) ? c : throw new NotSupportedException("No Java class " + jniName);
        }

        internal static Dictionary<string, object> StaticFields(string jniName)
        {
            lock (statics)
                return statics.TryGetValue(jniName, out var f) ? f : statics[jniName] = new Dictionary<string, object>();
        }

        public static object New(string jniName, string signature, JniArgumentValue* args) => Class(jniName).New(signature, args);
        public static object InvokeStatic(string jniName, string member, JniArgumentValue* args) => Class(jniName).Static(member, args);

        public static object Invoke(object target, string member, JniArgumentValue* args) => target switch
        {
            JavaObject j => j.Invoke(member, args),
            null => throw new NullReferenceException("Java method " + member + " called on null"),
            _ => CallManaged(target, member, args),
        };

        // Java calling a managed implementation: find the method [Register]ed under the Java name.
        static object CallManaged(object target, string member, JniArgumentValue* args)
        {
            var name = member.Split('.')[0];
            var method = target.GetType().GetInterfaces().Append(target.GetType()).SelectMany(t => t.GetMethods())
                .FirstOrDefault(m => m.GetCustomAttribute<RegisterAttribute>()?.Name == name)
                ?? throw new MissingMethodException(target.GetType().Name, name);
            var ps = method.GetParameters();
            var values = new object[ps.Length];
            for (int n = 0; n < ps.Length; n++)
                values[n] = Arg(ps[n].ParameterType, args[n]);
            return method.Invoke(target, values);
        }

        public static object Arg(Type type, JniArgumentValue value)
        {
            if (type == typeof(bool)) return value.z;
            if (type == typeof(int)) return value.i;
            if (type == typeof(long)) return value.j;
            if (type == typeof(double)) return value.d;
            return JniHandles.ToManaged(type, value.l);
        }

        // A Java exception reaches C# as the managed class registered for its Java class (else RuntimeException).
        public static Exception Throwable(string jniClass, string message)
        {
            var type = AppDomain.CurrentDomain.GetAssemblies()
                .SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); } })
                .FirstOrDefault(t => typeof(Exception).IsAssignableFrom(t) && t.GetCustomAttribute<RegisterAttribute>(false)?.Name == jniClass);
            if (type == null) return new Java.Lang.RuntimeException(message);
            return (Exception)JniHandles.ToManaged(type, JniHandles.ToHandle(new JavaThrowable(jniClass, message)));
        }

        public sealed class JavaThrowable : JavaObject
        {
            public JavaThrowable(string jniClass, string message) : base(JavaClass.Get(jniClass)) { Message = message; }
            public string Message { get; }
            public override object Invoke(string member, JniArgumentValue* args) =>
                member == "getMessage.()Ljava/lang/String;" ? Message : throw new NotSupportedException(member);
        }

        // Calls a Java-named method of a managed object, e.g. a notifier the app registered.
        public static object CallBack(object target, string javaName, params object[] args)
        {
            var a = stackalloc JniArgumentValue[Math.Max(args.Length, 1)];
            for (int n = 0; n < args.Length; n++)
                a[n] = new JniArgumentValue(JniHandles.ToHandle(args[n]));
            return CallManaged(target, javaName, a);
        }
    }
}
