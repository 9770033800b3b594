/*
 * Lets managed code call a Java object that implements the beacon data factory interface, and lets
 * Java call a managed implementation of it. Construction first checks that the handle really is an
 * instance of the Java interface. It then keeps a global reference to the object's concrete class,
 * which Dispose releases. Outbound calls look up the Java method ID on that class once and cache
 * it per instance. Inbound calls arrive through a cached static delegate that turns the JNI
 * handles into managed objects and forwards to the managed implementation.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Org.Altbeacon.Beacon.Client
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='org.altbeacon.beacon.client']/interface[@name='BeaconDataFactory']"
	[global::Android.Runtime.Register ("org/altbeacon/beacon/client/BeaconDataFactory", DoNotGenerateAcw=true)]
	internal partial class IBeaconDataFactoryInvoker : global::Java.Lang.Object, global::Org.Altbeacon.Beacon.Client.IBeaconDataFactory {

		/// <summary>
		/// Class handle of the Java interface itself, used only for validation; class_ref below
		/// holds the concrete class of the wrapped object.
		/// </summary>
		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Global reference to the wrapped object's runtime class; created in the constructor,
		/// released in Dispose and used for every method lookup.
		/// </summary>
		IntPtr class_ref;

		/// <summary>
		/// Returns the managed IBeaconDataFactory for a JNI handle through the runtime's object
		/// lookup; transfer states who owns the reference.
		/// </summary>
		public static global::Org.Altbeacon.Beacon.Client.IBeaconDataFactory GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.Client.IBeaconDataFactory> (handle, transfer);
		}

		/// <summary>
		/// Runs before the base constructor stores the handle, so a handle of the wrong Java type
		/// throws InvalidCastException naming both classes.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "org.altbeacon.beacon.client.BeaconDataFactory"));
			return handle;
		}

		/// <summary>
		/// Deletes the global class reference and zeroes it, so a second Dispose skips the delete,
		/// then lets the base class release the object handle.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IBeaconDataFactoryInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass yields a local reference, valid only for the current native frame, so
			// it is promoted to a global one and the local is freed at once.
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		internal static readonly JniPeerMembers _members =  new JniPeerMembers ("org/altbeacon/beacon/client/BeaconDataFactory", typeof (IBeaconDataFactoryInvoker));

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Delegate shared by all instances; built on first request and reused afterwards.
		/// </summary>
		static Delegate cb_requestBeaconData_Lorg_altbeacon_beacon_Beacon_Lorg_altbeacon_beacon_BeaconDataNotifier_;
#pragma warning disable 0169
		/// <summary>
		/// Handler named in the interface's Register attribute; the runtime calls it to obtain the
		/// native callback for requestBeaconData.
		/// </summary>
		static Delegate GetRequestBeaconData_Lorg_altbeacon_beacon_Beacon_Lorg_altbeacon_beacon_BeaconDataNotifier_Handler ()
		{
			if (cb_requestBeaconData_Lorg_altbeacon_beacon_Beacon_Lorg_altbeacon_beacon_BeaconDataNotifier_ == null)
				cb_requestBeaconData_Lorg_altbeacon_beacon_Beacon_Lorg_altbeacon_beacon_BeaconDataNotifier_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_RequestBeaconData_Lorg_altbeacon_beacon_Beacon_Lorg_altbeacon_beacon_BeaconDataNotifier_);
			return cb_requestBeaconData_Lorg_altbeacon_beacon_Beacon_Lorg_altbeacon_beacon_BeaconDataNotifier_;
		}

		/// <summary>
		/// Entry point for calls from Java: each handle is looked up with DoNotTransfer because the
		/// references belong to the Java caller, then the call goes to the managed implementation.
		/// </summary>
		static void n_RequestBeaconData_Lorg_altbeacon_beacon_Beacon_Lorg_altbeacon_beacon_BeaconDataNotifier_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Org.Altbeacon.Beacon.Client.IBeaconDataFactory __this = global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.Client.IBeaconDataFactory> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Org.Altbeacon.Beacon.Beacon? p0 = global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.Beacon> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			global::Org.Altbeacon.Beacon.IBeaconDataNotifier? p1 = global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.IBeaconDataNotifier> (native_p1, JniHandleOwnership.DoNotTransfer)!;
			__this.RequestBeaconData (p0, p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID cached per instance; zero means it has not yet been looked up.
		/// </summary>
		IntPtr id_requestBeaconData_Lorg_altbeacon_beacon_Beacon_Lorg_altbeacon_beacon_BeaconDataNotifier_;
		public unsafe void RequestBeaconData (global::Org.Altbeacon.Beacon.Beacon? p0, global::Org.Altbeacon.Beacon.IBeaconDataNotifier? p1)
		{
			// The lookup uses class_ref, the concrete class, so the ID matches the object being
			// called.
			if (id_requestBeaconData_Lorg_altbeacon_beacon_Beacon_Lorg_altbeacon_beacon_BeaconDataNotifier_ == IntPtr.Zero)
				id_requestBeaconData_Lorg_altbeacon_beacon_Beacon_Lorg_altbeacon_beacon_BeaconDataNotifier_ = JNIEnv.GetMethodID (class_ref, "requestBeaconData", "(Lorg/altbeacon/beacon/Beacon;Lorg/altbeacon/beacon/BeaconDataNotifier;)V");
			JValue* __args = stackalloc JValue [2];
			// Null arguments become zero handles, which Java receives as null.
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			__args [1] = new JValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			JNIEnv.CallVoidMethod (Handle, id_requestBeaconData_Lorg_altbeacon_beacon_Beacon_Lorg_altbeacon_beacon_BeaconDataNotifier_, __args);
		}

	}
}
