/*
 * Exposes a Java exception class to managed code as a subclass of Java.Lang.Exception, so an
 * instance can be thrown or caught on either side of the bridge. A static member table resolves
 * the Java class and backs the class-handle and threshold properties. Each public constructor
 * first checks whether a Java object is already attached, as when Java created it first. If none
 * is, it builds one through the JNI constructor whose signature matches its arguments, takes over
 * the handle and then completes creation.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Org.Altbeacon.Beacon.Client
{
	// Metadata.xml XPath class reference: path="/api/package[@name='org.altbeacon.beacon.client']/class[@name='DataProviderException']"
	[global::Android.Runtime.Register ("org/altbeacon/beacon/client/DataProviderException", DoNotGenerateAcw=true)]
	public partial class DataProviderException : global::Java.Lang.Exception {
		/// <summary>
		/// Member table keyed by the JNI class name; it is static, so every property and
		/// constructor below shares the same one.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("org/altbeacon/beacon/client/DataProviderException", typeof (DataProviderException));

		/// <summary>
		/// Raw JNI handle of the Java class, read from the shared member table.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Class handle and managed type reported to the base Java.Lang.Object machinery for this
		/// peer; both come from the same member table as class_ref.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java reference; transfer says whether this object takes over that
		/// reference or leaves it with the caller.
		/// </summary>
		protected DataProviderException (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='org.altbeacon.beacon.client']/class[@name='DataProviderException']/constructor[@name='DataProviderException' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe DataProviderException () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means the base constructor already bound a Java object, so
			// creating a second Java instance here must be skipped.
			if (Handle != IntPtr.Zero)
				return;

			const string __id = "()V"; 

			try {
				// StartCreateInstance produces the Java object, SetHandle takes over its local
				// reference and FinishCreateInstance completes construction; the three calls must
				// stay in this order.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), null);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, null);
			} finally {
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='org.altbeacon.beacon.client']/class[@name='DataProviderException']/constructor[@name='DataProviderException' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register (".ctor", "(Ljava/lang/String;)V", "")]
		public unsafe DataProviderException (string? msg) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			// Converts the managed message to a Java string local reference, which the finally
			// block releases even if construction throws.
			IntPtr native_msg = JNIEnv.NewString (msg);
			const string __id = "(Ljava/lang/String;)V"; 

			try {
				// Argument buffer on the stack, filled in the order the JNI signature lists its
				// parameters.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_msg);
				var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				// The Java object has already received the string, so this local reference is no
				// longer needed.
				JNIEnv.DeleteLocalRef (native_msg);
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='org.altbeacon.beacon.client']/class[@name='DataProviderException']/constructor[@name='DataProviderException' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.Throwable']]"
		[Register (".ctor", "(Ljava/lang/String;Ljava/lang/Throwable;)V", "")]
		public unsafe DataProviderException (string? msg, global::Java.Lang.Throwable? t) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			IntPtr native_msg = JNIEnv.NewString (msg);
			const string __id = "(Ljava/lang/String;Ljava/lang/Throwable;)V"; 

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_msg);
				// A null cause is passed as a zero handle, which Java receives as null.
				__args [1] = new JniArgumentValue ((t == null) ? IntPtr.Zero : ((global::Java.Lang.Object) t).Handle);
				var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				// Same cleanup as the one-argument constructor; the cause handle belongs to its
				// managed wrapper and is not freed here.
				JNIEnv.DeleteLocalRef (native_msg);
			}
		}

	}
}
