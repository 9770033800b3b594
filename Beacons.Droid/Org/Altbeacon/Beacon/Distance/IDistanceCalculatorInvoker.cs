/*
 * Bridges a Java distance calculator object and managed code in both directions for one method
 * that takes an int and a double and returns a double. The constructor validates the handle
 * against the Java interface and holds a global reference to the object's class until Dispose.
 * Outbound calls cache the method ID on first use. Calls from Java reach the managed
 * implementation through a cached static delegate.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Org.Altbeacon.Beacon.Distance
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='org.altbeacon.beacon.distance']/interface[@name='DistanceCalculator']"
	[global::Android.Runtime.Register ("org/altbeacon/beacon/distance/DistanceCalculator", DoNotGenerateAcw=true)]
	internal partial class IDistanceCalculatorInvoker : global::Java.Lang.Object, global::Org.Altbeacon.Beacon.Distance.IDistanceCalculator {

		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		IntPtr class_ref;

		public static global::Org.Altbeacon.Beacon.Distance.IDistanceCalculator GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.Distance.IDistanceCalculator> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "org.altbeacon.beacon.distance.DistanceCalculator"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// Zeroing after the delete keeps a repeated Dispose from freeing the same global
			// reference twice.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		/// <summary>
		/// Validate runs before the base constructor; the class's local reference is then promoted
		/// to a global one and freed.
		/// </summary>
		public IDistanceCalculatorInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		internal static readonly JniPeerMembers _members =  new JniPeerMembers ("org/altbeacon/beacon/distance/DistanceCalculator", typeof (IDistanceCalculatorInvoker));

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		static Delegate cb_calculateDistance_ID;
#pragma warning disable 0169
		static Delegate GetCalculateDistance_IDHandler ()
		{
			// The delegate type is JNI env, this, int and double returning double, matching the
			// (ID)D descriptor.
			if (cb_calculateDistance_ID == null)
				cb_calculateDistance_ID = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, double, double>) n_CalculateDistance_ID);
			return cb_calculateDistance_ID;
		}

		/// <summary>
		/// Primitive arguments arrive by value, so only the target object needs a handle lookup,
		/// and the result goes straight back to Java.
		/// </summary>
		static double n_CalculateDistance_ID (IntPtr jnienv, IntPtr native__this, int p0, double p1)
		{
			global::Org.Altbeacon.Beacon.Distance.IDistanceCalculator __this = global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.Distance.IDistanceCalculator> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.CalculateDistance (p0, p1);
		}
#pragma warning restore 0169

		IntPtr id_calculateDistance_ID;
		public unsafe double CalculateDistance (int p0, double p1)
		{
			if (id_calculateDistance_ID == IntPtr.Zero)
				id_calculateDistance_ID = JNIEnv.GetMethodID (class_ref, "calculateDistance", "(ID)D");
			// Primitives go into the JValue slots directly, so there are no JNI references to
			// create or free.
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			return JNIEnv.CallDoubleMethod (Handle, id_calculateDistance_ID, __args);
		}

	}
}
