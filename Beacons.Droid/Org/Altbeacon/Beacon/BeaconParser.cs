/*
 * Gives C# code access to a Java class through JNI, with every field, property and method
 * forwarding to a Java member that is looked up by a name-and-signature string in the shared
 * _members table. The protected field properties read and write Java instance fields on each
 * access; they convert values between managed and Java form and release the temporary local
 * references they create. Virtual members call into Java, and each is paired with a cached
 * delegate and a static n_ method so that Java can call back into a managed override. Byte and int
 * arrays are copied into Java before a call and copied back after it, so changes made on either
 * side appear in the caller's array. The public constructors create the Java object before any
 * other member can reach it.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Org.Altbeacon.Beacon
{
	/// <summary>
	/// Binds this type to the Java class named in the attribute. DoNotGenerateAcw means no Android
	/// callable wrapper is emitted for this type, because it wraps a Java class that already
	/// exists. ISerializable makes the Java side of every instance a java.io.Serializable.
	/// </summary>
	[global::Android.Runtime.Register("org/altbeacon/beacon/BeaconParser", DoNotGenerateAcw=true)]
	public class BeaconParser : global::Java.Lang.Object, global::Java.IO.ISerializable
	{
		/// <summary>java/util/List</summary>
		[global::Android.Runtime.Register ("extraParsers")]
		protected global::System.Collections.IList ExtraParsers {
			// Reads the Java instance field on every access instead of keeping a managed copy, so
			// changes the Java code makes to the field show up on the next read.
			get {
				// The id is the Java field name, a dot, and the field's JNI type signature.
				// InstanceFields resolves the field by that pair, so a name or type that differs
				// from the Java declaration fails only at run time.
				const string __id = "extraParsers.Ljava/util/List;";

				// GetObjectValue returns a fresh local reference. TransferLocalRef hands it to
				// FromJniHandle, which releases it, so the getter leaves no local reference
				// behind.
				return global::Android.Runtime.JavaList.FromJniHandle (_members.InstanceFields.GetObjectValue (__id, this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			// Replaces the Java field with a Java list built from value. Other Java references to
			// the old list are not affected.
			set {
				const string __id = "extraParsers.Ljava/util/List;";

				// ToLocalJniHandle gives a local reference to a Java list for value. The field
				// keeps its own reference, so this temporary one is deleted in finally even when
				// SetValue throws.
				var __v = global::Android.Runtime.JavaList.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue (__id, this, new JniObjectReference (__v));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (__v);
				}
			}
		}

		/// <summary>
		/// Backed by a boxed java.lang.Boolean field, so besides true and false it can be null. A
		/// null field comes back as a null managed reference.
		/// </summary>
		[global::Android.Runtime.Register ("mAllowPduOverflow")]
		protected global::Java.Lang.Boolean MAllowPduOverflow {
			get {
				const string __id = "mAllowPduOverflow.Ljava/lang/Boolean;";

				// GetObject returns the managed wrapper for the Java Boolean and takes over the
				// local reference because of TransferLocalRef.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Boolean> (_members.InstanceFields.GetObjectValue (__id, this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "mAllowPduOverflow.Ljava/lang/Boolean;";

				// Makes a new local reference to the Java object behind value. It is deleted after
				// SetValue, because the field holds its own reference from then on.
				IntPtr __v = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue (__id, this, new JniObjectReference (__v));
				} finally {
					JNIEnv.DeleteLocalRef (__v);
				}
			}
		}

		/// <summary>
		/// String field: the getter copies the Java characters into a new managed string, and the
		/// setter builds a new Java string. Edits to the returned string never reach Java without a
		/// set.
		/// </summary>
		[global::Android.Runtime.Register ("mBeaconLayout")]
		protected string MBeaconLayout {
			get {
				const string __id = "mBeaconLayout.Ljava/lang/String;";

				// GetString copies the Java string into managed memory. Because of
				// TransferLocalRef it also releases the local reference that GetObjectValue
				// returned.
				return JNIEnv.GetString (_members.InstanceFields.GetObjectValue (__id, this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "mBeaconLayout.Ljava/lang/String;";

				// NewString creates a Java string with a local reference. That reference is
				// dropped in finally once the field has taken its own.
				IntPtr __v = JNIEnv.NewString (value);
				try {
					_members.InstanceFields.SetValue (__id, this, new JniObjectReference (__v));
				} finally {
					JNIEnv.DeleteLocalRef (__v);
				}
			}
		}

		/// <summary>
		/// Backed by a boxed java.lang.Integer, so a Java null here reads as null rather than as
		/// zero. Callers must check for null before unboxing.
		/// </summary>
		[global::Android.Runtime.Register ("mDBmCorrection")]
		protected global::Java.Lang.Integer MDBmCorrection {
			get {
				const string __id = "mDBmCorrection.Ljava/lang/Integer;";

				return global::Java.Lang.Object.GetObject<global::Java.Lang.Integer> (_members.InstanceFields.GetObjectValue (__id, this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "mDBmCorrection.Ljava/lang/Integer;";

				IntPtr __v = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue (__id, this, new JniObjectReference (__v));
				} finally {
					JNIEnv.DeleteLocalRef (__v);
				}
			}
		}

		/// <summary>java/util/List</summary>
		[global::Android.Runtime.Register ("mDataEndOffsets")]
		protected global::System.Collections.IList MDataEndOffsets {
			// A non-generic IList view of the Java list. Element types are neither declared nor
			// checked on the managed side, so callers must cast each item themselves.
			get {
				const string __id = "mDataEndOffsets.Ljava/util/List;";

				return global::Android.Runtime.JavaList.FromJniHandle (_members.InstanceFields.GetObjectValue (__id, this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "mDataEndOffsets.Ljava/util/List;";

				// Converts the managed list to a Java list local reference for the field
				// assignment. The temporary reference is freed in finally.
				var __v = global::Android.Runtime.JavaList.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue (__id, this, new JniObjectReference (__v));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (__v);
				}
			}
		}

		/// <summary>java/util/List</summary>
		[global::Android.Runtime.Register ("mDataLittleEndianFlags")]
		protected global::System.Collections.IList MDataLittleEndianFlags {
			// Same read path as MDataEndOffsets. Only the field name in the id differs, and
			// elements again come back untyped.
			get {
				const string __id = "mDataLittleEndianFlags.Ljava/util/List;";

				return global::Android.Runtime.JavaList.FromJniHandle (_members.InstanceFields.GetObjectValue (__id, this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "mDataLittleEndianFlags.Ljava/util/List;";

				// The Java field receives the converted list. This side keeps no reference to it
				// after the finally block runs.
				var __v = global::Android.Runtime.JavaList.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue (__id, this, new JniObjectReference (__v));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (__v);
				}
			}
		}

		/// <summary>java/util/List</summary>
		[global::Android.Runtime.Register ("mDataStartOffsets")]
		protected global::System.Collections.IList MDataStartOffsets {
			// Reads the Java list field for data start offsets each time the property is read.
			// Nothing is stored in managed code.
			get {
				const string __id = "mDataStartOffsets.Ljava/util/List;";

				return global::Android.Runtime.JavaList.FromJniHandle (_members.InstanceFields.GetObjectValue (__id, this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "mDataStartOffsets.Ljava/util/List;";

				// Follows the same convert, assign and delete order as the other list setters.
				// Changing that order would either leak the local reference or free it before the
				// field took its own.
				var __v = global::Android.Runtime.JavaList.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue (__id, this, new JniObjectReference (__v));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (__v);
				}
			}
		}

		/// <summary>
		/// Another boxed java.lang.Boolean field. Null, true and false are three distinct states,
		/// so code should not treat null as false without checking.
		/// </summary>
		[global::Android.Runtime.Register ("mExtraFrame")]
		protected global::Java.Lang.Boolean MExtraFrame {
			get {
				const string __id = "mExtraFrame.Ljava/lang/Boolean;";

				return global::Java.Lang.Object.GetObject<global::Java.Lang.Boolean> (_members.InstanceFields.GetObjectValue (__id, this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "mExtraFrame.Ljava/lang/Boolean;";

				// Local reference to the Java Boolean behind value. It is deleted after the
				// assignment.
				IntPtr __v = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue (__id, this, new JniObjectReference (__v));
				} finally {
					JNIEnv.DeleteLocalRef (__v);
				}
			}
		}

		/// <summary>
		/// The only array-typed field here. Its signature "[I" is a Java int[], not a boxed type or
		/// a java.util.List.
		/// </summary>
		[global::Android.Runtime.Register ("mHardwareAssistManufacturers")]
		protected global::System.Collections.Generic.IList<int> MHardwareAssistManufacturers {
			get {
				const string __id = "mHardwareAssistManufacturers.[I";

				// JavaArray<int>.FromJniHandle wraps the Java int array and takes ownership of the
				// local reference. The result is cast to IList<int> for callers.
				return (global::System.Collections.Generic.IList<int>) global::Android.Runtime.JavaArray<int>.FromJniHandle (_members.InstanceFields.GetObjectValue (__id, this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "mHardwareAssistManufacturers.[I";

				// Builds a Java int array from value as a local reference. It is deleted in
				// finally after the field stores its own reference.
				IntPtr __v = JavaArray<int>.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue (__id, this, new JniObjectReference (__v));
				} finally {
					JNIEnv.DeleteLocalRef (__v);
				}
			}
		}

		/// <summary>
		/// String field, read through GetString and written through NewString like MBeaconLayout.
		/// Each access crosses JNI.
		/// </summary>
		[global::Android.Runtime.Register ("mIdentifier")]
		protected string MIdentifier {
			get {
				const string __id = "mIdentifier.Ljava/lang/String;";

				return JNIEnv.GetString (_members.InstanceFields.GetObjectValue (__id, this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "mIdentifier.Ljava/lang/String;";

				// The Java string created here is only needed until SetValue returns, so it is
				// freed in finally.
				IntPtr __v = JNIEnv.NewString (value);
				try {
					_members.InstanceFields.SetValue (__id, this, new JniObjectReference (__v));
				} finally {
					JNIEnv.DeleteLocalRef (__v);
				}
			}
		}

		/// <summary>java/util/List</summary>
		[global::Android.Runtime.Register ("mIdentifierEndOffsets")]
		protected global::System.Collections.IList MIdentifierEndOffsets {
			// Untyped list view of the identifier end-offset field. It is read fresh from Java on
			// every access.
			get {
				const string __id = "mIdentifierEndOffsets.Ljava/util/List;";

				return global::Android.Runtime.JavaList.FromJniHandle (_members.InstanceFields.GetObjectValue (__id, this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "mIdentifierEndOffsets.Ljava/util/List;";

				// Same list conversion as the other list setters. The temporary local reference is
				// always deleted, even when SetValue throws.
				var __v = global::Android.Runtime.JavaList.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue (__id, this, new JniObjectReference (__v));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (__v);
				}
			}
		}

		/// <summary>java/util/List</summary>
		[global::Android.Runtime.Register ("mIdentifierLittleEndianFlags")]
		protected global::System.Collections.IList MIdentifierLittleEndianFlags {
			// List view over the identifier little-endian flag field. Elements arrive as untyped
			// objects on the managed side.
			get {
				const string __id = "mIdentifierLittleEndianFlags.Ljava/util/List;";

				return global::Android.Runtime.JavaList.FromJniHandle (_members.InstanceFields.GetObjectValue (__id, this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "mIdentifierLittleEndianFlags.Ljava/util/List;";

				var __v = global::Android.Runtime.JavaList.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue (__id, this, new JniObjectReference (__v));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (__v);
				}
			}
		}

		/// <summary>java/util/List</summary>
		[global::Android.Runtime.Register ("mIdentifierStartOffsets")]
		protected global::System.Collections.IList MIdentifierStartOffsets {
			// List view over the identifier start-offset field. Use the same access pattern as the
			// other list fields.
			get {
				const string __id = "mIdentifierStartOffsets.Ljava/util/List;";

				return global::Android.Runtime.JavaList.FromJniHandle (_members.InstanceFields.GetObjectValue (__id, this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "mIdentifierStartOffsets.Ljava/util/List;";

				var __v = global::Android.Runtime.JavaList.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue (__id, this, new JniObjectReference (__v));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (__v);
				}
			}
		}

		/// <summary>java/util/List</summary>
		[global::Android.Runtime.Register ("mIdentifierVariableLengthFlags")]
		protected global::System.Collections.IList MIdentifierVariableLengthFlags {
			// List view over the identifier variable-length flag field. Each read crosses JNI
			// again.
			get {
				const string __id = "mIdentifierVariableLengthFlags.Ljava/util/List;";

				return global::Android.Runtime.JavaList.FromJniHandle (_members.InstanceFields.GetObjectValue (__id, this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "mIdentifierVariableLengthFlags.Ljava/util/List;";

				var __v = global::Android.Runtime.JavaList.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue (__id, this, new JniObjectReference (__v));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (__v);
				}
			}
		}

		/// <summary>
		/// Boxed java.lang.Integer field, so it can read as null. It is read and written through a
		/// local reference that is released straight away.
		/// </summary>
		[global::Android.Runtime.Register ("mLayoutSize")]
		protected global::Java.Lang.Integer MLayoutSize {
			get {
				const string __id = "mLayoutSize.Ljava/lang/Integer;";

				return global::Java.Lang.Object.GetObject<global::Java.Lang.Integer> (_members.InstanceFields.GetObjectValue (__id, this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "mLayoutSize.Ljava/lang/Integer;";

				IntPtr __v = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue (__id, this, new JniObjectReference (__v));
				} finally {
					JNIEnv.DeleteLocalRef (__v);
				}
			}
		}

		/// <summary>
		/// Boxed Integer field. It differs from the int property MatchingBeaconTypeCodeEndOffset
		/// below, which calls a Java getter and can never be null.
		/// </summary>
		[global::Android.Runtime.Register ("mMatchingBeaconTypeCodeEndOffset")]
		protected global::Java.Lang.Integer MMatchingBeaconTypeCodeEndOffset {
			get {
				const string __id = "mMatchingBeaconTypeCodeEndOffset.Ljava/lang/Integer;";

				return global::Java.Lang.Object.GetObject<global::Java.Lang.Integer> (_members.InstanceFields.GetObjectValue (__id, this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "mMatchingBeaconTypeCodeEndOffset.Ljava/lang/Integer;";

				IntPtr __v = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue (__id, this, new JniObjectReference (__v));
				} finally {
					JNIEnv.DeleteLocalRef (__v);
				}
			}
		}

		/// <summary>
		/// Boxed Integer field for the start offset. The Java getter
		/// MatchingBeaconTypeCodeStartOffset returns a plain int instead.
		/// </summary>
		[global::Android.Runtime.Register ("mMatchingBeaconTypeCodeStartOffset")]
		protected global::Java.Lang.Integer MMatchingBeaconTypeCodeStartOffset {
			get {
				const string __id = "mMatchingBeaconTypeCodeStartOffset.Ljava/lang/Integer;";

				return global::Java.Lang.Object.GetObject<global::Java.Lang.Integer> (_members.InstanceFields.GetObjectValue (__id, this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "mMatchingBeaconTypeCodeStartOffset.Ljava/lang/Integer;";

				IntPtr __v = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue (__id, this, new JniObjectReference (__v));
				} finally {
					JNIEnv.DeleteLocalRef (__v);
				}
			}
		}

		/// <summary>
		/// Boxed Integer field that is nullable on both the Java and the managed side.
		/// </summary>
		[global::Android.Runtime.Register ("mPowerEndOffset")]
		protected global::Java.Lang.Integer MPowerEndOffset {
			get {
				const string __id = "mPowerEndOffset.Ljava/lang/Integer;";

				return global::Java.Lang.Object.GetObject<global::Java.Lang.Integer> (_members.InstanceFields.GetObjectValue (__id, this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "mPowerEndOffset.Ljava/lang/Integer;";

				IntPtr __v = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue (__id, this, new JniObjectReference (__v));
				} finally {
					JNIEnv.DeleteLocalRef (__v);
				}
			}
		}

		/// <summary>
		/// Boxed Integer field, read and written with the same local-reference handling as
		/// MPowerEndOffset.
		/// </summary>
		[global::Android.Runtime.Register ("mPowerStartOffset")]
		protected global::Java.Lang.Integer MPowerStartOffset {
			get {
				const string __id = "mPowerStartOffset.Ljava/lang/Integer;";

				return global::Java.Lang.Object.GetObject<global::Java.Lang.Integer> (_members.InstanceFields.GetObjectValue (__id, this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "mPowerStartOffset.Ljava/lang/Integer;";

				IntPtr __v = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue (__id, this, new JniObjectReference (__v));
				} finally {
					JNIEnv.DeleteLocalRef (__v);
				}
			}
		}

		/// <summary>
		/// Backed by a boxed java.lang.Long ("Ljava/lang/Long;"), so it holds a 64-bit value or
		/// null.
		/// </summary>
		[global::Android.Runtime.Register ("mServiceUuid")]
		protected global::Java.Lang.Long MServiceUuid {
			get {
				const string __id = "mServiceUuid.Ljava/lang/Long;";

				return global::Java.Lang.Object.GetObject<global::Java.Lang.Long> (_members.InstanceFields.GetObjectValue (__id, this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "mServiceUuid.Ljava/lang/Long;";

				IntPtr __v = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue (__id, this, new JniObjectReference (__v));
				} finally {
					JNIEnv.DeleteLocalRef (__v);
				}
			}
		}

		/// <summary>
		/// Boxed Integer field. The public ServiceUuidEndOffset property calls a Java getter
		/// instead of reading this field.
		/// </summary>
		[global::Android.Runtime.Register ("mServiceUuidEndOffset")]
		protected global::Java.Lang.Integer MServiceUuidEndOffset {
			get {
				const string __id = "mServiceUuidEndOffset.Ljava/lang/Integer;";

				return global::Java.Lang.Object.GetObject<global::Java.Lang.Integer> (_members.InstanceFields.GetObjectValue (__id, this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "mServiceUuidEndOffset.Ljava/lang/Integer;";

				IntPtr __v = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue (__id, this, new JniObjectReference (__v));
				} finally {
					JNIEnv.DeleteLocalRef (__v);
				}
			}
		}

		/// <summary>
		/// Handle of the Java class object held by _members. It is internal, so other code in this
		/// assembly can use the class reference without a lookup of its own.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Returning _members lets the base Java.Lang.Object route field and method lookups for
		/// this object through this type's table.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Java class handle that the runtime compares against when deciding how to dispatch calls
		/// for this object.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Managed counterpart of ThresholdClass. A managed subclass keeps this value, which tells
		/// the runtime where the Java binding stops and subclass code starts.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java object that already exists. The transfer argument states whether the new
		/// wrapper takes ownership of javaReference or only borrows it.
		/// </summary>
		protected BeaconParser (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Creates a new Java object through its no-argument constructor, signature "()V".
		/// </summary>
		[Register (".ctor", "()V", "")]
		public unsafe BeaconParser () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			const string __id = "()V";

			// A handle is already set when the Java side created the object and is now activating
			// its managed peer. Returning here avoids building a second Java object.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			// Passes the runtime type, so a managed subclass gets an instance of its own Java
			// class rather than the base BeaconParser class.
			var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), null);
			// SetHandle takes over the local reference before the Java constructor runs, so any
			// callback made during construction can already find this managed peer.
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			// Runs the Java constructor on the object that was just allocated. It must come after
			// SetHandle and take the same id as StartCreateInstance.
			_members.InstanceMethods.FinishCreateInstance (__id, this, null);
		}

		/// <summary>
		/// Creates the Java object through the constructor that takes one Java string, signature
		/// "(Ljava/lang/String;)V".
		/// </summary>
		[Register (".ctor", "(Ljava/lang/String;)V", "")]
		public unsafe BeaconParser (string? identifier) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			const string __id = "(Ljava/lang/String;)V";

			// Skips creation when the object already has a Java handle, as in the no-argument
			// constructor.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			// Turns identifier into a Java string local reference. The finally block frees it
			// whether or not construction succeeds.
			IntPtr native_identifier = JNIEnv.NewString (identifier);
			try {
				// One argument slot on the stack holds the Java string handle, so nothing is
				// allocated on the heap to pass it.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_identifier);
				// Same start, set-handle, finish sequence as the no-argument constructor, but with
				// __args passed to both calls.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_identifier);
			}
		}

		/// <summary>
		/// Cached delegate for the handler below. It stays null until the runtime first asks for
		/// the handler.
		/// </summary>
		static Delegate? cb_getDataFieldCount;
#pragma warning disable 0169
		/// <summary>
		/// Named in the Register attribute on DataFieldCount. The runtime looks it up by that name
		/// when a managed subclass overrides the property, and uses the result as the native method
		/// Java calls.
		/// </summary>
		static Delegate GetGetDataFieldCountHandler ()
		{
			// Built on first request and reused after that. CreateDelegate wraps
			// n_GetDataFieldCount so that exceptions are passed to Java instead of crossing the
			// native boundary unhandled.
			if (cb_getDataFieldCount is null)
				cb_getDataFieldCount = JNINativeWrapper.CreateDelegate ((Func<nint, nint, int>) n_GetDataFieldCount);
			return cb_getDataFieldCount;
		}

		/// <summary>
		/// Entry point from Java. It finds the managed object for native__this without taking
		/// ownership, then reads the virtual property so that a subclass override runs.
		/// </summary>
		static int n_GetDataFieldCount (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Altbeacon.Beacon.BeaconParser __this = global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.BeaconParser> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Returned to Java as an int. A Java call that reaches here sees the overridden value,
			// not the Java method's own result.
			return __this.DataFieldCount;
		}
#pragma warning restore 0169

		/// <summary>
		/// Calls the Java method getDataFieldCount. The signature "()I" means no arguments and an
		/// int result.
		/// </summary>
		public virtual unsafe int DataFieldCount {
			[Register ("getDataFieldCount", "()I", "GetGetDataFieldCountHandler")]
			get {
				const string __id = "getDataFieldCount.()I";
				// InvokeVirtualInt32Method dispatches the call through the Java method table, so
				// an override in Java or a registered managed override decides the result.
				int __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			}
		}

		/// <summary>
		/// Delegate cache for the ExtraDataParsers handler. It is created once on first request.
		/// </summary>
		static Delegate? cb_getExtraDataParsers;
#pragma warning disable 0169
		static Delegate GetGetExtraDataParsersHandler ()
		{
			if (cb_getExtraDataParsers is null)
				cb_getExtraDataParsers = JNINativeWrapper.CreateDelegate ((Func<nint, nint, nint>) n_GetExtraDataParsers);
			return cb_getExtraDataParsers;
		}

		/// <summary>
		/// Java-side entry that returns the managed property's list to Java.
		/// </summary>
		static IntPtr n_GetExtraDataParsers (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Altbeacon.Beacon.BeaconParser __this = global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.BeaconParser> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Converts the managed list to a Java list and returns a local reference, which the
			// Java caller then owns.
			return JavaList<global::Org.Altbeacon.Beacon.BeaconParser>.ToLocalJniHandle (__this.ExtraDataParsers);
		}
#pragma warning restore 0169

		/// <summary>java/util/List</summary>
		public virtual unsafe global::System.Collections.Generic.IList<global::Org.Altbeacon.Beacon.BeaconParser> ExtraDataParsers {
			// Calls getExtraDataParsers, which returns a java.util.List that is surfaced here as a
			// typed IList of BeaconParser.
			[Register ("getExtraDataParsers", "()Ljava/util/List;", "GetGetExtraDataParsersHandler")]
			get {
				const string __id = "getExtraDataParsers.()Ljava/util/List;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// FromJniHandle wraps the returned Java list and takes over its local reference. A
				// null Java result gives null.
				return global::Android.Runtime.JavaList<global::Org.Altbeacon.Beacon.BeaconParser>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate? cb_getIdentifier;
#pragma warning disable 0169
		static Delegate GetGetIdentifierHandler ()
		{
			if (cb_getIdentifier is null)
				cb_getIdentifier = JNINativeWrapper.CreateDelegate ((Func<nint, nint, nint>) n_GetIdentifier);
			return cb_getIdentifier;
		}

		/// <summary>
		/// Callback for getIdentifier. It calls the managed property and turns the string into a
		/// new Java string.
		/// </summary>
		static IntPtr n_GetIdentifier (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Altbeacon.Beacon.BeaconParser __this = global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.BeaconParser> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// NewString returns a local reference that belongs to the Java caller.
			return JNIEnv.NewString (__this.Identifier);
		}
#pragma warning restore 0169

		public virtual unsafe string? Identifier {
			[Register ("getIdentifier", "()Ljava/lang/String;", "GetGetIdentifierHandler")]
			get {
				const string __id = "getIdentifier.()Ljava/lang/String;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// Copies the Java string into a managed string and releases the local reference.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate? cb_getIdentifierCount;
#pragma warning disable 0169
		static Delegate GetGetIdentifierCountHandler ()
		{
			if (cb_getIdentifierCount is null)
				cb_getIdentifierCount = JNINativeWrapper.CreateDelegate ((Func<nint, nint, int>) n_GetIdentifierCount);
			return cb_getIdentifierCount;
		}

		/// <summary>
		/// Forwards a Java call of getIdentifierCount to the managed property, so a subclass
		/// override can supply the count.
		/// </summary>
		static int n_GetIdentifierCount (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Altbeacon.Beacon.BeaconParser __this = global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.BeaconParser> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.IdentifierCount;
		}
#pragma warning restore 0169

		/// <summary>
		/// Calls the Java int getter getIdentifierCount on every access. Nothing is cached on the
		/// managed side.
		/// </summary>
		public virtual unsafe int IdentifierCount {
			[Register ("getIdentifierCount", "()I", "GetGetIdentifierCountHandler")]
			get {
				const string __id = "getIdentifierCount.()I";
				int __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			}
		}

		static Delegate? cb_getLayout;
#pragma warning disable 0169
		static Delegate GetGetLayoutHandler ()
		{
			if (cb_getLayout is null)
				cb_getLayout = JNINativeWrapper.CreateDelegate ((Func<nint, nint, nint>) n_GetLayout);
			return cb_getLayout;
		}

		/// <summary>
		/// Callback for getLayout that hands the managed string to Java as a new Java string.
		/// </summary>
		static IntPtr n_GetLayout (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Altbeacon.Beacon.BeaconParser __this = global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.BeaconParser> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewString (__this.Layout);
		}
#pragma warning restore 0169

		/// <summary>
		/// Returns a managed copy of the string that the Java getLayout method returns. A Java null
		/// comes back as null.
		/// </summary>
		public virtual unsafe string? Layout {
			[Register ("getLayout", "()Ljava/lang/String;", "GetGetLayoutHandler")]
			get {
				const string __id = "getLayout.()Ljava/lang/String;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate? cb_getMServiceUuidStartOffset;
#pragma warning disable 0169
		static Delegate GetGetMServiceUuidStartOffsetHandler ()
		{
			if (cb_getMServiceUuidStartOffset is null)
				cb_getMServiceUuidStartOffset = JNINativeWrapper.CreateDelegate ((Func<nint, nint, int>) n_GetMServiceUuidStartOffset);
			return cb_getMServiceUuidStartOffset;
		}

		/// <summary>
		/// Routes a Java call of getMServiceUuidStartOffset to the managed property.
		/// </summary>
		static int n_GetMServiceUuidStartOffset (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Altbeacon.Beacon.BeaconParser __this = global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.BeaconParser> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.MServiceUuidStartOffset;
		}
#pragma warning restore 0169

		/// <summary>
		/// Unlike the boxed MServiceUuidEndOffset field, this calls a Java getter that returns a
		/// plain int, so the result is never null.
		/// </summary>
		public virtual unsafe int MServiceUuidStartOffset {
			[Register ("getMServiceUuidStartOffset", "()I", "GetGetMServiceUuidStartOffsetHandler")]
			get {
				const string __id = "getMServiceUuidStartOffset.()I";
				int __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			}
		}

		static Delegate? cb_getMatchingBeaconTypeCode;
#pragma warning disable 0169
		static Delegate GetGetMatchingBeaconTypeCodeHandler ()
		{
			if (cb_getMatchingBeaconTypeCode is null)
				cb_getMatchingBeaconTypeCode = JNINativeWrapper.CreateDelegate ((Func<nint, nint, nint>) n_GetMatchingBeaconTypeCode);
			return cb_getMatchingBeaconTypeCode;
		}

		/// <summary>
		/// Callback for getMatchingBeaconTypeCode. It returns a local reference to the Java Long
		/// behind the managed value.
		/// </summary>
		static IntPtr n_GetMatchingBeaconTypeCode (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Altbeacon.Beacon.BeaconParser __this = global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.BeaconParser> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.MatchingBeaconTypeCode);
		}
#pragma warning restore 0169

		/// <summary>
		/// Returns a boxed java.lang.Long and may be null. GetObject takes over the returned local
		/// reference.
		/// </summary>
		public virtual unsafe global::Java.Lang.Long? MatchingBeaconTypeCode {
			[Register ("getMatchingBeaconTypeCode", "()Ljava/lang/Long;", "GetGetMatchingBeaconTypeCodeHandler")]
			get {
				const string __id = "getMatchingBeaconTypeCode.()Ljava/lang/Long;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Long> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate? cb_getMatchingBeaconTypeCodeEndOffset;
#pragma warning disable 0169
		static Delegate GetGetMatchingBeaconTypeCodeEndOffsetHandler ()
		{
			if (cb_getMatchingBeaconTypeCodeEndOffset is null)
				cb_getMatchingBeaconTypeCodeEndOffset = JNINativeWrapper.CreateDelegate ((Func<nint, nint, int>) n_GetMatchingBeaconTypeCodeEndOffset);
			return cb_getMatchingBeaconTypeCodeEndOffset;
		}

		/// <summary>
		/// Java entry for the end-offset getter. It reads the managed virtual property.
		/// </summary>
		static int n_GetMatchingBeaconTypeCodeEndOffset (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Altbeacon.Beacon.BeaconParser __this = global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.BeaconParser> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.MatchingBeaconTypeCodeEndOffset;
		}
#pragma warning restore 0169

		/// <summary>
		/// Calls the Java int getter. Compare it with the nullable Integer field
		/// MMatchingBeaconTypeCodeEndOffset above.
		/// </summary>
		public virtual unsafe int MatchingBeaconTypeCodeEndOffset {
			[Register ("getMatchingBeaconTypeCodeEndOffset", "()I", "GetGetMatchingBeaconTypeCodeEndOffsetHandler")]
			get {
				const string __id = "getMatchingBeaconTypeCodeEndOffset.()I";
				int __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			}
		}

		static Delegate? cb_getMatchingBeaconTypeCodeStartOffset;
#pragma warning disable 0169
		static Delegate GetGetMatchingBeaconTypeCodeStartOffsetHandler ()
		{
			if (cb_getMatchingBeaconTypeCodeStartOffset is null)
				cb_getMatchingBeaconTypeCodeStartOffset = JNINativeWrapper.CreateDelegate ((Func<nint, nint, int>) n_GetMatchingBeaconTypeCodeStartOffset);
			return cb_getMatchingBeaconTypeCodeStartOffset;
		}

		/// <summary>
		/// Java entry for the start-offset getter. It reads the managed virtual property.
		/// </summary>
		static int n_GetMatchingBeaconTypeCodeStartOffset (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Altbeacon.Beacon.BeaconParser __this = global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.BeaconParser> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.MatchingBeaconTypeCodeStartOffset;
		}
#pragma warning restore 0169

		/// <summary>
		/// Calls the Java int getter getMatchingBeaconTypeCodeStartOffset on every read.
		/// </summary>
		public virtual unsafe int MatchingBeaconTypeCodeStartOffset {
			[Register ("getMatchingBeaconTypeCodeStartOffset", "()I", "GetGetMatchingBeaconTypeCodeStartOffsetHandler")]
			get {
				const string __id = "getMatchingBeaconTypeCodeStartOffset.()I";
				int __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			}
		}

		static Delegate? cb_getPowerCorrection;
#pragma warning disable 0169
		static Delegate GetGetPowerCorrectionHandler ()
		{
			if (cb_getPowerCorrection is null)
				cb_getPowerCorrection = JNINativeWrapper.CreateDelegate ((Func<nint, nint, int>) n_GetPowerCorrection);
			return cb_getPowerCorrection;
		}

		/// <summary>
		/// Passes a Java call of getPowerCorrection to the managed property, so an override can
		/// supply the value.
		/// </summary>
		static int n_GetPowerCorrection (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Altbeacon.Beacon.BeaconParser __this = global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.BeaconParser> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.PowerCorrection;
		}
#pragma warning restore 0169

		/// <summary>
		/// Int result of the Java getPowerCorrection method. The signature "()I" rules out null.
		/// </summary>
		public virtual unsafe int PowerCorrection {
			[Register ("getPowerCorrection", "()I", "GetGetPowerCorrectionHandler")]
			get {
				const string __id = "getPowerCorrection.()I";
				int __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			}
		}

		static Delegate? cb_getServiceUuid;
#pragma warning disable 0169
		static Delegate GetGetServiceUuidHandler ()
		{
			if (cb_getServiceUuid is null)
				cb_getServiceUuid = JNINativeWrapper.CreateDelegate ((Func<nint, nint, nint>) n_GetServiceUuid);
			return cb_getServiceUuid;
		}

		/// <summary>
		/// Callback for getServiceUuid. It returns a local reference to the managed property's Java
		/// Long.
		/// </summary>
		static IntPtr n_GetServiceUuid (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Altbeacon.Beacon.BeaconParser __this = global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.BeaconParser> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.ServiceUuid);
		}
#pragma warning restore 0169

		/// <summary>
		/// Calls getServiceUuid and wraps the boxed Long result, which may be null.
		/// </summary>
		public virtual unsafe global::Java.Lang.Long? ServiceUuid {
			[Register ("getServiceUuid", "()Ljava/lang/Long;", "GetGetServiceUuidHandler")]
			get {
				const string __id = "getServiceUuid.()Ljava/lang/Long;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Long> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate? cb_getServiceUuidEndOffset;
#pragma warning disable 0169
		static Delegate GetGetServiceUuidEndOffsetHandler ()
		{
			if (cb_getServiceUuidEndOffset is null)
				cb_getServiceUuidEndOffset = JNINativeWrapper.CreateDelegate ((Func<nint, nint, int>) n_GetServiceUuidEndOffset);
			return cb_getServiceUuidEndOffset;
		}

		/// <summary>
		/// Java entry for getServiceUuidEndOffset. It reads the managed virtual property.
		/// </summary>
		static int n_GetServiceUuidEndOffset (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Altbeacon.Beacon.BeaconParser __this = global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.BeaconParser> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.ServiceUuidEndOffset;
		}
#pragma warning restore 0169

		/// <summary>
		/// Calls the Java int getter getServiceUuidEndOffset on every access.
		/// </summary>
		public virtual unsafe int ServiceUuidEndOffset {
			[Register ("getServiceUuidEndOffset", "()I", "GetGetServiceUuidEndOffsetHandler")]
			get {
				const string __id = "getServiceUuidEndOffset.()I";
				int __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			}
		}

		static Delegate? cb_addExtraDataParser_Lorg_altbeacon_beacon_BeaconParser_;
#pragma warning disable 0169
		static Delegate GetAddExtraDataParser_Lorg_altbeacon_beacon_BeaconParser_Handler ()
		{
			if (cb_addExtraDataParser_Lorg_altbeacon_beacon_BeaconParser_ is null)
				cb_addExtraDataParser_Lorg_altbeacon_beacon_BeaconParser_ = JNINativeWrapper.CreateDelegate ((Func<nint, nint, nint, bool>) n_AddExtraDataParser_Lorg_altbeacon_beacon_BeaconParser_);
			return cb_addExtraDataParser_Lorg_altbeacon_beacon_BeaconParser_;
		}

		/// <summary>
		/// Java calls this when it invokes addExtraDataParser on an object whose managed subclass
		/// overrides AddExtraDataParser.
		/// </summary>
		static bool n_AddExtraDataParser_Lorg_altbeacon_beacon_BeaconParser_ (IntPtr jnienv, IntPtr native__this, IntPtr native_extraDataParser)
		{
			global::Org.Altbeacon.Beacon.BeaconParser __this = global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.BeaconParser> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Gets the managed wrapper for the argument without taking ownership, because the
			// reference still belongs to the Java caller. A null argument gives null.
			global::Org.Altbeacon.Beacon.BeaconParser? extraDataParser = global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.BeaconParser> (native_extraDataParser, JniHandleOwnership.DoNotTransfer);
			bool __ret = __this.AddExtraDataParser (extraDataParser);
			return __ret;
		}
#pragma warning restore 0169

		[Register ("addExtraDataParser", "(Lorg/altbeacon/beacon/BeaconParser;)Z", "GetAddExtraDataParser_Lorg_altbeacon_beacon_BeaconParser_Handler")]
		public virtual unsafe bool AddExtraDataParser (global::Org.Altbeacon.Beacon.BeaconParser? extraDataParser)
		{
			const string __id = "addExtraDataParser.(Lorg/altbeacon/beacon/BeaconParser;)Z";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// A null managed parser is passed as a null Java reference. Otherwise the parser's
			// existing handle is passed.
			__args [0] = new JniArgumentValue ((extraDataParser == null) ? IntPtr.Zero : ((global::Java.Lang.Object) extraDataParser).Handle);
			var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
			// Keeps extraDataParser reachable until the Java call has returned, so its handle
			// cannot be released by finalization while Java is still using it.
			System.GC.KeepAlive (extraDataParser);
			return __rm;
		}

		[Register ("bytesToHex", "([B)Ljava/lang/String;", "")]
		protected static unsafe string? BytesToHex (byte[]? bytes)
		{
			// Copies bytes into a new Java byte array, because Java cannot read a managed array
			// directly.
			IntPtr native_bytes = JNIEnv.NewArray (bytes);
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (native_bytes);
			global::Java.Interop.JniObjectReference __result;
			try {
				// A static Java method with signature "([B)Ljava/lang/String;". It has no managed
				// handler, so subclasses cannot override it.
				__result = _members.StaticMethods.InvokeObjectMethod ("bytesToHex.([B)Ljava/lang/String;", __args);
				return JNIEnv.GetString (__result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				if (bytes != null) {
					// Copies any changes the Java method made back into the caller's array, then
					// deletes the Java array. Both steps run only when bytes was not null.
					JNIEnv.CopyArray (native_bytes, bytes);
					JNIEnv.DeleteLocalRef (native_bytes);
				}
				// Keeps the managed array reachable until the copy-back has finished.
				global::System.GC.KeepAlive (bytes);
			}
		}

		static Delegate? cb_fromScanData_arrayBILandroid_bluetooth_BluetoothDevice_;
#pragma warning disable 0169
		static Delegate GetFromScanData_arrayBILandroid_bluetooth_BluetoothDevice_Handler ()
		{
			if (cb_fromScanData_arrayBILandroid_bluetooth_BluetoothDevice_ is null)
				cb_fromScanData_arrayBILandroid_bluetooth_BluetoothDevice_ = JNINativeWrapper.CreateDelegate ((Func<nint, nint, nint, int, nint, nint>) n_FromScanData_arrayBILandroid_bluetooth_BluetoothDevice_);
			return cb_fromScanData_arrayBILandroid_bluetooth_BluetoothDevice_;
		}

		/// <summary>
		/// Java entry for the three-argument fromScanData. It converts each Java argument into a
		/// managed one before calling the override.
		/// </summary>
		static IntPtr n_FromScanData_arrayBILandroid_bluetooth_BluetoothDevice_ (IntPtr jnienv, IntPtr native__this, IntPtr native_scanData, int rssi, IntPtr native_device)
		{
			global::Org.Altbeacon.Beacon.BeaconParser __this = global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.BeaconParser> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// GetArray makes a managed copy of the Java byte array. DoNotTransfer leaves the
			// reference with the Java caller.
			byte[]? scanData = (byte[]?) JNIEnv.GetArray (native_scanData, JniHandleOwnership.DoNotTransfer, typeof (byte));
			global::Android.Bluetooth.BluetoothDevice? device = global::Java.Lang.Object.GetObject<global::Android.Bluetooth.BluetoothDevice> (native_device, JniHandleOwnership.DoNotTransfer);
			// Calls the managed override and converts the Beacon it returns into a local reference
			// for Java.
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.FromScanData (scanData, rssi, device));
			// Writes back any changes the override made to the copied array, so the Java caller's
			// array matches the managed one.
			if (scanData != null)
				JNIEnv.CopyArray (scanData, native_scanData);
			return __ret;
		}
#pragma warning restore 0169

		[Register ("fromScanData", "([BILandroid/bluetooth/BluetoothDevice;)Lorg/altbeacon/beacon/Beacon;", "GetFromScanData_arrayBILandroid_bluetooth_BluetoothDevice_Handler")]
		public virtual unsafe global::Org.Altbeacon.Beacon.Beacon? FromScanData (byte[]? scanData, int rssi, global::Android.Bluetooth.BluetoothDevice? device)
		{
			const string __id = "fromScanData.([BILandroid/bluetooth/BluetoothDevice;)Lorg/altbeacon/beacon/Beacon;";
			// Copies scanData into a new Java byte array before the call. A local reference to
			// that array goes in the first argument slot.
			IntPtr native_scanData = JNIEnv.NewArray (scanData);
			JniArgumentValue* __args = stackalloc JniArgumentValue [3];
			__args [0] = new JniArgumentValue (native_scanData);
			// rssi is passed as a plain Java int. It is the only argument here that is not a
			// reference.
			__args [1] = new JniArgumentValue (rssi);
			// A null device is passed as a null Java reference. Otherwise the Bluetooth device's
			// existing handle is passed.
			__args [2] = new JniArgumentValue ((device == null) ? IntPtr.Zero : ((global::Java.Lang.Object) device).Handle);
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// Wraps the Beacon that Java returns and takes over its local reference. If Java
				// returns null, this returns null.
				return global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.Beacon> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				if (scanData != null) {
					// Copies the Java array back into scanData so that changes made during parsing
					// reach the caller, then deletes the temporary Java array.
					JNIEnv.CopyArray (native_scanData, scanData);
					JNIEnv.DeleteLocalRef (native_scanData);
				}
				global::System.GC.KeepAlive (scanData);
				global::System.GC.KeepAlive (device);
			}
		}

		static Delegate? cb_fromScanData_arrayBILandroid_bluetooth_BluetoothDevice_Lorg_altbeacon_beacon_Beacon_;
#pragma warning disable 0169
		static Delegate GetFromScanData_arrayBILandroid_bluetooth_BluetoothDevice_Lorg_altbeacon_beacon_Beacon_Handler ()
		{
			if (cb_fromScanData_arrayBILandroid_bluetooth_BluetoothDevice_Lorg_altbeacon_beacon_Beacon_ is null)
				cb_fromScanData_arrayBILandroid_bluetooth_BluetoothDevice_Lorg_altbeacon_beacon_Beacon_ = JNINativeWrapper.CreateDelegate ((Func<nint, nint, nint, int, nint, nint, nint>) n_FromScanData_arrayBILandroid_bluetooth_BluetoothDevice_Lorg_altbeacon_beacon_Beacon_);
			return cb_fromScanData_arrayBILandroid_bluetooth_BluetoothDevice_Lorg_altbeacon_beacon_Beacon_;
		}

		/// <summary>
		/// Java entry for the four-argument fromScanData. It converts the byte array, device and
		/// beacon before calling the managed override.
		/// </summary>
		static IntPtr n_FromScanData_arrayBILandroid_bluetooth_BluetoothDevice_Lorg_altbeacon_beacon_Beacon_ (IntPtr jnienv, IntPtr native__this, IntPtr native_bytesToProcess, int rssi, IntPtr native_device, IntPtr native_beacon)
		{
			global::Org.Altbeacon.Beacon.BeaconParser __this = global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.BeaconParser> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			byte[]? bytesToProcess = (byte[]?) JNIEnv.GetArray (native_bytesToProcess, JniHandleOwnership.DoNotTransfer, typeof (byte));
			global::Android.Bluetooth.BluetoothDevice? device = global::Java.Lang.Object.GetObject<global::Android.Bluetooth.BluetoothDevice> (native_device, JniHandleOwnership.DoNotTransfer);
			global::Org.Altbeacon.Beacon.Beacon? beacon = global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.Beacon> (native_beacon, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.FromScanData (bytesToProcess, rssi, device, beacon));
			// Writes the managed array back into Java's array after the override returns, in the
			// same way as the three-argument callback.
			if (bytesToProcess != null)
				JNIEnv.CopyArray (bytesToProcess, native_bytesToProcess);
			return __ret;
		}
#pragma warning restore 0169

		[Register ("fromScanData", "([BILandroid/bluetooth/BluetoothDevice;Lorg/altbeacon/beacon/Beacon;)Lorg/altbeacon/beacon/Beacon;", "GetFromScanData_arrayBILandroid_bluetooth_BluetoothDevice_Lorg_altbeacon_beacon_Beacon_Handler")]
		protected virtual unsafe global::Org.Altbeacon.Beacon.Beacon? FromScanData (byte[]? bytesToProcess, int rssi, global::Android.Bluetooth.BluetoothDevice? device, global::Org.Altbeacon.Beacon.Beacon? beacon)
		{
			const string __id = "fromScanData.([BILandroid/bluetooth/BluetoothDevice;Lorg/altbeacon/beacon/Beacon;)Lorg/altbeacon/beacon/Beacon;";
			IntPtr native_bytesToProcess = JNIEnv.NewArray (bytesToProcess);
			JniArgumentValue* __args = stackalloc JniArgumentValue [4];
			__args [0] = new JniArgumentValue (native_bytesToProcess);
			__args [1] = new JniArgumentValue (rssi);
			__args [2] = new JniArgumentValue ((device == null) ? IntPtr.Zero : ((global::Java.Lang.Object) device).Handle);
			// A null beacon becomes a null Java reference, so the Java method receives no beacon
			// in that case.
			__args [3] = new JniArgumentValue ((beacon == null) ? IntPtr.Zero : beacon.Handle);
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.Beacon> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				if (bytesToProcess != null) {
					// Copies Java's array back into bytesToProcess and then frees the temporary
					// Java array. Both steps are skipped when the input was null.
					JNIEnv.CopyArray (native_bytesToProcess, bytesToProcess);
					JNIEnv.DeleteLocalRef (native_bytesToProcess);
				}
				// All three managed arguments stay reachable until the Java call and the copy-back
				// have finished.
				global::System.GC.KeepAlive (bytesToProcess);
				global::System.GC.KeepAlive (device);
				global::System.GC.KeepAlive (beacon);
			}
		}

		static Delegate? cb_getBeaconAdvertisementData_Lorg_altbeacon_beacon_Beacon_;
#pragma warning disable 0169
		static Delegate GetGetBeaconAdvertisementData_Lorg_altbeacon_beacon_Beacon_Handler ()
		{
			if (cb_getBeaconAdvertisementData_Lorg_altbeacon_beacon_Beacon_ is null)
				cb_getBeaconAdvertisementData_Lorg_altbeacon_beacon_Beacon_ = JNINativeWrapper.CreateDelegate ((Func<nint, nint, nint, nint>) n_GetBeaconAdvertisementData_Lorg_altbeacon_beacon_Beacon_);
			return cb_getBeaconAdvertisementData_Lorg_altbeacon_beacon_Beacon_;
		}

		/// <summary>
		/// Callback for getBeaconAdvertisementData. The managed byte[] result is copied into a new
		/// Java array that the caller owns.
		/// </summary>
		static IntPtr n_GetBeaconAdvertisementData_Lorg_altbeacon_beacon_Beacon_ (IntPtr jnienv, IntPtr native__this, IntPtr native_beacon)
		{
			global::Org.Altbeacon.Beacon.BeaconParser __this = global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.BeaconParser> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Org.Altbeacon.Beacon.Beacon? beacon = global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.Beacon> (native_beacon, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.NewArray (__this.GetBeaconAdvertisementData (beacon));
			return __ret;
		}
#pragma warning restore 0169

		[Register ("getBeaconAdvertisementData", "(Lorg/altbeacon/beacon/Beacon;)[B", "GetGetBeaconAdvertisementData_Lorg_altbeacon_beacon_Beacon_Handler")]
		public virtual unsafe byte[]? GetBeaconAdvertisementData (global::Org.Altbeacon.Beacon.Beacon? beacon)
		{
			const string __id = "getBeaconAdvertisementData.(Lorg/altbeacon/beacon/Beacon;)[B";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((beacon == null) ? IntPtr.Zero : beacon.Handle);
			// GetArray copies the Java byte[] into a new managed array and releases the returned
			// local reference. A null Java result gives null.
			byte[]? __retval = (byte[]?) JNIEnv.GetArray (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args).Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			global::System.GC.KeepAlive (beacon);
			return __retval;
		}

		static Delegate? cb_getHardwareAssistManufacturers;
#pragma warning disable 0169
		static Delegate GetGetHardwareAssistManufacturersHandler ()
		{
			if (cb_getHardwareAssistManufacturers is null)
				cb_getHardwareAssistManufacturers = JNINativeWrapper.CreateDelegate ((Func<nint, nint, nint>) n_GetHardwareAssistManufacturers);
			return cb_getHardwareAssistManufacturers;
		}

		/// <summary>
		/// Callback for getHardwareAssistManufacturers. It copies the managed int[] into a new Java
		/// int array.
		/// </summary>
		static IntPtr n_GetHardwareAssistManufacturers (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Altbeacon.Beacon.BeaconParser __this = global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.BeaconParser> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewArray (__this.GetHardwareAssistManufacturers ());
		}
#pragma warning restore 0169

		[Register ("getHardwareAssistManufacturers", "()[I", "GetGetHardwareAssistManufacturersHandler")]
		public virtual unsafe int[]? GetHardwareAssistManufacturers ()
		{
			const string __id = "getHardwareAssistManufacturers.()[I";
			return (int[]?) JNIEnv.GetArray (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef, typeof (int));
		}

		static Delegate? cb_getIdentifierByteCount_I;
#pragma warning disable 0169
		static Delegate GetGetIdentifierByteCount_IHandler ()
		{
			if (cb_getIdentifierByteCount_I is null)
				cb_getIdentifierByteCount_I = JNINativeWrapper.CreateDelegate ((Func<nint, nint, int, int>) n_GetIdentifierByteCount_I);
			return cb_getIdentifierByteCount_I;
		}

		/// <summary>
		/// Java entry for getIdentifierByteCount. The int argument crosses JNI unchanged.
		/// </summary>
		static int n_GetIdentifierByteCount_I (IntPtr jnienv, IntPtr native__this, int identifierNum)
		{
			global::Org.Altbeacon.Beacon.BeaconParser __this = global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.BeaconParser> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.GetIdentifierByteCount (identifierNum);
		}
#pragma warning restore 0169

		[Register ("getIdentifierByteCount", "(I)I", "GetGetIdentifierByteCount_IHandler")]
		public virtual unsafe int GetIdentifierByteCount (int identifierNum)
		{
			const string __id = "getIdentifierByteCount.(I)I";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (identifierNum);
			var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
			return __rm;
		}

		[Register ("longToByteArray", "(JI)[B", "")]
		public static unsafe byte[]? LongToByteArray (long longValue, int length)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (longValue);
			__args [1] = new JniArgumentValue (length);
			return (byte[]?) JNIEnv.GetArray (_members.StaticMethods.InvokeObjectMethod ("longToByteArray.(JI)[B", __args).Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
		}

		[Register ("longToByteArray", "(JIZ)[B", "")]
		public static unsafe byte[]? LongToByteArray (long longValue, int length, bool bigEndian)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [3];
			__args [0] = new JniArgumentValue (longValue);
			__args [1] = new JniArgumentValue (length);
			__args [2] = new JniArgumentValue (bigEndian);
			return (byte[]?) JNIEnv.GetArray (_members.StaticMethods.InvokeObjectMethod ("longToByteArray.(JIZ)[B", __args).Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
		}

		static Delegate? cb_setAllowPduOverflow_Ljava_lang_Boolean_;
#pragma warning disable 0169
		static Delegate GetSetAllowPduOverflow_Ljava_lang_Boolean_Handler ()
		{
			if (cb_setAllowPduOverflow_Ljava_lang_Boolean_ is null)
				cb_setAllowPduOverflow_Ljava_lang_Boolean_ = JNINativeWrapper.CreateDelegate ((Action<nint, nint, nint>) n_SetAllowPduOverflow_Ljava_lang_Boolean_);
			return cb_setAllowPduOverflow_Ljava_lang_Boolean_;
		}

		/// <summary>
		/// Java entry for setAllowPduOverflow. It wraps the boxed Boolean argument, which may be
		/// null, and calls the override.
		/// </summary>
		static void n_SetAllowPduOverflow_Ljava_lang_Boolean_ (IntPtr jnienv, IntPtr native__this, IntPtr native_enabled)
		{
			global::Org.Altbeacon.Beacon.BeaconParser __this = global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.BeaconParser> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Java.Lang.Boolean? enabled = global::Java.Lang.Object.GetObject<global::Java.Lang.Boolean> (native_enabled, JniHandleOwnership.DoNotTransfer);
			__this.SetAllowPduOverflow (enabled);
		}
#pragma warning restore 0169

		[Register ("setAllowPduOverflow", "(Ljava/lang/Boolean;)V", "GetSetAllowPduOverflow_Ljava_lang_Boolean_Handler")]
		public virtual unsafe void SetAllowPduOverflow (global::Java.Lang.Boolean? enabled)
		{
			const string __id = "setAllowPduOverflow.(Ljava/lang/Boolean;)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((enabled == null) ? IntPtr.Zero : ((global::Java.Lang.Object) enabled).Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			// Keeps enabled reachable until after the Java call has used its handle.
			System.GC.KeepAlive (enabled);
		}

		static Delegate? cb_setBeaconLayout_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetBeaconLayout_Ljava_lang_String_Handler ()
		{
			if (cb_setBeaconLayout_Ljava_lang_String_ is null)
				cb_setBeaconLayout_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<nint, nint, nint, nint>) n_SetBeaconLayout_Ljava_lang_String_);
			return cb_setBeaconLayout_Ljava_lang_String_;
		}

		/// <summary>
		/// Java entry for setBeaconLayout. It copies the Java string into managed memory and
		/// returns the managed result as a local reference.
		/// </summary>
		static IntPtr n_SetBeaconLayout_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_beaconLayout)
		{
			global::Org.Altbeacon.Beacon.BeaconParser __this = global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.BeaconParser> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? beaconLayout = JNIEnv.GetString (native_beaconLayout, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SetBeaconLayout (beaconLayout));
			return __ret;
		}
#pragma warning restore 0169

		[Register ("setBeaconLayout", "(Ljava/lang/String;)Lorg/altbeacon/beacon/BeaconParser;", "GetSetBeaconLayout_Ljava_lang_String_Handler")]
		public virtual unsafe global::Org.Altbeacon.Beacon.BeaconParser? SetBeaconLayout (string? beaconLayout)
		{
			const string __id = "setBeaconLayout.(Ljava/lang/String;)Lorg/altbeacon/beacon/BeaconParser;";
			// Creates the Java string for the layout argument. The finally block deletes it
			// whether the call succeeds or throws.
			IntPtr native_beaconLayout = JNIEnv.NewString (beaconLayout);
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (native_beaconLayout);
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// GetObject reuses the existing managed wrapper when the returned Java object
				// already has one, so a Java method that returns its receiver gives back this same
				// instance.
				return global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.BeaconParser> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_beaconLayout);
			}
		}

		static Delegate? cb_setHardwareAssistManufacturerCodes_arrayI;
#pragma warning disable 0169
		static Delegate GetSetHardwareAssistManufacturerCodes_arrayIHandler ()
		{
			if (cb_setHardwareAssistManufacturerCodes_arrayI is null)
				cb_setHardwareAssistManufacturerCodes_arrayI = JNINativeWrapper.CreateDelegate ((Action<nint, nint, nint>) n_SetHardwareAssistManufacturerCodes_arrayI);
			return cb_setHardwareAssistManufacturerCodes_arrayI;
		}

		/// <summary>
		/// Java entry for setHardwareAssistManufacturerCodes. It copies the Java int[] into managed
		/// memory, calls the override, and then copies the array back.
		/// </summary>
		static void n_SetHardwareAssistManufacturerCodes_arrayI (IntPtr jnienv, IntPtr native__this, IntPtr native_manufacturers)
		{
			global::Org.Altbeacon.Beacon.BeaconParser __this = global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.BeaconParser> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			int[]? manufacturers = (int[]?) JNIEnv.GetArray (native_manufacturers, JniHandleOwnership.DoNotTransfer, typeof (int));
			__this.SetHardwareAssistManufacturerCodes (manufacturers);
			if (manufacturers != null)
				JNIEnv.CopyArray (manufacturers, native_manufacturers);
		}
#pragma warning restore 0169

		[Register ("setHardwareAssistManufacturerCodes", "([I)V", "GetSetHardwareAssistManufacturerCodes_arrayIHandler")]
		public virtual unsafe void SetHardwareAssistManufacturerCodes (int[]? manufacturers)
		{
			const string __id = "setHardwareAssistManufacturerCodes.([I)V";
			IntPtr native_manufacturers = JNIEnv.NewArray (manufacturers);
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (native_manufacturers);
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				if (manufacturers != null) {
					// After the Java call, copies the Java array back into manufacturers and
					// deletes the temporary Java array.
					JNIEnv.CopyArray (native_manufacturers, manufacturers);
					JNIEnv.DeleteLocalRef (native_manufacturers);
					global::System.GC.KeepAlive (manufacturers);
				}
			}
		}

		static Delegate? cb_setMatchingBeaconTypeCode_Ljava_lang_Long_;
#pragma warning disable 0169
		static Delegate GetSetMatchingBeaconTypeCode_Ljava_lang_Long_Handler ()
		{
			if (cb_setMatchingBeaconTypeCode_Ljava_lang_Long_ is null)
				cb_setMatchingBeaconTypeCode_Ljava_lang_Long_ = JNINativeWrapper.CreateDelegate ((Func<nint, nint, nint, nint>) n_SetMatchingBeaconTypeCode_Ljava_lang_Long_);
			return cb_setMatchingBeaconTypeCode_Ljava_lang_Long_;
		}

		/// <summary>
		/// Java entry for setMatchingBeaconTypeCode. The Long argument is wrapped without taking
		/// ownership, and the returned parser goes back to Java as a local reference.
		/// </summary>
		static IntPtr n_SetMatchingBeaconTypeCode_Ljava_lang_Long_ (IntPtr jnienv, IntPtr native__this, IntPtr native_typeCode)
		{
			global::Org.Altbeacon.Beacon.BeaconParser __this = global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.BeaconParser> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Java.Lang.Long? typeCode = global::Java.Lang.Object.GetObject<global::Java.Lang.Long> (native_typeCode, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SetMatchingBeaconTypeCode (typeCode));
			return __ret;
		}
#pragma warning restore 0169

		[Register ("setMatchingBeaconTypeCode", "(Ljava/lang/Long;)Lorg/altbeacon/beacon/BeaconParser;", "GetSetMatchingBeaconTypeCode_Ljava_lang_Long_Handler")]
		public virtual unsafe global::Org.Altbeacon.Beacon.BeaconParser? SetMatchingBeaconTypeCode (global::Java.Lang.Long? typeCode)
		{
			const string __id = "setMatchingBeaconTypeCode.(Ljava/lang/Long;)Lorg/altbeacon/beacon/BeaconParser;";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// A null typeCode is passed as a null Java reference. Otherwise the boxed Long's
			// handle is passed.
			__args [0] = new JniArgumentValue ((typeCode == null) ? IntPtr.Zero : ((global::Java.Lang.Object) typeCode).Handle);
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
			global::Org.Altbeacon.Beacon.BeaconParser? __retval = global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.BeaconParser> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			// Keeps typeCode reachable until Java has returned, so its handle stays valid for the
			// whole call.
			System.GC.KeepAlive (typeCode);
			return __retval;
		}

		/// <summary>
		/// Lookup table shared by every member of this class. It joins the Java class name to the
		/// managed type and resolves the field, method and constructor ids used above from their
		/// name-and-signature strings.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("org/altbeacon/beacon/BeaconParser", typeof (BeaconParser));
	}
}
