// Stand-in for the Java.Lang, Java.IO, Java.Net and Java.Util types of Mono.Android that the app uses.
using System;
using System.IO;
using Android.Runtime;
using Java.Interop;

namespace Java.Lang
{
    public class Object : IJavaObject, IDisposable
    {
        IntPtr handle;

        /// <summary>
        /// The parameterless constructor only enters this object itself into the stub's handle
        /// table, whereas Mono.Android creates a matching java.lang.Object on the Java side.
        /// </summary>
        public Object() { SetHandle(JniHandles.ToHandle(this), JniHandleOwnership.DoNotTransfer); }

        // A zero handle leaves the Java side to be created by the caller (generated bindings do so).
        protected Object(IntPtr javaReference, JniHandleOwnership transfer)
        {
            if (javaReference != IntPtr.Zero) SetHandle(javaReference, transfer);
        }

        public IntPtr Handle => handle;

        protected void SetHandle(IntPtr value, JniHandleOwnership transfer)
        {
            handle = value;
            if (value != IntPtr.Zero) JniHandles.SetPeer(value, this);
        }

        public virtual JniPeerMembers JniPeerMembers => null;
        protected virtual IntPtr ThresholdClass => IntPtr.Zero;
        protected virtual Type ThresholdType => GetType();

        public static T GetObject<T>(IntPtr handle, JniHandleOwnership transfer) where T : class => JniHandles.GetObject<T>(handle);
        public static T GetObject<T>(IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer) where T : class => JniHandles.GetObject<T>(handle);

        /// <summary>
        /// Disposing here leaves the handle and its table entry in place, unlike Mono.Android,
        /// which releases the Java reference and clears Handle.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing) { }

        public static explicit operator float(Object value) => ((Float)value).FloatValue();
    }

    public class Throwable : System.Exception, IJavaObject
    {
        IntPtr handle;

        public Throwable() { }
        public Throwable(string message) : base(message) { }
        protected Throwable(IntPtr javaReference, JniHandleOwnership transfer)
        {
            if (javaReference != IntPtr.Zero) SetHandle(javaReference, transfer);
        }

        public IntPtr Handle => handle;
        protected void SetHandle(IntPtr value, JniHandleOwnership transfer) { handle = value; }
        public override string Message => handle != IntPtr.Zero && JniHandles.FromHandle(handle) is JavaSide.JavaThrowable t ? t.Message : base.Message;
        public virtual JniPeerMembers JniPeerMembers => null;
        protected virtual IntPtr ThresholdClass => IntPtr.Zero;
        protected virtual Type ThresholdType => GetType();
        public void Dispose() { }

        // The same Java throwable seen as a Java.Lang.Object (bindings pass it by handle).
        public static explicit operator Object(Throwable value) => value == null ? null : new Peer(value.Handle);

        sealed class Peer : Object
        {
            public Peer(IntPtr handle) : base(handle, JniHandleOwnership.DoNotTransfer) { }
        }
    }

