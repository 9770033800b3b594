/*
 * Exposes the Java AltBeacon BleNotAvailableException to C# as a subclass of
 * Java.Lang.RuntimeException, so a Java exception of that class arrives in C# as this type. Apart
 * from the binding plumbing, it has only a protected constructor that wraps an existing Java
 * reference.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Org.Altbeacon.Beacon {

	// Metadata.xml XPath class reference: path="/api/package[@name='org.altbeacon.beacon']/class[@name='BleNotAvailableException']"
	[global::Android.Runtime.Register ("org/altbeacon/beacon/BleNotAvailableException", DoNotGenerateAcw=true)]
	public partial class BleNotAvailableException : global::Java.Lang.RuntimeException {
		/// <summary>
		/// Bound by the Java class name and shared by all instances.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("org/altbeacon/beacon/BleNotAvailableException", typeof (BleNotAvailableException));

		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		protected BleNotAvailableException (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

	}
}
