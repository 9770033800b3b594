/*
 * Wraps the Java class org.altbeacon.beacon.BeaconManager so C# code can drive it through JNI.
 * Calls go out to Java the same way in each accessor and method: the arguments are packed into a
 * stack array of JniArgumentValue, and the shared _members table is asked to invoke the Java
 * member named by a "name.signature" key. Calls come back in through the paired static n_*
 * methods. Java reaches them through delegates that the Get*Handler methods build lazily and cache
 * in cb_* fields. Each n_* method wraps the raw Java handle in a managed peer and calls the
 * virtual managed member, so a C# subclass override runs. Local JNI references created here are
 * freed in finally blocks, and GC.KeepAlive holds each managed argument until the Java call has
 * returned.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace Org.Altbeacon.Beacon {

	/// <summary>
	/// Binds this type to the Java class by its JNI name. DoNotGenerateAcw = true tells the Android
	/// build not to create a Java callable wrapper for this type, because the Java class already
	/// exists in the referenced library. C# subclasses still get their own wrappers.
	/// </summary>
	[Register ("org/altbeacon/beacon/BeaconManager", DoNotGenerateAcw = true)]
	public class BeaconManager : global::Java.Lang.Object {

		/// <summary>
		/// Reads the Java instance field directly rather than through a getter. The key is the
		/// field name, a dot, then the JNI type descriptor, so "Ljava/util/Set;" means a
		/// java.util.Set field. The value comes back as a non-generic ICollection view over that
		/// Java set.
		/// </summary>
		[Register ("monitorNotifiers")]
		protected ICollection MonitorNotifiers {
			// GetObjectValue yields a new local reference. TransferLocalRef hands that reference
			// to the JavaSet wrapper, so nothing here deletes it; deleting it as well would
			// release a reference the wrapper still uses.
			get { return global::Android.Runtime.JavaSet.FromJniHandle (_members.InstanceFields.GetObjectValue ("monitorNotifiers.Ljava/util/Set;", this).Handle, JniHandleOwnership.TransferLocalRef); }
			set {
				// Converts the managed collection into a JNI local reference to a Java set, which
				// is the form SetValue needs for an object field.
				var __v = global::Android.Runtime.JavaSet.ToLocalJniHandle (value);
				try {
					// SetValue stores the field but does not take over __v. The Java field keeps
					// its own reference to the set, so the local reference can be dropped
					// afterwards.
					_members.InstanceFields.SetValue ("monitorNotifiers.Ljava/util/Set;", this, new JniObjectReference (__v));
				} finally {
					// Runs even if SetValue throws. Local references are a limited per-frame
					// table, and leaking one on each write could exhaust it in a long-running
					// native frame.
					JNIEnv.DeleteLocalRef (__v);
				}
			}
		}

		/// <summary>
		/// Same pattern as MonitorNotifiers, applied to the Java field rangeNotifiers. The field is
		/// read and written directly, bypassing the getRangingNotifiers method used by
		/// RangingNotifiers further down.
		/// </summary>
		[Register ("rangeNotifiers")]
		protected ICollection RangeNotifiers {
			// The wrapper receives the local reference from GetObjectValue through
			// TransferLocalRef, exactly as in the monitorNotifiers getter.
			get { return global::Android.Runtime.JavaSet.FromJniHandle (_members.InstanceFields.GetObjectValue ("rangeNotifiers.Ljava/util/Set;", this).Handle, JniHandleOwnership.TransferLocalRef); }
			set {
				// Builds a local Java set reference from value; the finally block below deletes it
				// once the field write is done.
				var __v = global::Android.Runtime.JavaSet.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("rangeNotifiers.Ljava/util/Set;", this, new JniObjectReference (__v));
				} finally {
					JNIEnv.DeleteLocalRef (__v);
				}
			}
		}

		/// <summary>
		/// Reads and writes the Java static field sInstance through StaticFields, with no object
		/// argument. A null Java field gives a zero handle, and GetObject turns that into null.
		/// </summary>
		[Register ("sInstance")]
		protected static BeaconManager SInstance {
			// GetObject returns the managed peer already registered for that Java object if there
			// is one. Otherwise it creates a wrapper through the (IntPtr, JniHandleOwnership)
			// constructor, which takes over the local reference.
			get { return global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.BeaconManager> (_members.StaticFields.GetObjectValue ("sInstance.Lorg/altbeacon/beacon/BeaconManager;").Handle, JniHandleOwnership.TransferLocalRef); }
			set {
				// Takes a fresh local reference to value's Java object for the static field write;
				// the finally block releases it.
				var __v = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.StaticFields.SetValue ("sInstance.Lorg/altbeacon/beacon/BeaconManager;", new JniObjectReference (__v));
				} finally {
					JNIEnv.DeleteLocalRef (__v);
				}
			}
		}

		/// <summary>
		/// Per-type table that resolves the JNI class and looks up method and field IDs by key,
		/// caching each one after first use. Every access in this class goes through it. Example:
		/// "setBackgroundScanPeriod.(J)V" names setBackgroundScanPeriod, taking a Java long (J) and
		/// returning void (V).
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("org/altbeacon/beacon/BeaconManager", typeof (BeaconManager));

		/// <summary>
		/// Raw JNI handle of the Java class, taken from the same peer type that _members resolved.
		/// </summary>
		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Gives the base Java.Lang.Object machinery this type's member table, so calls made
		/// through a BeaconManager reference resolve against org/altbeacon/beacon/BeaconManager.
		/// </summary>
		public override JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// The base class compares an instance's runtime type with ThresholdType and ThresholdClass
		/// to tell an exact BeaconManager from a subclass. That comparison decides between a normal
		/// virtual Java call and a non-virtual call to this class's Java implementation.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used when an existing Java object needs a managed wrapper, for example by
		/// GetObject&lt;BeaconManager&gt;. transfer says whether the wrapper takes ownership of
		/// javaReference or only borrows it.
		/// </summary>
		protected BeaconManager (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// The empty connector means Java never calls back into this constructor. The base call
		/// passes IntPtr.Zero so that no Java object is attached until the steps below decide
		/// whether one is needed.
		/// </summary>
		[Register (".ctor", "(Landroid/content/Context;)V", "")]
		protected unsafe BeaconManager (global::Android.Content.Context context)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// JNI signature of the Java constructor: it takes one android.content.Context and
			// returns void, which is how constructors are described in JNI.
			const string __id = "(Landroid/content/Context;)V";

			// A non-zero Handle means a Java object already exists and this managed object is only
			// being attached to it, for example when Java constructed it first. Making a second
			// Java instance here would leave the first without its managed peer.
			if (Handle != IntPtr.Zero)
				return;

			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// A null context is sent as a zero handle, so the Java constructor receives null. A
			// non-null context contributes only its raw handle.
			__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
			// Passing GetType() rather than typeof(BeaconManager) makes a C# subclass construct
			// its own Java class. The call allocates the Java object and returns a local
			// reference, but the Java constructor has not run yet.
			var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
			// The handle is set before the Java constructor runs. If that constructor calls an
			// overridden method, the callback can then find this managed peer instead of creating
			// a new one.
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			// Runs the Java constructor on the allocated object with the same single argument.
			_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			// Only the raw handle of context was copied into __args. Without this call the
			// collector could finalize context, and release its Java reference, while the Java
			// constructor is still using it.
			global::System.GC.KeepAlive (context);
		}

		/// <summary>
		/// Static properties cannot be overridden from C#, so both accessors call the Java static
		/// methods directly through StaticMethods. No virtual dispatch choice is involved.
		/// </summary>
		public static unsafe bool AndroidLScanningDisabled {
			[Register ("isAndroidLScanningDisabled", "()Z", "GetIsAndroidLScanningDisabledHandler")]
			get {
				// A null argument pointer means the Java method takes no parameters; "()Z" returns
				// a Java boolean, which maps to bool.
				return _members.StaticMethods.InvokeBooleanMethod ("isAndroidLScanningDisabled.()Z", null);
			}
			[Register ("setAndroidLScanningDisabled", "(Z)V", "GetSetAndroidLScanningDisabled_ZHandler")]
			set {
				// One stack slot per Java parameter, in signature order. The slot lives only for
				// this call, so nothing is allocated on the managed heap.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.StaticMethods.InvokeVoidMethod ("setAndroidLScanningDisabled.(Z)V", __args);
			}
		}

		/// <summary>
		/// Cached delegate for Java-to-managed calls into the getter. It is null until
		/// GetGetBackgroundBetweenScanPeriodHandler first runs, and then shared by every instance.
		/// </summary>
		static Delegate cb_getBackgroundBetweenScanPeriod;
		/// <summary>
		/// This method is named in the getter's Register attribute. The runtime asks for it when it
		/// registers native methods for a Java class that overrides this member, which happens when
		/// a C# subclass overrides BackgroundBetweenScanPeriod.
		/// </summary>
		static Delegate GetGetBackgroundBetweenScanPeriodHandler ()
		{
			// Builds the delegate once and reuses it afterwards. CreateDelegate wraps the n_
			// method so that a managed exception thrown inside is caught and reported, rather than
			// unwinding through native frames.
			if (cb_getBackgroundBetweenScanPeriod == null)
				cb_getBackgroundBetweenScanPeriod = JNINativeWrapper.CreateDelegate (new Func<IntPtr, IntPtr, long> (n_GetBackgroundBetweenScanPeriod));
			return cb_getBackgroundBetweenScanPeriod;
		}

		/// <summary>
		/// Entry point Java calls: jnienv is the calling thread's JNI environment and native__this
		/// is the Java object. The long return maps directly to Java's 64-bit long.
		/// </summary>
		static long n_GetBackgroundBetweenScanPeriod (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer because native__this belongs to the Java caller's frame; the wrapper
			// must neither keep nor delete it.
			var __this = global::Java.Lang.Object.GetObject<BeaconManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Reads through the virtual property, so a C# override supplies the value Java
			// receives.
			return __this.BackgroundBetweenScanPeriod;
		}

		static Delegate cb_setBackgroundBetweenScanPeriod_J;
		/// <summary>
		/// Same lazy caching for the setter; the setter's Register attribute names this method.
		/// </summary>
		static Delegate GetSetBackgroundBetweenScanPeriod_JHandler ()
		{
			if (cb_setBackgroundBetweenScanPeriod_J == null)
				cb_setBackgroundBetweenScanPeriod_J = JNINativeWrapper.CreateDelegate (new Action<IntPtr, IntPtr, long> (n_SetBackgroundBetweenScanPeriod_J));
			return cb_setBackgroundBetweenScanPeriod_J;
		}

		/// <summary>
		/// p0 carries the Java long argument unchanged into the managed setter.
		/// </summary>
		static void n_SetBackgroundBetweenScanPeriod_J (IntPtr jnienv, IntPtr native__this, long p0)
		{
			var __this = global::Java.Lang.Object.GetObject<BeaconManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Assigns through the virtual setter, which lets a C# override intercept values
			// written from Java.
			__this.BackgroundBetweenScanPeriod = p0;
		}

		/// <summary>
		/// Java signature "()J" means no arguments and a long result. The getter and setter are
		/// virtual, so subclasses can override them and Java callers reach those overrides through
		/// the handlers above.
		/// </summary>
		public virtual unsafe long BackgroundBetweenScanPeriod {
			[Register ("getBackgroundBetweenScanPeriod", "()J", "GetGetBackgroundBetweenScanPeriodHandler")]
			get {
				// If this object is exactly a BeaconManager, this is a normal virtual Java call.
				// For a subclass it becomes a non-virtual call to BeaconManager's Java code. A C#
				// override that calls base therefore reaches the Java implementation instead of
				// looping back through the Java override into itself.
				return _members.InstanceMethods.InvokeVirtualInt64Method ("getBackgroundBetweenScanPeriod.()J", this, null);
			}
			[Register ("setBackgroundBetweenScanPeriod", "(J)V", "GetSetBackgroundBetweenScanPeriod_JHandler")]
			set {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				// The same virtual-or-non-virtual choice as the getter, passing the single long
				// slot.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setBackgroundBetweenScanPeriod.(J)V", this, __args);
			}
		}

		/// <summary>
		/// Delegate cache for the Java-to-managed getBackgroundMode path; it follows the same lazy
		/// pattern as the scan period callbacks above.
		/// </summary>
		static Delegate cb_getBackgroundMode;
		static Delegate GetGetBackgroundModeHandler ()
		{
			if (cb_getBackgroundMode == null)
				cb_getBackgroundMode = JNINativeWrapper.CreateDelegate (new Func<IntPtr, IntPtr, bool> (n_GetBackgroundMode));
			return cb_getBackgroundMode;
		}

		/// <summary>
		/// A Java boolean comes back to Java from the managed BackgroundMode getter, so an override
		/// decides the answer.
		/// </summary>
		static bool n_GetBackgroundMode (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<BeaconManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.BackgroundMode;
		}

		static Delegate cb_setBackgroundMode_Z;
		static Delegate GetSetBackgroundMode_ZHandler ()
		{
			if (cb_setBackgroundMode_Z == null)
				cb_setBackgroundMode_Z = JNINativeWrapper.CreateDelegate (new Action<IntPtr, IntPtr, bool> (n_SetBackgroundMode_Z));
			return cb_setBackgroundMode_Z;
		}

		/// <summary>
		/// backgroundMode is the Java boolean argument, forwarded to the virtual setter.
		/// </summary>
		static void n_SetBackgroundMode_Z (IntPtr jnienv, IntPtr native__this, bool backgroundMode)
		{
			var __this = global::Java.Lang.Object.GetObject<BeaconManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.BackgroundMode = backgroundMode;
		}

		/// <summary>
		/// Boolean property backed by getBackgroundMode ("()Z") and setBackgroundMode ("(Z)V").
		/// Both accessors go through the same virtual-call path as the scan period properties.
		/// </summary>
		public virtual unsafe bool BackgroundMode {
			[Register ("getBackgroundMode", "()Z", "GetGetBackgroundModeHandler")]
			get {
				return _members.InstanceMethods.InvokeVirtualBooleanMethod ("getBackgroundMode.()Z", this, null);
			}
			[Register ("setBackgroundMode", "(Z)V", "GetSetBackgroundMode_ZHandler")]
			set {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setBackgroundMode.(Z)V", this, __args);
			}
		}

		/// <summary>
		/// Callback cache for getBackgroundScanPeriod; it is used only when a subclass overrides
		/// the property.
		/// </summary>
		static Delegate cb_getBackgroundScanPeriod;
		static Delegate GetGetBackgroundScanPeriodHandler ()
		{
			if (cb_getBackgroundScanPeriod == null)
				cb_getBackgroundScanPeriod = JNINativeWrapper.CreateDelegate (new Func<IntPtr, IntPtr, long> (n_GetBackgroundScanPeriod));
			return cb_getBackgroundScanPeriod;
		}

		static long n_GetBackgroundScanPeriod (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<BeaconManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.BackgroundScanPeriod;
		}

		static Delegate cb_setBackgroundScanPeriod_J;
		static Delegate GetSetBackgroundScanPeriod_JHandler ()
		{
			if (cb_setBackgroundScanPeriod_J == null)
				cb_setBackgroundScanPeriod_J = JNINativeWrapper.CreateDelegate (new Action<IntPtr, IntPtr, long> (n_SetBackgroundScanPeriod_J));
			return cb_setBackgroundScanPeriod_J;
		}

		/// <summary>
		/// Receives the Java long argument and writes it through the virtual managed setter.
		/// </summary>
		static void n_SetBackgroundScanPeriod_J (IntPtr jnienv, IntPtr native__this, long p0)
		{
			var __this = global::Java.Lang.Object.GetObject<BeaconManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.BackgroundScanPeriod = p0;
		}

		/// <summary>
		/// Long property over getBackgroundScanPeriod and setBackgroundScanPeriod, with the same
		/// 64-bit mapping as BackgroundBetweenScanPeriod.
		/// </summary>
		public virtual unsafe long BackgroundScanPeriod {
			[Register ("getBackgroundScanPeriod", "()J", "GetGetBackgroundScanPeriodHandler")]
			get {
				return _members.InstanceMethods.InvokeVirtualInt64Method ("getBackgroundScanPeriod.()J", this, null);
			}
			[Register ("setBackgroundScanPeriod", "(J)V", "GetSetBackgroundScanPeriod_JHandler")]
			set {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setBackgroundScanPeriod.(J)V", this, __args);
			}
		}

		/// <summary>
		/// Cached delegate for Java calls into an overridden BeaconParsers getter.
		/// </summary>
		static Delegate cb_getBeaconParsers;
		static Delegate GetGetBeaconParsersHandler ()
		{
			if (cb_getBeaconParsers == null)
				cb_getBeaconParsers = JNINativeWrapper.CreateDelegate (new Func<IntPtr, IntPtr, IntPtr> (n_GetBeaconParsers));
			return cb_getBeaconParsers;
		}

		/// <summary>
		/// Java expects a local reference as a native method's return value.
		/// JavaList&lt;T&gt;.ToLocalJniHandle produces one from whatever IList the managed getter
		/// returns, and the Java caller then owns it.
		/// </summary>
		static IntPtr n_GetBeaconParsers (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<BeaconManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return global::Android.Runtime.JavaList<BeaconParser>.ToLocalJniHandle (__this.BeaconParsers);
		}

		/// <summary>
		/// Read-only here, with no setter. Parsers are reached through the list this getter
		/// returns.
		/// </summary>
		public virtual unsafe IList<BeaconParser> BeaconParsers {
			[Register ("getBeaconParsers", "()Ljava/util/List;", "GetGetBeaconParsersHandler")]
			get {
				// Returns an IList wrapper whose operations call through to the Java list object
				// returned by getBeaconParsers. Whether an edit reaches the manager depends on
				// which list Java hands out. TransferLocalRef gives the wrapper the local
				// reference.
				return global::Android.Runtime.JavaList<BeaconParser>.FromJniHandle (_members.InstanceMethods.InvokeVirtualObjectMethod ("getBeaconParsers.()Ljava/util/List;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Static property over getBeaconSimulator and setBeaconSimulator. Because it is static, no
		/// handler delegate exists in this class for it.
		/// </summary>
		public static unsafe global::Org.Altbeacon.Beacon.Simulator.IBeaconSimulator BeaconSimulator {
			[Register ("getBeaconSimulator", "()Lorg/altbeacon/beacon/simulator/BeaconSimulator;", "GetGetBeaconSimulatorHandler")]
			get {
				// GetObject on an interface type returns a managed wrapper that implements
				// IBeaconSimulator for the Java object. A Java null gives null.
				return global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.Simulator.IBeaconSimulator> (_members.StaticMethods.InvokeObjectMethod ("getBeaconSimulator.()Lorg/altbeacon/beacon/simulator/BeaconSimulator;", null).Handle, JniHandleOwnership.TransferLocalRef);
			}
			[Register ("setBeaconSimulator", "(Lorg/altbeacon/beacon/simulator/BeaconSimulator;)V", "GetSetBeaconSimulator_Lorg_altbeacon_beacon_simulator_BeaconSimulator_Handler")]
			set {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The cast requires the implementation to derive from Java.Lang.Object; any other
				// IBeaconSimulator throws InvalidCastException here, before Java is called. A null
				// value is sent as Java null.
				__args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				_members.StaticMethods.InvokeVoidMethod ("setBeaconSimulator.(Lorg/altbeacon/beacon/simulator/BeaconSimulator;)V", __args);
				// Keeps value reachable until the Java setter has stored its own reference.
				global::System.GC.KeepAlive (value);
			}
		}

		/// <summary>
		/// Callback cache for the protected DataRequestNotifier getter.
		/// </summary>
		static Delegate cb_getDataRequestNotifier;
		static Delegate GetGetDataRequestNotifierHandler ()
		{
			if (cb_getDataRequestNotifier == null)
				cb_getDataRequestNotifier = JNINativeWrapper.CreateDelegate (new Func<IntPtr, IntPtr, IntPtr> (n_GetDataRequestNotifier));
			return cb_getDataRequestNotifier;
		}

		static IntPtr n_GetDataRequestNotifier (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<BeaconManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Turns the managed notifier into a local reference for the Java caller. The managed
			// getter may return an override's own notifier.
			return JNIEnv.ToLocalJniHandle (__this.DataRequestNotifier);
		}

		static Delegate cb_setDataRequestNotifier_Lorg_altbeacon_beacon_RangeNotifier_;
		static Delegate GetSetDataRequestNotifier_Lorg_altbeacon_beacon_RangeNotifier_Handler ()
		{
			if (cb_setDataRequestNotifier_Lorg_altbeacon_beacon_RangeNotifier_ == null)
				cb_setDataRequestNotifier_Lorg_altbeacon_beacon_RangeNotifier_ = JNINativeWrapper.CreateDelegate (new Action<IntPtr, IntPtr, IntPtr> (n_SetDataRequestNotifier_Lorg_altbeacon_beacon_RangeNotifier_));
			return cb_setDataRequestNotifier_Lorg_altbeacon_beacon_RangeNotifier_;
		}

		/// <summary>
		/// native_notifier is wrapped with DoNotTransfer because the reference belongs to the Java
		/// caller. GetObject reuses an existing managed peer if the notifier was created in C#.
		/// </summary>
		static void n_SetDataRequestNotifier_Lorg_altbeacon_beacon_RangeNotifier_ (IntPtr jnienv, IntPtr native__this, IntPtr native_notifier)
		{
			var __this = global::Java.Lang.Object.GetObject<BeaconManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var notifier = global::Java.Lang.Object.GetObject<IRangeNotifier> (native_notifier, JniHandleOwnership.DoNotTransfer);
			__this.DataRequestNotifier = notifier;
		}

		/// <summary>
		/// Protected, so only subclasses can read or replace this notifier. The value travels
		/// through getDataRequestNotifier and setDataRequestNotifier with the RangeNotifier type.
		/// </summary>
		protected virtual unsafe IRangeNotifier DataRequestNotifier {
			[Register ("getDataRequestNotifier", "()Lorg/altbeacon/beacon/RangeNotifier;", "GetGetDataRequestNotifierHandler")]
			get {
				return global::Java.Lang.Object.GetObject<IRangeNotifier> (_members.InstanceMethods.InvokeVirtualObjectMethod ("getDataRequestNotifier.()Lorg/altbeacon/beacon/RangeNotifier;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
			[Register ("setDataRequestNotifier", "(Lorg/altbeacon/beacon/RangeNotifier;)V", "GetSetDataRequestNotifier_Lorg_altbeacon_beacon_RangeNotifier_Handler")]
			set {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null value becomes Java null. A non-null value must be a Java.Lang.Object, or
				// the cast throws.
				__args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setDataRequestNotifier.(Lorg/altbeacon/beacon/RangeNotifier;)V", this, __args);
				global::System.GC.KeepAlive (value);
			}
		}

		/// <summary>
		/// Static string property. Strings cross JNI as Java string objects, so both directions
		/// convert.
		/// </summary>
		public static unsafe string DistanceModelUpdateUrl {
			[Register ("getDistanceModelUpdateUrl", "()Ljava/lang/String;", "GetGetDistanceModelUpdateUrlHandler")]
			get {
				// GetString copies the Java string into a C# string and, under TransferLocalRef,
				// deletes the local reference. A Java null becomes null.
				return JNIEnv.GetString (_members.StaticMethods.InvokeObjectMethod ("getDistanceModelUpdateUrl.()Ljava/lang/String;", null).Handle, JniHandleOwnership.TransferLocalRef);
			}
			[Register ("setDistanceModelUpdateUrl", "(Ljava/lang/String;)V", "GetSetDistanceModelUpdateUrl_Ljava_lang_String_Handler")]
			set {
				// Creates a Java string as a local reference; the finally block below deletes it
				// even when the Java setter throws.
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_value);
					_members.StaticMethods.InvokeVoidMethod ("setDistanceModelUpdateUrl.(Ljava/lang/String;)V", __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Callback cache for getForegroundBetweenScanPeriod, used when a subclass overrides the
		/// property.
		/// </summary>
		static Delegate cb_getForegroundBetweenScanPeriod;
		static Delegate GetGetForegroundBetweenScanPeriodHandler ()
		{
			if (cb_getForegroundBetweenScanPeriod == null)
				cb_getForegroundBetweenScanPeriod = JNINativeWrapper.CreateDelegate (new Func<IntPtr, IntPtr, long> (n_GetForegroundBetweenScanPeriod));
			return cb_getForegroundBetweenScanPeriod;
		}

		static long n_GetForegroundBetweenScanPeriod (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<BeaconManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.ForegroundBetweenScanPeriod;
		}

		static Delegate cb_setForegroundBetweenScanPeriod_J;
		static Delegate GetSetForegroundBetweenScanPeriod_JHandler ()
		{
			if (cb_setForegroundBetweenScanPeriod_J == null)
				cb_setForegroundBetweenScanPeriod_J = JNINativeWrapper.CreateDelegate (new Action<IntPtr, IntPtr, long> (n_SetForegroundBetweenScanPeriod_J));
			return cb_setForegroundBetweenScanPeriod_J;
		}

		/// <summary>
		/// Forwards the Java long value into the virtual setter so an override sees writes made
		/// from Java.
		/// </summary>
		static void n_SetForegroundBetweenScanPeriod_J (IntPtr jnienv, IntPtr native__this, long p0)
		{
			var __this = global::Java.Lang.Object.GetObject<BeaconManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.ForegroundBetweenScanPeriod = p0;
		}

		/// <summary>
		/// Long property over getForegroundBetweenScanPeriod and setForegroundBetweenScanPeriod,
		/// using the same virtual dispatch as the background periods.
		/// </summary>
		public virtual unsafe long ForegroundBetweenScanPeriod {
			[Register ("getForegroundBetweenScanPeriod", "()J", "GetGetForegroundBetweenScanPeriodHandler")]
			get {
				return _members.InstanceMethods.InvokeVirtualInt64Method ("getForegroundBetweenScanPeriod.()J", this, null);
			}
			[Register ("setForegroundBetweenScanPeriod", "(J)V", "GetSetForegroundBetweenScanPeriod_JHandler")]
			set {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setForegroundBetweenScanPeriod.(J)V", this, __args);
			}
		}

		/// <summary>
		/// Callback cache for the foreground scan period getter.
		/// </summary>
		static Delegate cb_getForegroundScanPeriod;
		static Delegate GetGetForegroundScanPeriodHandler ()
		{
			if (cb_getForegroundScanPeriod == null)
				cb_getForegroundScanPeriod = JNINativeWrapper.CreateDelegate (new Func<IntPtr, IntPtr, long> (n_GetForegroundScanPeriod));
			return cb_getForegroundScanPeriod;
		}

		static long n_GetForegroundScanPeriod (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<BeaconManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.ForegroundScanPeriod;
		}

		static Delegate cb_setForegroundScanPeriod_J;
		static Delegate GetSetForegroundScanPeriod_JHandler ()
		{
			if (cb_setForegroundScanPeriod_J == null)
				cb_setForegroundScanPeriod_J = JNINativeWrapper.CreateDelegate (new Action<IntPtr, IntPtr, long> (n_SetForegroundScanPeriod_J));
			return cb_setForegroundScanPeriod_J;
		}

		/// <summary>
		/// Java-side writes reach the managed setter through this entry.
		/// </summary>
		static void n_SetForegroundScanPeriod_J (IntPtr jnienv, IntPtr native__this, long p0)
		{
			var __this = global::Java.Lang.Object.GetObject<BeaconManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.ForegroundScanPeriod = p0;
		}

		/// <summary>
		/// Long property over getForegroundScanPeriod and setForegroundScanPeriod.
		/// </summary>
		public virtual unsafe long ForegroundScanPeriod {
			[Register ("getForegroundScanPeriod", "()J", "GetGetForegroundScanPeriodHandler")]
			get {
				return _members.InstanceMethods.InvokeVirtualInt64Method ("getForegroundScanPeriod.()J", this, null);
			}
			[Register ("setForegroundScanPeriod", "(J)V", "GetSetForegroundScanPeriod_JHandler")]
			set {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setForegroundScanPeriod.(J)V", this, __args);
			}
		}

		/// <summary>
		/// Callback cache for the Notification getter.
		/// </summary>
		static Delegate cb_getForegroundServiceNotification;
		static Delegate GetGetForegroundServiceNotificationHandler ()
		{
			if (cb_getForegroundServiceNotification == null)
				cb_getForegroundServiceNotification = JNINativeWrapper.CreateDelegate (new Func<IntPtr, IntPtr, IntPtr> (n_GetForegroundServiceNotification));
			return cb_getForegroundServiceNotification;
		}

		static IntPtr n_GetForegroundServiceNotification (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<BeaconManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Hands Java a local reference to whatever Notification the managed getter returns.
			return JNIEnv.ToLocalJniHandle (__this.ForegroundServiceNotification);
		}

		/// <summary>
		/// Read-only here. In this class, the one method that passes a Notification into Java is
		/// EnableForegroundServiceScanning.
		/// </summary>
		public virtual unsafe global::Android.App.Notification ForegroundServiceNotification {
			[Register ("getForegroundServiceNotification", "()Landroid/app/Notification;", "GetGetForegroundServiceNotificationHandler")]
			get {
				return global::Java.Lang.Object.GetObject<global::Android.App.Notification> (_members.InstanceMethods.InvokeVirtualObjectMethod ("getForegroundServiceNotification.()Landroid/app/Notification;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_getForegroundServiceNotificationId;
		static Delegate GetGetForegroundServiceNotificationIdHandler ()
		{
			if (cb_getForegroundServiceNotificationId == null)
				cb_getForegroundServiceNotificationId = JNINativeWrapper.CreateDelegate (new Func<IntPtr, IntPtr, int> (n_GetForegroundServiceNotificationId));
			return cb_getForegroundServiceNotificationId;
		}

		static int n_GetForegroundServiceNotificationId (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<BeaconManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.ForegroundServiceNotificationId;
		}

		/// <summary>
		/// Java signature "()I" returns a 32-bit int, read with InvokeVirtualInt32Method. It is
		/// read-only; in this class the id is passed in only through
		/// EnableForegroundServiceScanning.
		/// </summary>
		public virtual unsafe int ForegroundServiceNotificationId {
			[Register ("getForegroundServiceNotificationId", "()I", "GetGetForegroundServiceNotificationIdHandler")]
			get {
				return _members.InstanceMethods.InvokeVirtualInt32Method ("getForegroundServiceNotificationId.()I", this, null);
			}
		}

		/// <summary>
		/// Callback cache for isAnyConsumerBound, a boolean getter with no setter.
		/// </summary>
		static Delegate cb_isAnyConsumerBound;
		static Delegate GetIsAnyConsumerBoundHandler ()
		{
			if (cb_isAnyConsumerBound == null)
				cb_isAnyConsumerBound = JNINativeWrapper.CreateDelegate (new Func<IntPtr, IntPtr, bool> (n_IsAnyConsumerBound));
			return cb_isAnyConsumerBound;
		}

		static bool n_IsAnyConsumerBound (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<BeaconManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsAnyConsumerBound;
		}

		/// <summary>
		/// Read-only boolean from isAnyConsumerBound. It is virtual, so the Java-to-managed path
		/// above lets an override answer Java callers too.
		/// </summary>
		public virtual unsafe bool IsAnyConsumerBound {
			[Register ("isAnyConsumerBound", "()Z", "GetIsAnyConsumerBoundHandler")]
			get {
				return _members.InstanceMethods.InvokeVirtualBooleanMethod ("isAnyConsumerBound.()Z", this, null);
			}
		}

		static Delegate cb_isBackgroundModeUninitialized;
		static Delegate GetIsBackgroundModeUninitializedHandler ()
		{
			if (cb_isBackgroundModeUninitialized == null)
				cb_isBackgroundModeUninitialized = JNINativeWrapper.CreateDelegate (new Func<IntPtr, IntPtr, bool> (n_IsBackgroundModeUninitialized));
			return cb_isBackgroundModeUninitialized;
		}

		static bool n_IsBackgroundModeUninitialized (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<BeaconManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsBackgroundModeUninitialized;
		}

		/// <summary>
		/// Read-only boolean backed by isBackgroundModeUninitialized, using the same dispatch
		/// pattern.
		/// </summary>
		public virtual unsafe bool IsBackgroundModeUninitialized {
			[Register ("isBackgroundModeUninitialized", "()Z", "GetIsBackgroundModeUninitializedHandler")]
			get {
				return _members.InstanceMethods.InvokeVirtualBooleanMethod ("isBackgroundModeUninitialized.()Z", this, null);
			}
		}

		static Delegate cb_isMainProcess;
		static Delegate GetIsMainProcessHandler ()
		{
			if (cb_isMainProcess == null)
				cb_isMainProcess = JNINativeWrapper.CreateDelegate (new Func<IntPtr, IntPtr, bool> (n_IsMainProcess));
			return cb_isMainProcess;
		}

		static bool n_IsMainProcess (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<BeaconManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsMainProcess;
		}

		/// <summary>
		/// Read-only boolean backed by isMainProcess. The protected CheckIfMainProcess further down
		/// calls the separate Java method checkIfMainProcess.
		/// </summary>
		public virtual unsafe bool IsMainProcess {
			[Register ("isMainProcess", "()Z", "GetIsMainProcessHandler")]
			get {
				return _members.InstanceMethods.InvokeVirtualBooleanMethod ("isMainProcess.()Z", this, null);
			}
		}

		static Delegate cb_isScannerInDifferentProcess;
		static Delegate GetIsScannerInDifferentProcessHandler ()
		{
			if (cb_isScannerInDifferentProcess == null)
				cb_isScannerInDifferentProcess = JNINativeWrapper.CreateDelegate (new Func<IntPtr, IntPtr, bool> (n_IsScannerInDifferentProcess));
			return cb_isScannerInDifferentProcess;
		}

		static bool n_IsScannerInDifferentProcess (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<BeaconManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsScannerInDifferentProcess;
		}

		/// <summary>
		/// Read-only boolean backed by isScannerInDifferentProcess. SetScannerInSameProcess further
		/// down calls setScannerInSameProcess.
		/// </summary>
		public virtual unsafe bool IsScannerInDifferentProcess {
			[Register ("isScannerInDifferentProcess", "()Z", "GetIsScannerInDifferentProcessHandler")]
			get {
				return _members.InstanceMethods.InvokeVirtualBooleanMethod ("isScannerInDifferentProcess.()Z", this, null);
			}
		}

		/// <summary>
		/// Static boolean over getManifestCheckingDisabled and setManifestCheckingDisabled.
		/// SetsManifestCheckingDisabled further down calls the separately named Java method
		/// setsManifestCheckingDisabled.
		/// </summary>
		public static unsafe bool ManifestCheckingDisabled {
			[Register ("getManifestCheckingDisabled", "()Z", "GetGetManifestCheckingDisabledHandler")]
			get {
				return _members.StaticMethods.InvokeBooleanMethod ("getManifestCheckingDisabled.()Z", null);
			}
			[Register ("setManifestCheckingDisabled", "(Z)V", "GetSetManifestCheckingDisabled_ZHandler")]
			set {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.StaticMethods.InvokeVoidMethod ("setManifestCheckingDisabled.(Z)V", __args);
			}
		}

		/// <summary>
		/// Callback cache for getMonitoredRegions.
		/// </summary>
		static Delegate cb_getMonitoredRegions;
		static Delegate GetGetMonitoredRegionsHandler ()
		{
			if (cb_getMonitoredRegions == null)
				cb_getMonitoredRegions = JNINativeWrapper.CreateDelegate (new Func<IntPtr, IntPtr, IntPtr> (n_GetMonitoredRegions));
			return cb_getMonitoredRegions;
		}

		static IntPtr n_GetMonitoredRegions (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<BeaconManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Converts the managed collection into a Java collection local reference to return to
			// Java.
			return global::Android.Runtime.JavaCollection<Region>.ToLocalJniHandle (__this.MonitoredRegions);
		}

		/// <summary>
		/// Read-only view of the Java Collection of Region objects. Operations on it call through
		/// to the Java collection that getMonitoredRegions returned.
		/// </summary>
		public virtual unsafe ICollection<Region> MonitoredRegions {
			[Register ("getMonitoredRegions", "()Ljava/util/Collection;", "GetGetMonitoredRegionsHandler")]
			get {
				return global::Android.Runtime.JavaCollection<Region>.FromJniHandle (_members.InstanceMethods.InvokeVirtualObjectMethod ("getMonitoredRegions.()Ljava/util/Collection;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_getMonitoringNotifier;
		static Delegate GetGetMonitoringNotifierHandler ()
		{
			if (cb_getMonitoringNotifier == null)
				cb_getMonitoringNotifier = JNINativeWrapper.CreateDelegate (new Func<IntPtr, IntPtr, IntPtr> (n_GetMonitoringNotifier));
			return cb_getMonitoringNotifier;
		}

		/// <summary>
		/// Returns the managed getter's single notifier to Java as a local reference.
		/// </summary>
		static IntPtr n_GetMonitoringNotifier (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<BeaconManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.MonitoringNotifier);
		}

		/// <summary>
		/// Single notifier from getMonitoringNotifier. The set form is MonitoringNotifiers, and
		/// AddMonitorNotifier and SetMonitorNotifier are the shown ways to pass notifiers in.
		/// </summary>
		public virtual unsafe IMonitorNotifier MonitoringNotifier {
			[Register ("getMonitoringNotifier", "()Lorg/altbeacon/beacon/MonitorNotifier;", "GetGetMonitoringNotifierHandler")]
			get {
				return global::Java.Lang.Object.GetObject<IMonitorNotifier> (_members.InstanceMethods.InvokeVirtualObjectMethod ("getMonitoringNotifier.()Lorg/altbeacon/beacon/MonitorNotifier;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_getMonitoringNotifiers;
		static Delegate GetGetMonitoringNotifiersHandler ()
		{
			if (cb_getMonitoringNotifiers == null)
				cb_getMonitoringNotifiers = JNINativeWrapper.CreateDelegate (new Func<IntPtr, IntPtr, IntPtr> (n_GetMonitoringNotifiers));
			return cb_getMonitoringNotifiers;
		}

		static IntPtr n_GetMonitoringNotifiers (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<BeaconManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// JavaSet<T>.ToLocalJniHandle produces a Java set local reference from the managed
			// collection for the Java caller.
			return global::Android.Runtime.JavaSet<IMonitorNotifier>.ToLocalJniHandle (__this.MonitoringNotifiers);
		}

		/// <summary>
		/// Typed ICollection view over the java.util.Set returned by getMonitoringNotifiers. This
		/// differs from MonitorNotifiers, which reads the field directly and is non-generic.
		/// </summary>
		public virtual unsafe ICollection<IMonitorNotifier> MonitoringNotifiers {
			[Register ("getMonitoringNotifiers", "()Ljava/util/Set;", "GetGetMonitoringNotifiersHandler")]
			get {
				return global::Android.Runtime.JavaSet<IMonitorNotifier>.FromJniHandle (_members.InstanceMethods.InvokeVirtualObjectMethod ("getMonitoringNotifiers.()Ljava/util/Set;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Callback cache for the NonBeaconLeScanCallback getter.
		/// </summary>
		static Delegate cb_getNonBeaconLeScanCallback;
		static Delegate GetGetNonBeaconLeScanCallbackHandler ()
		{
			if (cb_getNonBeaconLeScanCallback == null)
				cb_getNonBeaconLeScanCallback = JNINativeWrapper.CreateDelegate (new Func<IntPtr, IntPtr, IntPtr> (n_GetNonBeaconLeScanCallback));
			return cb_getNonBeaconLeScanCallback;
		}

		static IntPtr n_GetNonBeaconLeScanCallback (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<BeaconManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.NonBeaconLeScanCallback);
		}

		static Delegate cb_setNonBeaconLeScanCallback_Lorg_altbeacon_beacon_service_scanner_NonBeaconLeScanCallback_;
		static Delegate GetSetNonBeaconLeScanCallback_Lorg_altbeacon_beacon_service_scanner_NonBeaconLeScanCallback_Handler ()
		{
			if (cb_setNonBeaconLeScanCallback_Lorg_altbeacon_beacon_service_scanner_NonBeaconLeScanCallback_ == null)
				cb_setNonBeaconLeScanCallback_Lorg_altbeacon_beacon_service_scanner_NonBeaconLeScanCallback_ = JNINativeWrapper.CreateDelegate (new Action<IntPtr, IntPtr, IntPtr> (n_SetNonBeaconLeScanCallback_Lorg_altbeacon_beacon_service_scanner_NonBeaconLeScanCallback_));
			return cb_setNonBeaconLeScanCallback_Lorg_altbeacon_beacon_service_scanner_NonBeaconLeScanCallback_;
		}

		/// <summary>
		/// The callback argument is borrowed from the Java frame (DoNotTransfer) and handed to the
		/// virtual setter.
		/// </summary>
		static void n_SetNonBeaconLeScanCallback_Lorg_altbeacon_beacon_service_scanner_NonBeaconLeScanCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native__callback)
		{
			var __this = global::Java.Lang.Object.GetObject<BeaconManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var callback = global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.Service.Scanner.INonBeaconLeScanCallback> (native__callback, JniHandleOwnership.DoNotTransfer);
			__this.NonBeaconLeScanCallback = callback;
		}

		/// <summary>
		/// Read and write property typed as the scanner's INonBeaconLeScanCallback interface. A
		/// value assigned from C# must derive from Java.Lang.Object because of the cast in the
		/// setter.
		/// </summary>
		public virtual unsafe global::Org.Altbeacon.Beacon.Service.Scanner.INonBeaconLeScanCallback NonBeaconLeScanCallback {
			[Register ("getNonBeaconLeScanCallback", "()Lorg/altbeacon/beacon/service/scanner/NonBeaconLeScanCallback;", "GetGetNonBeaconLeScanCallbackHandler")]
			get {
				return global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.Service.Scanner.INonBeaconLeScanCallback> (_members.InstanceMethods.InvokeVirtualObjectMethod ("getNonBeaconLeScanCallback.()Lorg/altbeacon/beacon/service/scanner/NonBeaconLeScanCallback;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
			[Register ("setNonBeaconLeScanCallback", "(Lorg/altbeacon/beacon/service/scanner/NonBeaconLeScanCallback;)V", "GetSetNonBeaconLeScanCallback_Lorg_altbeacon_beacon_service_scanner_NonBeaconLeScanCallback_Handler")]
			set {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Null clears the Java-side callback by sending Java null. Any non-null value
				// passes its handle after the Java.Lang.Object cast.
				__args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setNonBeaconLeScanCallback.(Lorg/altbeacon/beacon/service/scanner/NonBeaconLeScanCallback;)V", this, __args);
				global::System.GC.KeepAlive (value);
			}
		}

		/// <summary>
		/// Callback cache for getRangedRegions.
		/// </summary>
		static Delegate cb_getRangedRegions;
		static Delegate GetGetRangedRegionsHandler ()
		{
			if (cb_getRangedRegions == null)
				cb_getRangedRegions = JNINativeWrapper.CreateDelegate (new Func<IntPtr, IntPtr, IntPtr> (n_GetRangedRegions));
			return cb_getRangedRegions;
		}

		static IntPtr n_GetRangedRegions (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<BeaconManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return global::Android.Runtime.JavaCollection<Region>.ToLocalJniHandle (__this.RangedRegions);
		}

		/// <summary>
		/// Read-only view of the Java Collection of ranged Region objects, mirroring
		/// MonitoredRegions.
		/// </summary>
		public virtual unsafe ICollection<Region> RangedRegions {
			[Register ("getRangedRegions", "()Ljava/util/Collection;", "GetGetRangedRegionsHandler")]
			get {
				return global::Android.Runtime.JavaCollection<Region>.FromJniHandle (_members.InstanceMethods.InvokeVirtualObjectMethod ("getRangedRegions.()Ljava/util/Collection;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_getRangingNotifier;
		static Delegate GetGetRangingNotifierHandler ()
		{
			if (cb_getRangingNotifier == null)
				cb_getRangingNotifier = JNINativeWrapper.CreateDelegate (new Func<IntPtr, IntPtr, IntPtr> (n_GetRangingNotifier));
			return cb_getRangingNotifier;
		}

		static IntPtr n_GetRangingNotifier (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<BeaconManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.RangingNotifier);
		}

		/// <summary>
		/// Single ranging notifier from getRangingNotifier. RangingNotifiers returns the whole set.
		/// </summary>
		public virtual unsafe IRangeNotifier RangingNotifier {
			[Register ("getRangingNotifier", "()Lorg/altbeacon/beacon/RangeNotifier;", "GetGetRangingNotifierHandler")]
			get {
				return global::Java.Lang.Object.GetObject<IRangeNotifier> (_members.InstanceMethods.InvokeVirtualObjectMethod ("getRangingNotifier.()Lorg/altbeacon/beacon/RangeNotifier;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_getRangingNotifiers;
		static Delegate GetGetRangingNotifiersHandler ()
		{
			if (cb_getRangingNotifiers == null)
				cb_getRangingNotifiers = JNINativeWrapper.CreateDelegate (new Func<IntPtr, IntPtr, IntPtr> (n_GetRangingNotifiers));
			return cb_getRangingNotifiers;
		}

		static IntPtr n_GetRangingNotifiers (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<BeaconManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return global::Android.Runtime.JavaSet<IRangeNotifier>.ToLocalJniHandle (__this.RangingNotifiers);
		}

		/// <summary>
		/// Typed view over the java.util.Set from getRangingNotifiers. RangeNotifiers, by contrast,
		/// reads the rangeNotifiers field directly.
		/// </summary>
		public virtual unsafe ICollection<IRangeNotifier> RangingNotifiers {
			[Register ("getRangingNotifiers", "()Ljava/util/Set;", "GetGetRangingNotifiersHandler")]
			get {
				return global::Android.Runtime.JavaSet<IRangeNotifier>.FromJniHandle (_members.InstanceMethods.InvokeVirtualObjectMethod ("getRangingNotifiers.()Ljava/util/Set;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Static long over getRegionExitPeriod and setRegionExitPeriod, using 64-bit Java longs in
		/// both directions.
		/// </summary>
		public static unsafe long RegionExitPeriod {
			[Register ("getRegionExitPeriod", "()J", "GetGetRegionExitPeriodHandler")]
			get {
				return _members.StaticMethods.InvokeInt64Method ("getRegionExitPeriod.()J", null);
			}
			[Register ("setRegionExitPeriod", "(J)V", "GetSetRegionExitPeriod_JHandler")]
			set {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.StaticMethods.InvokeVoidMethod ("setRegionExitPeriod.(J)V", __args);
			}
		}

		/// <summary>
		/// Callback cache for the getter. Its Java name is isRegionStatePersistenceEnabled, the
		/// "is" form used for boolean getters.
		/// </summary>
		static Delegate cb_isRegionStatePersistenceEnabled;
		static Delegate GetIsRegionStatePersistenceEnabledHandler ()
		{
			if (cb_isRegionStatePersistenceEnabled == null)
				cb_isRegionStatePersistenceEnabled = JNINativeWrapper.CreateDelegate (new Func<IntPtr, IntPtr, bool> (n_IsRegionStatePersistenceEnabled));
			return cb_isRegionStatePersistenceEnabled;
		}

		static bool n_IsRegionStatePersistenceEnabled (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<BeaconManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.RegionStatePersistenceEnabled;
		}

		static Delegate cb_setRegionStatePersistenceEnabled_Z;
		static Delegate GetSetRegionStatePersistenceEnabled_ZHandler ()
		{
			if (cb_setRegionStatePersistenceEnabled_Z == null)
				cb_setRegionStatePersistenceEnabled_Z = JNINativeWrapper.CreateDelegate (new Action<IntPtr, IntPtr, bool> (n_SetRegionStatePersistenceEnabled_Z));
			return cb_setRegionStatePersistenceEnabled_Z;
		}

		/// <summary>
		/// enabled is the Java boolean argument; it is passed to the virtual setter.
		/// </summary>
		static void n_SetRegionStatePersistenceEnabled_Z (IntPtr jnienv, IntPtr native__this, bool enabled)
		{
			var __this = global::Java.Lang.Object.GetObject<BeaconManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.RegionStatePersistenceEnabled = enabled;
		}

		/// <summary>
		/// Boolean property over isRegionStatePersistenceEnabled and
		/// setRegionStatePersistenceEnabled. SetRegionStatePeristenceEnabled further down calls a
		/// Java method with a different name.
		/// </summary>
		public virtual unsafe bool RegionStatePersistenceEnabled {
			[Register ("isRegionStatePersistenceEnabled", "()Z", "GetIsRegionStatePersistenceEnabledHandler")]
			get {
				return _members.InstanceMethods.InvokeVirtualBooleanMethod ("isRegionStatePersistenceEnabled.()Z", this, null);
			}
			[Register ("setRegionStatePersistenceEnabled", "(Z)V", "GetSetRegionStatePersistenceEnabled_ZHandler")]
			set {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setRegionStatePersistenceEnabled.(Z)V", this, __args);
			}
		}

		/// <summary>
		/// Static property holding a java.lang.Class. From C#, Java.Lang.Class.FromType(typeof(T))
		/// gives a Class for a managed Java.Lang.Object subtype.
		/// </summary>
		public static unsafe global::Java.Lang.Class RssiFilterImplClass {
			[Register ("getRssiFilterImplClass", "()Ljava/lang/Class;", "GetGetRssiFilterImplClassHandler")]
			get {
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Class> (_members.StaticMethods.InvokeObjectMethod ("getRssiFilterImplClass.()Ljava/lang/Class;", null).Handle, JniHandleOwnership.TransferLocalRef);
			}
			[Register ("setRssiFilterImplClass", "(Ljava/lang/Class;)V", "GetSetRssiFilterImplClass_Ljava_lang_Class_Handler")]
			set {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Java.Lang.Class is itself a Java.Lang.Object, so the cast always succeeds for a
				// non-null value. Null is sent as Java null.
				__args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				_members.StaticMethods.InvokeVoidMethod ("setRssiFilterImplClass.(Ljava/lang/Class;)V", __args);
				global::System.GC.KeepAlive (value);
			}
		}

		/// <summary>
		/// Callback cache for the scheduled-scan-jobs getter.
		/// </summary>
		static Delegate cb_getScheduledScanJobsEnabled;
		static Delegate GetGetScheduledScanJobsEnabledHandler ()
		{
			if (cb_getScheduledScanJobsEnabled == null)
				cb_getScheduledScanJobsEnabled = JNINativeWrapper.CreateDelegate (new Func<IntPtr, IntPtr, bool> (n_GetScheduledScanJobsEnabled));
			return cb_getScheduledScanJobsEnabled;
		}

		static bool n_GetScheduledScanJobsEnabled (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<BeaconManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.ScheduledScanJobsEnabled;
		}

		/// <summary>
		/// Read-only here. Writes use SetEnableScheduledScanJobs, which calls the separate Java
		/// method setEnableScheduledScanJobs.
		/// </summary>
		public virtual unsafe bool ScheduledScanJobsEnabled {
			[Register ("getScheduledScanJobsEnabled", "()Z", "GetGetScheduledScanJobsEnabledHandler")]
			get {
				return _members.InstanceMethods.InvokeVirtualBooleanMethod ("getScheduledScanJobsEnabled.()Z", this, null);
			}
		}

		/// <summary>
		/// Callback cache so Java calls to addMonitorNotifier reach a C# override.
		/// </summary>
		static Delegate cb_addMonitorNotifier_Lorg_altbeacon_beacon_MonitorNotifier_;
		static Delegate GetAddMonitorNotifier_Lorg_altbeacon_beacon_MonitorNotifier_Handler ()
		{
			if (cb_addMonitorNotifier_Lorg_altbeacon_beacon_MonitorNotifier_ == null)
				cb_addMonitorNotifier_Lorg_altbeacon_beacon_MonitorNotifier_ = JNINativeWrapper.CreateDelegate (new Action<IntPtr, IntPtr, IntPtr> (n_AddMonitorNotifier_Lorg_altbeacon_beacon_MonitorNotifier_));
			return cb_addMonitorNotifier_Lorg_altbeacon_beacon_MonitorNotifier_;
		}

		/// <summary>
		/// Wraps both handles as borrowed references, then calls the virtual AddMonitorNotifier.
		/// </summary>
		static void n_AddMonitorNotifier_Lorg_altbeacon_beacon_MonitorNotifier_ (IntPtr jnienv, IntPtr native__this, IntPtr native_notifier)
		{
			var __this = global::Java.Lang.Object.GetObject<BeaconManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var notifier = global::Java.Lang.Object.GetObject<IMonitorNotifier> (native_notifier, JniHandleOwnership.DoNotTransfer);
			__this.AddMonitorNotifier (notifier);
		}

		/// <summary>
		/// Passes one notifier to the Java addMonitorNotifier method. The notifier must derive from
		/// Java.Lang.Object; null is passed on as Java null.
		/// </summary>
		[Register ("addMonitorNotifier", "(Lorg/altbeacon/beacon/MonitorNotifier;)V", "GetAddMonitorNotifier_Lorg_altbeacon_beacon_MonitorNotifier_Handler")]
		public virtual unsafe void AddMonitorNotifier (IMonitorNotifier notifier)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((notifier == null) ? IntPtr.Zero : ((global::Java.Lang.Object) notifier).Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod ("addMonitorNotifier.(Lorg/altbeacon/beacon/MonitorNotifier;)V", this, __args);
			// Keeps notifier alive until Java has stored its own reference. Without it, a notifier
			// created inline could be collected during the call.
			global::System.GC.KeepAlive (notifier);
		}

		static Delegate cb_addRangeNotifier_Lorg_altbeacon_beacon_RangeNotifier_;
		static Delegate GetAddRangeNotifier_Lorg_altbeacon_beacon_RangeNotifier_Handler ()
		{
			if (cb_addRangeNotifier_Lorg_altbeacon_beacon_RangeNotifier_ == null)
				cb_addRangeNotifier_Lorg_altbeacon_beacon_RangeNotifier_ = JNINativeWrapper.CreateDelegate (new Action<IntPtr, IntPtr, IntPtr> (n_AddRangeNotifier_Lorg_altbeacon_beacon_RangeNotifier_));
			return cb_addRangeNotifier_Lorg_altbeacon_beacon_RangeNotifier_;
		}

		static void n_AddRangeNotifier_Lorg_altbeacon_beacon_RangeNotifier_ (IntPtr jnienv, IntPtr native__this, IntPtr native_notifier)
		{
			var __this = global::Java.Lang.Object.GetObject<BeaconManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var notifier = global::Java.Lang.Object.GetObject<IRangeNotifier> (native_notifier, JniHandleOwnership.DoNotTransfer);
			__this.AddRangeNotifier (notifier);
		}

		/// <summary>
		/// Same shape as AddMonitorNotifier, targeting addRangeNotifier with the RangeNotifier
		/// interface.
		/// </summary>
		[Register ("addRangeNotifier", "(Lorg/altbeacon/beacon/RangeNotifier;)V", "GetAddRangeNotifier_Lorg_altbeacon_beacon_RangeNotifier_Handler")]
		public virtual unsafe void AddRangeNotifier (IRangeNotifier notifier)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((notifier == null) ? IntPtr.Zero : ((global::Java.Lang.Object) notifier).Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod ("addRangeNotifier.(Lorg/altbeacon/beacon/RangeNotifier;)V", this, __args);
			global::System.GC.KeepAlive (notifier);
		}

		/// <summary>
		/// Callback cache for applySettings, which takes no arguments.
		/// </summary>
		static Delegate cb_applySettings;
		static Delegate GetApplySettingsHandler ()
		{
			if (cb_applySettings == null)
				cb_applySettings = JNINativeWrapper.CreateDelegate (new Action<IntPtr, IntPtr> (n_ApplySettings));
			return cb_applySettings;
		}

		static void n_ApplySettings (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<BeaconManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.ApplySettings ();
		}

		/// <summary>
		/// Calls the Java applySettings with no arguments, so the argument pointer is null. Being
		/// virtual, an override can wrap the Java behavior and still call base.
		/// </summary>
		[Register ("applySettings", "()V", "GetApplySettingsHandler")]
		public virtual unsafe void ApplySettings ()
		{
			_members.InstanceMethods.InvokeVirtualVoidMethod ("applySettings.()V", this, null);
		}

		/// <summary>
		/// Callback cache for bind, so a C# override of Bind receives calls made from Java.
		/// </summary>
		static Delegate cb_bind_Lorg_altbeacon_beacon_BeaconConsumer_;
		static Delegate GetBind_Lorg_altbeacon_beacon_BeaconConsumer_Handler ()
		{
			if (cb_bind_Lorg_altbeacon_beacon_BeaconConsumer_ == null)
				cb_bind_Lorg_altbeacon_beacon_BeaconConsumer_ = JNINativeWrapper.CreateDelegate (new Action<IntPtr, IntPtr, IntPtr> (n_Bind_Lorg_altbeacon_beacon_BeaconConsumer_));
			return cb_bind_Lorg_altbeacon_beacon_BeaconConsumer_;
		}

		/// <summary>
		/// The consumer handle is borrowed from the Java caller. GetObject&lt;IBeaconConsumer&gt;
		/// reuses the C# object that implements it when one is registered.
		/// </summary>
		static void n_Bind_Lorg_altbeacon_beacon_BeaconConsumer_ (IntPtr jnienv, IntPtr native__this, IntPtr native_consumer)
		{
			var __this = global::Java.Lang.Object.GetObject<BeaconManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var consumer = global::Java.Lang.Object.GetObject<IBeaconConsumer> (native_consumer, JniHandleOwnership.DoNotTransfer);
			__this.Bind (consumer);
		}

		/// <summary>
		/// Passes the consumer to Java bind. Unbind and IsBound take the same consumer type, so
		/// pass the same object to each of them.
		/// </summary>
		[Register ("bind", "(Lorg/altbeacon/beacon/BeaconConsumer;)V", "GetBind_Lorg_altbeacon_beacon_BeaconConsumer_Handler")]
		public virtual unsafe void Bind (IBeaconConsumer consumer)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// An IBeaconConsumer that does not derive from Java.Lang.Object throws
			// InvalidCastException here, before any Java call.
			__args [0] = new JniArgumentValue ((consumer == null) ? IntPtr.Zero : ((global::Java.Lang.Object) consumer).Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod ("bind.(Lorg/altbeacon/beacon/BeaconConsumer;)V", this, __args);
			global::System.GC.KeepAlive (consumer);
		}

		/// <summary>
		/// Callback cache for checkAvailability.
		/// </summary>
		static Delegate cb_checkAvailability;
		static Delegate GetCheckAvailabilityHandler ()
		{
			if (cb_checkAvailability == null)
				cb_checkAvailability = JNINativeWrapper.CreateDelegate (new Func<IntPtr, IntPtr, bool> (n_CheckAvailability));
			return cb_checkAvailability;
		}

		static bool n_CheckAvailability (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<BeaconManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.CheckAvailability ();
		}

		/// <summary>
		/// Returns the Java boolean result of checkAvailability directly.
		/// </summary>
		[Register ("checkAvailability", "()Z", "GetCheckAvailabilityHandler")]
		public virtual unsafe bool CheckAvailability ()
		{
			return _members.InstanceMethods.InvokeVirtualBooleanMethod ("checkAvailability.()Z", this, null);
		}

		static Delegate cb_checkIfMainProcess;
		static Delegate GetCheckIfMainProcessHandler ()
		{
			if (cb_checkIfMainProcess == null)
				cb_checkIfMainProcess = JNINativeWrapper.CreateDelegate (new Action<IntPtr, IntPtr> (n_CheckIfMainProcess));
			return cb_checkIfMainProcess;
		}

		static void n_CheckIfMainProcess (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<BeaconManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.CheckIfMainProcess ();
		}

		/// <summary>
		/// Protected, so it is callable only from subclasses. It takes no arguments and returns
		/// nothing to C#.
		/// </summary>
		[Register ("checkIfMainProcess", "()V", "GetCheckIfMainProcessHandler")]
		protected virtual unsafe void CheckIfMainProcess ()
		{
			_members.InstanceMethods.InvokeVirtualVoidMethod ("checkIfMainProcess.()V", this, null);
		}

		static Delegate cb_disableForegroundServiceScanning;
		static Delegate GetDisableForegroundServiceScanningHandler ()
		{
			if (cb_disableForegroundServiceScanning == null)
				cb_disableForegroundServiceScanning = JNINativeWrapper.CreateDelegate (new Action<IntPtr, IntPtr> (n_DisableForegroundServiceScanning));
			return cb_disableForegroundServiceScanning;
		}

		static void n_DisableForegroundServiceScanning (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<BeaconManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.DisableForegroundServiceScanning ();
		}

		/// <summary>
		/// Calls Java disableForegroundServiceScanning with no arguments.
		/// </summary>
		[Register ("disableForegroundServiceScanning", "()V", "GetDisableForegroundServiceScanningHandler")]
		public virtual unsafe void DisableForegroundServiceScanning ()
		{
			_members.InstanceMethods.InvokeVirtualVoidMethod ("disableForegroundServiceScanning.()V", this, null);
		}

		static Delegate cb_enableForegroundServiceScanning_Landroid_app_Notification_I;
		static Delegate GetEnableForegroundServiceScanning_Landroid_app_Notification_IHandler ()
		{
			if (cb_enableForegroundServiceScanning_Landroid_app_Notification_I == null)
				cb_enableForegroundServiceScanning_Landroid_app_Notification_I = JNINativeWrapper.CreateDelegate (new Action<IntPtr, IntPtr, IntPtr, int> (n_EnableForegroundServiceScanning_Landroid_app_Notification_I));
			return cb_enableForegroundServiceScanning_Landroid_app_Notification_I;
		}

		/// <summary>
		/// notificationId arrives as a Java int and is passed through unchanged with the borrowed
		/// Notification wrapper.
		/// </summary>
		static void n_EnableForegroundServiceScanning_Landroid_app_Notification_I (IntPtr jnienv, IntPtr native__this, IntPtr native_notification, int notificationId)
		{
			var __this = global::Java.Lang.Object.GetObject<BeaconManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var notification = global::Java.Lang.Object.GetObject<global::Android.App.Notification> (native_notification, JniHandleOwnership.DoNotTransfer);
			__this.EnableForegroundServiceScanning (notification, notificationId);
		}

		/// <summary>
		/// Signature "(Landroid/app/Notification;I)V" means a Notification followed by an int,
		/// returning void.
		/// </summary>
		[Register ("enableForegroundServiceScanning", "(Landroid/app/Notification;I)V", "GetEnableForegroundServiceScanning_Landroid_app_Notification_IHandler")]
		public virtual unsafe void EnableForegroundServiceScanning (global::Android.App.Notification notification, int notificationId)
		{
			// Two slots in signature order: slot 0 holds the Notification handle and slot 1 the
			// int. Swapping them would make Java read the id as an object reference.
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue ((notification == null) ? IntPtr.Zero : ((global::Java.Lang.Object) notification).Handle);
			__args [1] = new JniArgumentValue (notificationId);
			_members.InstanceMethods.InvokeVirtualVoidMethod ("enableForegroundServiceScanning.(Landroid/app/Notification;I)V", this, __args);
			// Only the Notification needs KeepAlive; the int was copied by value into the slot.
			global::System.GC.KeepAlive (notification);
		}

		/// <summary>
		/// Static, with an empty connector, so it cannot be overridden and has no callback path. It
		/// returns whatever BeaconManager the Java getInstanceForApplication produces for the
		/// context.
		/// </summary>
		[Register ("getInstanceForApplication", "(Landroid/content/Context;)Lorg/altbeacon/beacon/BeaconManager;", "")]
		public static unsafe BeaconManager GetInstanceForApplication (global::Android.Content.Context context)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
			// GetObject returns the existing managed peer when the Java object already has one. So
			// if Java returns the same object on repeated calls, C# gets the same wrapper each
			// time.
			var __ret = global::Java.Lang.Object.GetObject<BeaconManager> (_members.StaticMethods.InvokeObjectMethod ("getInstanceForApplication.(Landroid/content/Context;)Lorg/altbeacon/beacon/BeaconManager;", __args).Handle, JniHandleOwnership.TransferLocalRef);
			// Runs after the Java call and before returning, so context stays reachable for the
			// whole call.
			global::System.GC.KeepAlive (context);
			return __ret;
		}

		static Delegate cb_isBound_Lorg_altbeacon_beacon_BeaconConsumer_;
		static Delegate GetIsBound_Lorg_altbeacon_beacon_BeaconConsumer_Handler ()
		{
			if (cb_isBound_Lorg_altbeacon_beacon_BeaconConsumer_ == null)
				cb_isBound_Lorg_altbeacon_beacon_BeaconConsumer_ = JNINativeWrapper.CreateDelegate (new Func<IntPtr, IntPtr, IntPtr, bool> (n_IsBound_Lorg_altbeacon_beacon_BeaconConsumer_));
			return cb_isBound_Lorg_altbeacon_beacon_BeaconConsumer_;
		}

		/// <summary>
		/// Wraps the consumer as borrowed and returns the managed IsBound answer to Java as a
		/// boolean.
		/// </summary>
		static bool n_IsBound_Lorg_altbeacon_beacon_BeaconConsumer_ (IntPtr jnienv, IntPtr native__this, IntPtr native_consumer)
		{
			var __this = global::Java.Lang.Object.GetObject<BeaconManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var consumer = global::Java.Lang.Object.GetObject<IBeaconConsumer> (native_consumer, JniHandleOwnership.DoNotTransfer);
			return __this.IsBound (consumer);
		}

		[Register ("isBound", "(Lorg/altbeacon/beacon/BeaconConsumer;)Z", "GetIsBound_Lorg_altbeacon_beacon_BeaconConsumer_Handler")]
		public virtual unsafe bool IsBound (IBeaconConsumer consumer)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((consumer == null) ? IntPtr.Zero : ((global::Java.Lang.Object) consumer).Handle);
			// The result is stored first so that KeepAlive runs after the Java call has finished,
			// not before it.
			var __ret = _members.InstanceMethods.InvokeVirtualBooleanMethod ("isBound.(Lorg/altbeacon/beacon/BeaconConsumer;)Z", this, __args);
			global::System.GC.KeepAlive (consumer);
			return __ret;
		}

		/// <summary>
		/// Static helper with no callback path. Both strings become Java local references before
		/// the call.
		/// </summary>
		[Register ("logDebug", "(Ljava/lang/String;Ljava/lang/String;)V", "")]
		public static unsafe void LogDebug (string tag, string message)
		{
			IntPtr native_tag = JNIEnv.NewString (tag);
			IntPtr native_message = JNIEnv.NewString (message);
			// The try starts only after both NewString calls; the finally frees both references
			// whether or not the Java call throws.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_tag);
				__args [1] = new JniArgumentValue (native_message);
				_members.StaticMethods.InvokeVoidMethod ("logDebug.(Ljava/lang/String;Ljava/lang/String;)V", __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_tag);
				JNIEnv.DeleteLocalRef (native_message);
			}
		}

		/// <summary>
		/// Three-argument overload that adds a Throwable. Throwable is already a Java object, so
		/// its Handle is used directly without a cast.
		/// </summary>
		[Register ("logDebug", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/Throwable;)V", "")]
		public static unsafe void LogDebug (string tag, string message, global::Java.Lang.Throwable t)
		{
			IntPtr native_tag = JNIEnv.NewString (tag);
			IntPtr native_message = JNIEnv.NewString (message);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_tag);
				__args [1] = new JniArgumentValue (native_message);
				// A null t is sent as Java null, giving the same message without an attached
				// throwable.
				__args [2] = new JniArgumentValue ((t == null) ? IntPtr.Zero : t.Handle);
				_members.StaticMethods.InvokeVoidMethod ("logDebug.(Ljava/lang/String;Ljava/lang/String;Ljava/lang/Throwable;)V", __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_tag);
				JNIEnv.DeleteLocalRef (native_message);
				// KeepAlive sits in the finally block, so t stays reachable until the Java call
				// ends, even when that call throws.
				global::System.GC.KeepAlive (t);
			}
		}

		/// <summary>
		/// Callback cache for removeAllMonitorNotifiers.
		/// </summary>
		static Delegate cb_removeAllMonitorNotifiers;
		static Delegate GetRemoveAllMonitorNotifiersHandler ()
		{
			if (cb_removeAllMonitorNotifiers == null)
				cb_removeAllMonitorNotifiers = JNINativeWrapper.CreateDelegate (new Action<IntPtr, IntPtr> (n_RemoveAllMonitorNotifiers));
			return cb_removeAllMonitorNotifiers;
		}

		static void n_RemoveAllMonitorNotifiers (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<BeaconManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.RemoveAllMonitorNotifiers ();
		}

		/// <summary>
		/// Calls the Java removeAllMonitorNotifiers, taking no arguments.
		/// </summary>
		[Register ("removeAllMonitorNotifiers", "()V", "GetRemoveAllMonitorNotifiersHandler")]
		public virtual unsafe void RemoveAllMonitorNotifiers ()
		{
			_members.InstanceMethods.InvokeVirtualVoidMethod ("removeAllMonitorNotifiers.()V", this, null);
		}

		static Delegate cb_removeAllRangeNotifiers;
		static Delegate GetRemoveAllRangeNotifiersHandler ()
		{
			if (cb_removeAllRangeNotifiers == null)
				cb_removeAllRangeNotifiers = JNINativeWrapper.CreateDelegate (new Action<IntPtr, IntPtr> (n_RemoveAllRangeNotifiers));
			return cb_removeAllRangeNotifiers;
		}

		static void n_RemoveAllRangeNotifiers (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<BeaconManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.RemoveAllRangeNotifiers ();
		}

		/// <summary>
		/// Calls the Java removeAllRangeNotifiers with no arguments.
		/// </summary>
		[Register ("removeAllRangeNotifiers", "()V", "GetRemoveAllRangeNotifiersHandler")]
		public virtual unsafe void RemoveAllRangeNotifiers ()
		{
			_members.InstanceMethods.InvokeVirtualVoidMethod ("removeAllRangeNotifiers.()V", this, null);
		}

		static Delegate cb_removeMonitorNotifier_Lorg_altbeacon_beacon_MonitorNotifier_;
		static Delegate GetRemoveMonitorNotifier_Lorg_altbeacon_beacon_MonitorNotifier_Handler ()
		{
			if (cb_removeMonitorNotifier_Lorg_altbeacon_beacon_MonitorNotifier_ == null)
				cb_removeMonitorNotifier_Lorg_altbeacon_beacon_MonitorNotifier_ = JNINativeWrapper.CreateDelegate (new Func<IntPtr, IntPtr, IntPtr, bool> (n_RemoveMonitorNotifier_Lorg_altbeacon_beacon_MonitorNotifier_));
			return cb_removeMonitorNotifier_Lorg_altbeacon_beacon_MonitorNotifier_;
		}

		/// <summary>
		/// Returns the managed RemoveMonitorNotifier result to Java as a boolean.
		/// </summary>
		static bool n_RemoveMonitorNotifier_Lorg_altbeacon_beacon_MonitorNotifier_ (IntPtr jnienv, IntPtr native__this, IntPtr native_notifier)
		{
			var __this = global::Java.Lang.Object.GetObject<BeaconManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var notifier = global::Java.Lang.Object.GetObject<IMonitorNotifier> (native_notifier, JniHandleOwnership.DoNotTransfer);
			return __this.RemoveMonitorNotifier (notifier);
		}

		/// <summary>
		/// Returns the boolean from Java removeMonitorNotifier. Its meaning is set by the Java
		/// method.
		/// </summary>
		[Register ("removeMonitorNotifier", "(Lorg/altbeacon/beacon/MonitorNotifier;)Z", "GetRemoveMonitorNotifier_Lorg_altbeacon_beacon_MonitorNotifier_Handler")]
		public virtual unsafe bool RemoveMonitorNotifier (IMonitorNotifier notifier)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((notifier == null) ? IntPtr.Zero : ((global::Java.Lang.Object) notifier).Handle);
			// The value is captured before KeepAlive so the notifier stays reachable until Java
			// has returned.
			var __ret = _members.InstanceMethods.InvokeVirtualBooleanMethod ("removeMonitorNotifier.(Lorg/altbeacon/beacon/MonitorNotifier;)Z", this, __args);
			global::System.GC.KeepAlive (notifier);
			return __ret;
		}

		static Delegate cb_removeMonitoreNotifier_Lorg_altbeacon_beacon_MonitorNotifier_;
		static Delegate GetRemoveMonitoreNotifier_Lorg_altbeacon_beacon_MonitorNotifier_Handler ()
		{
			if (cb_removeMonitoreNotifier_Lorg_altbeacon_beacon_MonitorNotifier_ == null)
				cb_removeMonitoreNotifier_Lorg_altbeacon_beacon_MonitorNotifier_ = JNINativeWrapper.CreateDelegate (new Func<IntPtr, IntPtr, IntPtr, bool> (n_RemoveMonitoreNotifier_Lorg_altbeacon_beacon_MonitorNotifier_));
			return cb_removeMonitoreNotifier_Lorg_altbeacon_beacon_MonitorNotifier_;
		}

		static bool n_RemoveMonitoreNotifier_Lorg_altbeacon_beacon_MonitorNotifier_ (IntPtr jnienv, IntPtr native__this, IntPtr native_notifier)
		{
			var __this = global::Java.Lang.Object.GetObject<BeaconManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var notifier = global::Java.Lang.Object.GetObject<IMonitorNotifier> (native_notifier, JniHandleOwnership.DoNotTransfer);
			return __this.RemoveMonitoreNotifier (notifier);
		}

		/// <summary>
		/// Same shape as RemoveMonitorNotifier but bound to the separately named Java method
		/// removeMonitoreNotifier, with its own callback cache and handler.
		/// </summary>
		[Register ("removeMonitoreNotifier", "(Lorg/altbeacon/beacon/MonitorNotifier;)Z", "GetRemoveMonitoreNotifier_Lorg_altbeacon_beacon_MonitorNotifier_Handler")]
		public virtual unsafe bool RemoveMonitoreNotifier (IMonitorNotifier notifier)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((notifier == null) ? IntPtr.Zero : ((global::Java.Lang.Object) notifier).Handle);
			var __ret = _members.InstanceMethods.InvokeVirtualBooleanMethod ("removeMonitoreNotifier.(Lorg/altbeacon/beacon/MonitorNotifier;)Z", this, __args);
			global::System.GC.KeepAlive (notifier);
			return __ret;
		}

		static Delegate cb_removeRangeNotifier_Lorg_altbeacon_beacon_RangeNotifier_;
		static Delegate GetRemoveRangeNotifier_Lorg_altbeacon_beacon_RangeNotifier_Handler ()
		{
			if (cb_removeRangeNotifier_Lorg_altbeacon_beacon_RangeNotifier_ == null)
				cb_removeRangeNotifier_Lorg_altbeacon_beacon_RangeNotifier_ = JNINativeWrapper.CreateDelegate (new Func<IntPtr, IntPtr, IntPtr, bool> (n_RemoveRangeNotifier_Lorg_altbeacon_beacon_RangeNotifier_));
			return cb_removeRangeNotifier_Lorg_altbeacon_beacon_RangeNotifier_;
		}

		static bool n_RemoveRangeNotifier_Lorg_altbeacon_beacon_RangeNotifier_ (IntPtr jnienv, IntPtr native__this, IntPtr native_notifier)
		{
			var __this = global::Java.Lang.Object.GetObject<BeaconManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var notifier = global::Java.Lang.Object.GetObject<IRangeNotifier> (native_notifier, JniHandleOwnership.DoNotTransfer);
			return __this.RemoveRangeNotifier (notifier);
		}

		/// <summary>
		/// Mirrors RemoveMonitorNotifier for range notifiers, returning the Java boolean.
		/// </summary>
		[Register ("removeRangeNotifier", "(Lorg/altbeacon/beacon/RangeNotifier;)Z", "GetRemoveRangeNotifier_Lorg_altbeacon_beacon_RangeNotifier_Handler")]
		public virtual unsafe bool RemoveRangeNotifier (IRangeNotifier notifier)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((notifier == null) ? IntPtr.Zero : ((global::Java.Lang.Object) notifier).Handle);
			var __ret = _members.InstanceMethods.InvokeVirtualBooleanMethod ("removeRangeNotifier.(Lorg/altbeacon/beacon/RangeNotifier;)Z", this, __args);
			global::System.GC.KeepAlive (notifier);
			return __ret;
		}

		static Delegate cb_requestStateForRegion_Lorg_altbeacon_beacon_Region_;
		static Delegate GetRequestStateForRegion_Lorg_altbeacon_beacon_Region_Handler ()
		{
			if (cb_requestStateForRegion_Lorg_altbeacon_beacon_Region_ == null)
				cb_requestStateForRegion_Lorg_altbeacon_beacon_Region_ = JNINativeWrapper.CreateDelegate (new Action<IntPtr, IntPtr, IntPtr> (n_RequestStateForRegion_Lorg_altbeacon_beacon_Region_));
			return cb_requestStateForRegion_Lorg_altbeacon_beacon_Region_;
		}

		/// <summary>
		/// The Region handle is borrowed; GetObject&lt;Region&gt; reuses the C# Region peer if one
		/// exists.
		/// </summary>
		static void n_RequestStateForRegion_Lorg_altbeacon_beacon_Region_ (IntPtr jnienv, IntPtr native__this, IntPtr native_region)
		{
			var __this = global::Java.Lang.Object.GetObject<BeaconManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var region = global::Java.Lang.Object.GetObject<Region> (native_region, JniHandleOwnership.DoNotTransfer);
			__this.RequestStateForRegion (region);
		}

		/// <summary>
		/// Region is a concrete Java.Lang.Object subclass, so its Handle is read without the cast
		/// that the interface parameters need. Null becomes Java null.
		/// </summary>
		[Register ("requestStateForRegion", "(Lorg/altbeacon/beacon/Region;)V", "GetRequestStateForRegion_Lorg_altbeacon_beacon_Region_Handler")]
		public virtual unsafe void RequestStateForRegion (Region region)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((region == null) ? IntPtr.Zero : region.Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod ("requestStateForRegion.(Lorg/altbeacon/beacon/Region;)V", this, __args);
			global::System.GC.KeepAlive (region);
		}

		/// <summary>
		/// Static setter with an empty connector, so there is no override or callback path. It
		/// passes one boolean.
		/// </summary>
		[Register ("setDebug", "(Z)V", "")]
		public static unsafe void SetDebug (bool debug)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (debug);
			_members.StaticMethods.InvokeVoidMethod ("setDebug.(Z)V", __args);
		}

		static Delegate cb_setEnableScheduledScanJobs_Z;
		static Delegate GetSetEnableScheduledScanJobs_ZHandler ()
		{
			if (cb_setEnableScheduledScanJobs_Z == null)
				cb_setEnableScheduledScanJobs_Z = JNINativeWrapper.CreateDelegate (new Action<IntPtr, IntPtr, bool> (n_SetEnableScheduledScanJobs_Z));
			return cb_setEnableScheduledScanJobs_Z;
		}

		static void n_SetEnableScheduledScanJobs_Z (IntPtr jnienv, IntPtr native__this, bool enabled)
		{
			var __this = global::Java.Lang.Object.GetObject<BeaconManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetEnableScheduledScanJobs (enabled);
		}

		/// <summary>
		/// Writes the value read back through ScheduledScanJobsEnabled. The Java method takes a
		/// boolean ("(Z)V").
		/// </summary>
		[Register ("setEnableScheduledScanJobs", "(Z)V", "GetSetEnableScheduledScanJobs_ZHandler")]
		public virtual unsafe void SetEnableScheduledScanJobs (bool enabled)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (enabled);
			_members.InstanceMethods.InvokeVirtualVoidMethod ("setEnableScheduledScanJobs.(Z)V", this, __args);
		}

		static Delegate cb_setMaxTrackingAge_I;
		static Delegate GetSetMaxTrackingAge_IHandler ()
		{
			if (cb_setMaxTrackingAge_I == null)
				cb_setMaxTrackingAge_I = JNINativeWrapper.CreateDelegate (new Action<IntPtr, IntPtr, int> (n_SetMaxTrackingAge_I));
			return cb_setMaxTrackingAge_I;
		}

		static void n_SetMaxTrackingAge_I (IntPtr jnienv, IntPtr native__this, int maxTrackingAge)
		{
			var __this = global::Java.Lang.Object.GetObject<BeaconManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetMaxTrackingAge (maxTrackingAge);
		}

		/// <summary>
		/// The argument is a 32-bit Java int ("(I)V"). No range check is made before the call.
		/// </summary>
		[Register ("setMaxTrackingAge", "(I)V", "GetSetMaxTrackingAge_IHandler")]
		public virtual unsafe void SetMaxTrackingAge (int maxTrackingAge)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (maxTrackingAge);
			_members.InstanceMethods.InvokeVirtualVoidMethod ("setMaxTrackingAge.(I)V", this, __args);
		}

		static Delegate cb_setMonitorNotifier_Lorg_altbeacon_beacon_MonitorNotifier_;
		static Delegate GetSetMonitorNotifier_Lorg_altbeacon_beacon_MonitorNotifier_Handler ()
		{
			if (cb_setMonitorNotifier_Lorg_altbeacon_beacon_MonitorNotifier_ == null)
				cb_setMonitorNotifier_Lorg_altbeacon_beacon_MonitorNotifier_ = JNINativeWrapper.CreateDelegate (new Action<IntPtr, IntPtr, IntPtr> (n_SetMonitorNotifier_Lorg_altbeacon_beacon_MonitorNotifier_));
			return cb_setMonitorNotifier_Lorg_altbeacon_beacon_MonitorNotifier_;
		}

		static void n_SetMonitorNotifier_Lorg_altbeacon_beacon_MonitorNotifier_ (IntPtr jnienv, IntPtr native__this, IntPtr native_notifier)
		{
			var __this = global::Java.Lang.Object.GetObject<BeaconManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var notifier = global::Java.Lang.Object.GetObject<IMonitorNotifier> (native_notifier, JniHandleOwnership.DoNotTransfer);
			__this.SetMonitorNotifier (notifier);
		}

		/// <summary>
		/// Passes a single MonitorNotifier to Java setMonitorNotifier. null is passed through as
		/// Java null.
		/// </summary>
		[Register ("setMonitorNotifier", "(Lorg/altbeacon/beacon/MonitorNotifier;)V", "GetSetMonitorNotifier_Lorg_altbeacon_beacon_MonitorNotifier_Handler")]
		public virtual unsafe void SetMonitorNotifier (IMonitorNotifier notifier)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((notifier == null) ? IntPtr.Zero : ((global::Java.Lang.Object) notifier).Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod ("setMonitorNotifier.(Lorg/altbeacon/beacon/MonitorNotifier;)V", this, __args);
			global::System.GC.KeepAlive (notifier);
		}

		static Delegate cb_setRangeNotifier_Lorg_altbeacon_beacon_RangeNotifier_;
		static Delegate GetSetRangeNotifier_Lorg_altbeacon_beacon_RangeNotifier_Handler ()
		{
			if (cb_setRangeNotifier_Lorg_altbeacon_beacon_RangeNotifier_ == null)
				cb_setRangeNotifier_Lorg_altbeacon_beacon_RangeNotifier_ = JNINativeWrapper.CreateDelegate (new Action<IntPtr, IntPtr, IntPtr> (n_SetRangeNotifier_Lorg_altbeacon_beacon_RangeNotifier_));
			return cb_setRangeNotifier_Lorg_altbeacon_beacon_RangeNotifier_;
		}

		static void n_SetRangeNotifier_Lorg_altbeacon_beacon_RangeNotifier_ (IntPtr jnienv, IntPtr native__this, IntPtr native_notifier)
		{
			var __this = global::Java.Lang.Object.GetObject<BeaconManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var notifier = global::Java.Lang.Object.GetObject<IRangeNotifier> (native_notifier, JniHandleOwnership.DoNotTransfer);
			__this.SetRangeNotifier (notifier);
		}

		/// <summary>
		/// Passes a single RangeNotifier to Java setRangeNotifier. Like the other interface
		/// parameters, the value must derive from Java.Lang.Object.
		/// </summary>
		[Register ("setRangeNotifier", "(Lorg/altbeacon/beacon/RangeNotifier;)V", "GetSetRangeNotifier_Lorg_altbeacon_beacon_RangeNotifier_Handler")]
		public virtual unsafe void SetRangeNotifier (IRangeNotifier notifier)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((notifier == null) ? IntPtr.Zero : ((global::Java.Lang.Object) notifier).Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod ("setRangeNotifier.(Lorg/altbeacon/beacon/RangeNotifier;)V", this, __args);
			global::System.GC.KeepAlive (notifier);
		}

		static Delegate cb_setRegionStatePeristenceEnabled_Z;
		static Delegate GetSetRegionStatePeristenceEnabled_ZHandler ()
		{
			if (cb_setRegionStatePeristenceEnabled_Z == null)
				cb_setRegionStatePeristenceEnabled_Z = JNINativeWrapper.CreateDelegate (new Action<IntPtr, IntPtr, bool> (n_SetRegionStatePeristenceEnabled_Z));
			return cb_setRegionStatePeristenceEnabled_Z;
		}

		static void n_SetRegionStatePeristenceEnabled_Z (IntPtr jnienv, IntPtr native__this, bool enabled)
		{
			var __this = global::Java.Lang.Object.GetObject<BeaconManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetRegionStatePeristenceEnabled (enabled);
		}

		/// <summary>
		/// Calls the Java method setRegionStatePeristenceEnabled. It is a different Java method
		/// from setRegionStatePersistenceEnabled, which the RegionStatePersistenceEnabled property
		/// uses.
		/// </summary>
		[Register ("setRegionStatePeristenceEnabled", "(Z)V", "GetSetRegionStatePeristenceEnabled_ZHandler")]
		public virtual unsafe void SetRegionStatePeristenceEnabled (bool enabled)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (enabled);
			_members.InstanceMethods.InvokeVirtualVoidMethod ("setRegionStatePeristenceEnabled.(Z)V", this, __args);
		}

		static Delegate cb_setScannerInSameProcess_Z;
		static Delegate GetSetScannerInSameProcess_ZHandler ()
		{
			if (cb_setScannerInSameProcess_Z == null)
				cb_setScannerInSameProcess_Z = JNINativeWrapper.CreateDelegate (new Action<IntPtr, IntPtr, bool> (n_SetScannerInSameProcess_Z));
			return cb_setScannerInSameProcess_Z;
		}

		static void n_SetScannerInSameProcess_Z (IntPtr jnienv, IntPtr native__this, bool isScanner)
		{
			var __this = global::Java.Lang.Object.GetObject<BeaconManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetScannerInSameProcess (isScanner);
		}

		/// <summary>
		/// Passes one boolean to Java setScannerInSameProcess. The result can be read through
		/// IsScannerInDifferentProcess only if the Java side links the two.
		/// </summary>
		[Register ("setScannerInSameProcess", "(Z)V", "GetSetScannerInSameProcess_ZHandler")]
		public virtual unsafe void SetScannerInSameProcess (bool isScanner)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (isScanner);
			_members.InstanceMethods.InvokeVirtualVoidMethod ("setScannerInSameProcess.(Z)V", this, __args);
		}

		/// <summary>
		/// Static, with an empty connector, so it is called directly on the Java class with one
		/// boolean.
		/// </summary>
		[Register ("setUseTrackingCache", "(Z)V", "")]
		public static unsafe void SetUseTrackingCache (bool useTrackingCache)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (useTrackingCache);
			_members.StaticMethods.InvokeVoidMethod ("setUseTrackingCache.(Z)V", __args);
		}

		/// <summary>
		/// Static call to the Java method setsManifestCheckingDisabled, separate from the
		/// ManifestCheckingDisabled property setter.
		/// </summary>
		[Register ("setsManifestCheckingDisabled", "(Z)V", "")]
		public static unsafe void SetsManifestCheckingDisabled (bool disabled)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (disabled);
			_members.StaticMethods.InvokeVoidMethod ("setsManifestCheckingDisabled.(Z)V", __args);
		}

		static Delegate cb_startMonitoringBeaconsInRegion_Lorg_altbeacon_beacon_Region_;
		static Delegate GetStartMonitoringBeaconsInRegion_Lorg_altbeacon_beacon_Region_Handler ()
		{
			if (cb_startMonitoringBeaconsInRegion_Lorg_altbeacon_beacon_Region_ == null)
				cb_startMonitoringBeaconsInRegion_Lorg_altbeacon_beacon_Region_ = JNINativeWrapper.CreateDelegate (new Action<IntPtr, IntPtr, IntPtr> (n_StartMonitoringBeaconsInRegion_Lorg_altbeacon_beacon_Region_));
			return cb_startMonitoringBeaconsInRegion_Lorg_altbeacon_beacon_Region_;
		}

		/// <summary>
		/// Borrowed Region wrapper passed to the virtual method, so an override sees calls that
		/// start in Java.
		/// </summary>
		static void n_StartMonitoringBeaconsInRegion_Lorg_altbeacon_beacon_Region_ (IntPtr jnienv, IntPtr native__this, IntPtr native_region)
		{
			var __this = global::Java.Lang.Object.GetObject<BeaconManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var region = global::Java.Lang.Object.GetObject<Region> (native_region, JniHandleOwnership.DoNotTransfer);
			__this.StartMonitoringBeaconsInRegion (region);
		}

		/// <summary>
		/// Sends the Region handle to Java startMonitoringBeaconsInRegion. The matching stop method
		/// takes the same Region type.
		/// </summary>
		[Register ("startMonitoringBeaconsInRegion", "(Lorg/altbeacon/beacon/Region;)V", "GetStartMonitoringBeaconsInRegion_Lorg_altbeacon_beacon_Region_Handler")]
		public virtual unsafe void StartMonitoringBeaconsInRegion (Region region)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((region == null) ? IntPtr.Zero : region.Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod ("startMonitoringBeaconsInRegion.(Lorg/altbeacon/beacon/Region;)V", this, __args);
			// Keeps region reachable until the Java call returns, since only its raw handle was
			// copied into the argument slot.
			global::System.GC.KeepAlive (region);
		}

		static Delegate cb_startRangingBeaconsInRegion_Lorg_altbeacon_beacon_Region_;
		static Delegate GetStartRangingBeaconsInRegion_Lorg_altbeacon_beacon_Region_Handler ()
		{
			if (cb_startRangingBeaconsInRegion_Lorg_altbeacon_beacon_Region_ == null)
				cb_startRangingBeaconsInRegion_Lorg_altbeacon_beacon_Region_ = JNINativeWrapper.CreateDelegate (new Action<IntPtr, IntPtr, IntPtr> (n_StartRangingBeaconsInRegion_Lorg_altbeacon_beacon_Region_));
			return cb_startRangingBeaconsInRegion_Lorg_altbeacon_beacon_Region_;
		}

		static void n_StartRangingBeaconsInRegion_Lorg_altbeacon_beacon_Region_ (IntPtr jnienv, IntPtr native__this, IntPtr native_region)
		{
			var __this = global::Java.Lang.Object.GetObject<BeaconManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var region = global::Java.Lang.Object.GetObject<Region> (native_region, JniHandleOwnership.DoNotTransfer);
			__this.StartRangingBeaconsInRegion (region);
		}

		/// <summary>
		/// Sends the Region to Java startRangingBeaconsInRegion. It has the same argument shape and
		/// null handling as the monitoring variant.
		/// </summary>
		[Register ("startRangingBeaconsInRegion", "(Lorg/altbeacon/beacon/Region;)V", "GetStartRangingBeaconsInRegion_Lorg_altbeacon_beacon_Region_Handler")]
		public virtual unsafe void StartRangingBeaconsInRegion (Region region)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((region == null) ? IntPtr.Zero : region.Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod ("startRangingBeaconsInRegion.(Lorg/altbeacon/beacon/Region;)V", this, __args);
			global::System.GC.KeepAlive (region);
		}

		static Delegate cb_stopMonitoringBeaconsInRegion_Lorg_altbeacon_beacon_Region_;
		static Delegate GetStopMonitoringBeaconsInRegion_Lorg_altbeacon_beacon_Region_Handler ()
		{
			if (cb_stopMonitoringBeaconsInRegion_Lorg_altbeacon_beacon_Region_ == null)
				cb_stopMonitoringBeaconsInRegion_Lorg_altbeacon_beacon_Region_ = JNINativeWrapper.CreateDelegate (new Action<IntPtr, IntPtr, IntPtr> (n_StopMonitoringBeaconsInRegion_Lorg_altbeacon_beacon_Region_));
			return cb_stopMonitoringBeaconsInRegion_Lorg_altbeacon_beacon_Region_;
		}

		static void n_StopMonitoringBeaconsInRegion_Lorg_altbeacon_beacon_Region_ (IntPtr jnienv, IntPtr native__this, IntPtr native_region)
		{
			var __this = global::Java.Lang.Object.GetObject<BeaconManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var region = global::Java.Lang.Object.GetObject<Region> (native_region, JniHandleOwnership.DoNotTransfer);
			__this.StopMonitoringBeaconsInRegion (region);
		}

		/// <summary>
		/// Sends the Region to Java stopMonitoringBeaconsInRegion. How regions are matched is
		/// decided by the Java side.
		/// </summary>
		[Register ("stopMonitoringBeaconsInRegion", "(Lorg/altbeacon/beacon/Region;)V", "GetStopMonitoringBeaconsInRegion_Lorg_altbeacon_beacon_Region_Handler")]
		public virtual unsafe void StopMonitoringBeaconsInRegion (Region region)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((region == null) ? IntPtr.Zero : region.Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod ("stopMonitoringBeaconsInRegion.(Lorg/altbeacon/beacon/Region;)V", this, __args);
			global::System.GC.KeepAlive (region);
		}

		static Delegate cb_stopRangingBeaconsInRegion_Lorg_altbeacon_beacon_Region_;
		static Delegate GetStopRangingBeaconsInRegion_Lorg_altbeacon_beacon_Region_Handler ()
		{
			if (cb_stopRangingBeaconsInRegion_Lorg_altbeacon_beacon_Region_ == null)
				cb_stopRangingBeaconsInRegion_Lorg_altbeacon_beacon_Region_ = JNINativeWrapper.CreateDelegate (new Action<IntPtr, IntPtr, IntPtr> (n_StopRangingBeaconsInRegion_Lorg_altbeacon_beacon_Region_));
			return cb_stopRangingBeaconsInRegion_Lorg_altbeacon_beacon_Region_;
		}

		static void n_StopRangingBeaconsInRegion_Lorg_altbeacon_beacon_Region_ (IntPtr jnienv, IntPtr native__this, IntPtr native_region)
		{
			var __this = global::Java.Lang.Object.GetObject<BeaconManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var region = global::Java.Lang.Object.GetObject<Region> (native_region, JniHandleOwnership.DoNotTransfer);
			__this.StopRangingBeaconsInRegion (region);
		}

		/// <summary>
		/// Sends the Region to Java stopRangingBeaconsInRegion, keeping it alive across the call.
		/// </summary>
		[Register ("stopRangingBeaconsInRegion", "(Lorg/altbeacon/beacon/Region;)V", "GetStopRangingBeaconsInRegion_Lorg_altbeacon_beacon_Region_Handler")]
		public virtual unsafe void StopRangingBeaconsInRegion (Region region)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((region == null) ? IntPtr.Zero : region.Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod ("stopRangingBeaconsInRegion.(Lorg/altbeacon/beacon/Region;)V", this, __args);
			global::System.GC.KeepAlive (region);
		}

		/// <summary>
		/// Callback cache for the protected syncSettingsToService method.
		/// </summary>
		static Delegate cb_syncSettingsToService;
		static Delegate GetSyncSettingsToServiceHandler ()
		{
			if (cb_syncSettingsToService == null)
				cb_syncSettingsToService = JNINativeWrapper.CreateDelegate (new Action<IntPtr, IntPtr> (n_SyncSettingsToService));
			return cb_syncSettingsToService;
		}

		static void n_SyncSettingsToService (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<BeaconManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SyncSettingsToService ();
		}

		/// <summary>
		/// Protected and virtual: a subclass can override it, and Java calls reach the override
		/// through the handler above.
		/// </summary>
		[Register ("syncSettingsToService", "()V", "GetSyncSettingsToServiceHandler")]
		protected virtual unsafe void SyncSettingsToService ()
		{
			_members.InstanceMethods.InvokeVirtualVoidMethod ("syncSettingsToService.()V", this, null);
		}

		static Delegate cb_unbind_Lorg_altbeacon_beacon_BeaconConsumer_;
		static Delegate GetUnbind_Lorg_altbeacon_beacon_BeaconConsumer_Handler ()
		{
			if (cb_unbind_Lorg_altbeacon_beacon_BeaconConsumer_ == null)
				cb_unbind_Lorg_altbeacon_beacon_BeaconConsumer_ = JNINativeWrapper.CreateDelegate (new Action<IntPtr, IntPtr, IntPtr> (n_Unbind_Lorg_altbeacon_beacon_BeaconConsumer_));
			return cb_unbind_Lorg_altbeacon_beacon_BeaconConsumer_;
		}

		/// <summary>
		/// Borrowed consumer wrapper forwarded to the virtual Unbind.
		/// </summary>
		static void n_Unbind_Lorg_altbeacon_beacon_BeaconConsumer_ (IntPtr jnienv, IntPtr native__this, IntPtr native_consumer)
		{
			var __this = global::Java.Lang.Object.GetObject<BeaconManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var consumer = global::Java.Lang.Object.GetObject<IBeaconConsumer> (native_consumer, JniHandleOwnership.DoNotTransfer);
			__this.Unbind (consumer);
		}

		/// <summary>
		/// Passes the consumer to Java unbind. Like Bind, it needs a Java.Lang.Object-derived
		/// consumer, and null becomes Java null.
		/// </summary>
		[Register ("unbind", "(Lorg/altbeacon/beacon/BeaconConsumer;)V", "GetUnbind_Lorg_altbeacon_beacon_BeaconConsumer_Handler")]
		public virtual unsafe void Unbind (IBeaconConsumer consumer)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((consumer == null) ? IntPtr.Zero : ((global::Java.Lang.Object) consumer).Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod ("unbind.(Lorg/altbeacon/beacon/BeaconConsumer;)V", this, __args);
			global::System.GC.KeepAlive (consumer);
		}

		static Delegate cb_updateScanPeriods;
		static Delegate GetUpdateScanPeriodsHandler ()
		{
			if (cb_updateScanPeriods == null)
				cb_updateScanPeriods = JNINativeWrapper.CreateDelegate (new Action<IntPtr, IntPtr> (n_UpdateScanPeriods));
			return cb_updateScanPeriods;
		}

		static void n_UpdateScanPeriods (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<BeaconManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.UpdateScanPeriods ();
		}

		/// <summary>
		/// Calls Java updateScanPeriods with no arguments. Being virtual, an override can run
		/// managed code around the base Java call.
		/// </summary>
		[Register ("updateScanPeriods", "()V", "GetUpdateScanPeriodsHandler")]
		public virtual unsafe void UpdateScanPeriods ()
		{
			_members.InstanceMethods.InvokeVirtualVoidMethod ("updateScanPeriods.()V", this, null);
		}
	}
}