    public class Exception : Throwable
    {
        public Exception() { }
        public Exception(string message) : base(message) { }
        protected Exception(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class RuntimeException : Exception
    {
        public RuntimeException(string message) : base(message) { }
        protected RuntimeException(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class IllegalArgumentException : RuntimeException
    {
        public IllegalArgumentException(string message) : base(message) { }
    }

    public class IllegalStateException : RuntimeException
    {
        public IllegalStateException(string message) : base(message) { }
    }

    public class NullPointerException : RuntimeException
    {
        public NullPointerException(string message) : base(message) { }
    }

    public interface ICharSequence
    {
        string ToString();
    }

    public interface IRunnable : IJavaObject
    {
        void Run();
    }

    public sealed class String : Object, ICharSequence
    {
        readonly string value;
        public String(string value) { this.value = value; }
        public override string ToString() => value;
    }

    /// <summary>
    /// Class, Boolean, Integer and Double hold no value and have no members in this stub, unlike
    /// the Mono.Android wrappers such as Integer.IntValue().
    /// </summary>
    public sealed class Class : Object { }
    public sealed class Boolean : Object { }
    public sealed class Integer : Object { }
    public sealed class Long : Object, IConvertible
    {
        readonly long value;
        public Long(long value) { this.value = value; }
        public long LongValue() => value;
        public override string ToString() => value.ToString(System.Globalization.CultureInfo.InvariantCulture);

        IConvertible V => value;
        public TypeCode GetTypeCode() => TypeCode.Int64;
        public bool ToBoolean(IFormatProvider p) => V.ToBoolean(p);
        public byte ToByte(IFormatProvider p) => V.ToByte(p);
        public char ToChar(IFormatProvider p) => V.ToChar(p);
        public DateTime ToDateTime(IFormatProvider p) => V.ToDateTime(p);
        public decimal ToDecimal(IFormatProvider p) => V.ToDecimal(p);
        public double ToDouble(IFormatProvider p) => V.ToDouble(p);
        public short ToInt16(IFormatProvider p) => V.ToInt16(p);
        public int ToInt32(IFormatProvider p) => V.ToInt32(p);
        public long ToInt64(IFormatProvider p) => value;
        public sbyte ToSByte(IFormatProvider p) => V.ToSByte(p);
        public float ToSingle(IFormatProvider p) => V.ToSingle(p);
        public string ToString(IFormatProvider p) => V.ToString(p);
        public object ToType(Type t, IFormatProvider p) => V.ToType(t, p);
        public ushort ToUInt16(IFormatProvider p) => V.ToUInt16(p);
        public uint ToUInt32(IFormatProvider p) => V.ToUInt32(p);
        public ulong ToUInt64(IFormatProvider p) => V.ToUInt64(p);
    }
    public sealed class Double : Object { }

    public sealed class Float : Object
    {
        readonly float value;
        public Float(float value) { this.value = value; }
        public float FloatValue() => value;
        public override string ToString() => value.ToString(System.Globalization.CultureInfo.InvariantCulture);
    }
}

namespace Java.IO
{
    public interface ISerializable : IJavaObject { }

    public class IOException : Java.Lang.Exception
    {
        public IOException(string message) : base(message) { }
    }

    public class FileNotFoundException : IOException
    {
        public FileNotFoundException(string message) : base(message) { }
    }

    public class File : Java.Lang.Object
    {
        public File(string path) { AbsolutePath = System.IO.Path.GetFullPath(path); }
        public string AbsolutePath { get; }
        public string Name => System.IO.Path.GetFileName(AbsolutePath);
    }

    public class InputStreamReader : Java.Lang.Object
    {
        public InputStreamReader(Stream stream) { Reader = new StreamReader(stream); }
        internal TextReader Reader { get; }
    }

    public class BufferedReader : Java.Lang.Object
    {
        readonly TextReader reader;
        public BufferedReader(InputStreamReader reader) { this.reader = reader.Reader; }
        public string ReadLine() => reader.ReadLine();
    }
}

namespace Java.Net
{
    public enum HttpStatus { Ok = 200 }

    public class URL : Java.Lang.Object
    {
        readonly Uri uri;
        public URL(string spec) { uri = new Uri(spec); }
        /// <summary>
        /// Every URL gives an HTTP connection here, whatever its scheme, whereas java.net.URL picks
        /// the connection type by protocol.
        /// </summary>
        public URLConnection OpenConnection() => new HttpURLConnection(uri);
    }

    public class URLConnection : Java.Lang.Object { }

    public class HttpURLConnection : URLConnection
    {
        static readonly System.Net.Http.HttpClient client = new System.Net.Http.HttpClient();
        readonly Uri uri;
        System.Net.Http.HttpResponseMessage response;

        internal HttpURLConnection(Uri uri) { this.uri = uri; }

        System.Net.Http.HttpResponseMessage Response => response ??= client.GetAsync(uri).GetAwaiter().GetResult();
        public HttpStatus ResponseCode => (HttpStatus)(int)Response.StatusCode;
        /// <summary>
        /// The body stream comes back for any status here, whereas
        /// java.net.HttpURLConnection.getInputStream throws an IOException for error statuses, such
        /// as FileNotFoundException for 404.
        /// </summary>
        public Stream InputStream => Response.Content.ReadAsStream();
    }
}

namespace Java.Util
{
    public sealed class Locale : Java.Lang.Object, Java.IO.ISerializable
    {
        readonly System.Globalization.CultureInfo culture;
        Locale(System.Globalization.CultureInfo culture) { this.culture = culture; }
        public static Locale Default => new Locale(System.Globalization.CultureInfo.CurrentCulture);
        public override string ToString() => culture.Name.Replace('-', '_');
    }
}
