/*
 * Bridges a Java callback for non-beacon scan results and managed code in both directions, for one
 * method taking a Bluetooth device, an int and a byte array. Handle validation, the global class
 * reference held until Dispose and the per-instance method ID cache work as in the other invokers.
 * The byte array is the part that needs care. It is copied into a new array on each crossing, and
 * its contents are copied back once the call returns, so writes made by the callee reach the
 * caller's array.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Org.Altbeacon.Beacon.Service.Scanner
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='org.altbeacon.beacon.service.scanner']/interface[@name='NonBeaconLeScanCallback']"
	[global::Android.Runtime.Register ("org/altbeacon/beacon/service/scanner/NonBeaconLeScanCallback", DoNotGenerateAcw=true)]
	internal partial class INonBeaconLeScanCallbackInvoker : global::Java.Lang.Object, global::Org.Altbeacon.Beacon.Service.Scanner.INonBeaconLeScanCallback {

		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		IntPtr class_ref;

		public static global::Org.Altbeacon.Beacon.Service.Scanner.INonBeaconLeScanCallback GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.Service.Scanner.INonBeaconLeScanCallback> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "org.altbeacon.beacon.service.scanner.NonBeaconLeScanCallback"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		/// <summary>
		/// Validate rejects handles that are not instances of the Java callback interface before
		/// the base constructor stores them.
		/// </summary>
		public INonBeaconLeScanCallbackInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		internal static readonly JniPeerMembers _members =  new JniPeerMembers ("org/altbeacon/beacon/service/scanner/NonBeaconLeScanCallback", typeof (INonBeaconLeScanCallbackInvoker));

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		static Delegate cb_onNonBeaconLeScan_Landroid_bluetooth_BluetoothDevice_IarrayB;
#pragma warning disable 0169
		/// <summary>
		/// Builds the delegate for onNonBeaconLeScan once; its parameters are JNI env, this, device
		/// handle, int and array handle.
		/// </summary>
		static Delegate GetOnNonBeaconLeScan_Landroid_bluetooth_BluetoothDevice_IarrayBHandler ()
		{
			if (cb_onNonBeaconLeScan_Landroid_bluetooth_BluetoothDevice_IarrayB == null)
				cb_onNonBeaconLeScan_Landroid_bluetooth_BluetoothDevice_IarrayB = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int, IntPtr>) n_OnNonBeaconLeScan_Landroid_bluetooth_BluetoothDevice_IarrayB);
			return cb_onNonBeaconLeScan_Landroid_bluetooth_BluetoothDevice_IarrayB;
		}

		static void n_OnNonBeaconLeScan_Landroid_bluetooth_BluetoothDevice_IarrayB (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1, IntPtr native_p2)
		{
			global::Org.Altbeacon.Beacon.Service.Scanner.INonBeaconLeScanCallback __this = global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.Service.Scanner.INonBeaconLeScanCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The device handle is looked up without taking ownership; no trailing ! is applied
			// here, so a null device passes through as null.
			global::Android.Bluetooth.BluetoothDevice? p0 = global::Java.Lang.Object.GetObject<global::Android.Bluetooth.BluetoothDevice> (native_p0, JniHandleOwnership.DoNotTransfer);
			// The Java byte array is copied into a new managed array, and the managed callee works
			// on that copy.
			byte[]? p2 = (byte[]?) global::Android.Runtime.JNIEnv.GetArray (native_p2, JniHandleOwnership.DoNotTransfer, typeof (byte));
			__this.OnNonBeaconLeScan (p0, p1, p2);
			// Writes the callee may have made are copied back into the Java array; this is skipped
			// when Java passed null.
			if (p2 != null)
				JNIEnv.CopyArray (p2, native_p2);
		}
#pragma warning restore 0169

		IntPtr id_onNonBeaconLeScan_Landroid_bluetooth_BluetoothDevice_IarrayB;
		public unsafe void OnNonBeaconLeScan (global::Android.Bluetooth.BluetoothDevice? p0, int p1, byte[]? p2)
		{
			if (id_onNonBeaconLeScan_Landroid_bluetooth_BluetoothDevice_IarrayB == IntPtr.Zero)
				id_onNonBeaconLeScan_Landroid_bluetooth_BluetoothDevice_IarrayB = JNIEnv.GetMethodID (class_ref, "onNonBeaconLeScan", "(Landroid/bluetooth/BluetoothDevice;I[B)V");
			// Copies p2 into a new Java array local reference for the call.
			IntPtr native_p2 = JNIEnv.NewArray (p2);
			JValue* __args = stackalloc JValue [3];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			__args [1] = new JValue (p1);
			__args [2] = new JValue (native_p2);
			JNIEnv.CallVoidMethod (Handle, id_onNonBeaconLeScan_Landroid_bluetooth_BluetoothDevice_IarrayB, __args);
			// After the call, the Java array's contents are copied back into p2 and its local
			// reference is freed; both steps run only when p2 was given.
			if (p2 != null) {
				JNIEnv.CopyArray (native_p2, p2);
				JNIEnv.DeleteLocalRef (native_p2);
			}
		}

	}
}
