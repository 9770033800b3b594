/*
 * Exposes the Java AltBeacon Beacon class to C# through JNI, where each property calls the
 * matching Java getter on the wrapped object. Calls go through the static _members table, which
 * caches the Java class and looks up methods by name and JNI signature. Object results arrive as
 * JNI local references that the wrapper takes over, so the Java side's references are released.
 * The protected constructor wraps an existing Java reference instead of creating a Java object.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace Org.Altbeacon.Beacon {

	// Metadata.xml XPath class reference: path="/api/package[@name='org.altbeacon.beacon']/class[@name='Beacon']"
	[global::Android.Runtime.Register ("org/altbeacon/beacon/Beacon", DoNotGenerateAcw=true)]
	public partial class Beacon : global::Java.Lang.Object {
		/// <summary>
		/// Bound by the Java class name and shared by all instances, so lookups happen once per
		/// class.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("org/altbeacon/beacon/Beacon", typeof (Beacon));

		/// <summary>
		/// Raw JNI handle of the Java class.
		/// </summary>
		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Lets the Java.Lang.Object base route calls through this class's member table.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Together with ThresholdType, tells the binding base class which Java class and managed
		/// type this wrapper stands for.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// The ownership value says whether the wrapper takes over the passed reference or only
		/// uses it.
		/// </summary>
		protected Beacon (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		public virtual unsafe global::System.Collections.Generic.IList<global::Java.Lang.Long>? DataFields {
			// Metadata.xml XPath method reference: path="/api/package[@name='org.altbeacon.beacon']/class[@name='Beacon']/method[@name='getDataFields' and count(parameter)=0]"
			[Register ("getDataFields", "()Ljava/util/List;", "")]
			get {
				// Wraps the returned java.util.List as a list of Java Long objects, taking over
				// the local reference; the elements stay Java Longs.
				return global::Android.Runtime.JavaList<global::Java.Lang.Long>.FromJniHandle (_members.InstanceMethods.InvokeVirtualObjectMethod ("getDataFields.()Ljava/util/List;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		public virtual unsafe double Distance {
			// Metadata.xml XPath method reference: path="/api/package[@name='org.altbeacon.beacon']/class[@name='Beacon']/method[@name='getDistance' and count(parameter)=0]"
			[Register ("getDistance", "()D", "")]
			get {
				// Virtual JNI call, so a Java subclass's override runs; the Java double is
				// returned unchanged.
				return _members.InstanceMethods.InvokeVirtualDoubleMethod ("getDistance.()D", this, null);
			}
		}

		public virtual unsafe global::Org.Altbeacon.Beacon.Identifier? Id1 {
			// Metadata.xml XPath method reference: path="/api/package[@name='org.altbeacon.beacon']/class[@name='Beacon']/method[@name='getId1' and count(parameter)=0]"
			[Register ("getId1", "()Lorg/altbeacon/beacon/Identifier;", "")]
			get {
				// Wraps the returned Identifier and takes over its local reference so that
				// reference is released.
				return global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.Identifier> (_members.InstanceMethods.InvokeVirtualObjectMethod ("getId1.()Lorg/altbeacon/beacon/Identifier;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		public virtual unsafe global::Org.Altbeacon.Beacon.Identifier? Id2 {
			// Metadata.xml XPath method reference: path="/api/package[@name='org.altbeacon.beacon']/class[@name='Beacon']/method[@name='getId2' and count(parameter)=0]"
			[Register ("getId2", "()Lorg/altbeacon/beacon/Identifier;", "")]
			get {
				// Same pattern as Id1 for the second identifier.
				return global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.Identifier> (_members.InstanceMethods.InvokeVirtualObjectMethod ("getId2.()Lorg/altbeacon/beacon/Identifier;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		public virtual unsafe global::Org.Altbeacon.Beacon.Identifier? Id3 {
			// Metadata.xml XPath method reference: path="/api/package[@name='org.altbeacon.beacon']/class[@name='Beacon']/method[@name='getId3' and count(parameter)=0]"
			[Register ("getId3", "()Lorg/altbeacon/beacon/Identifier;", "")]
			get {
				// Same pattern as Id1 for the third identifier.
				return global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.Identifier> (_members.InstanceMethods.InvokeVirtualObjectMethod ("getId3.()Lorg/altbeacon/beacon/Identifier;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		public virtual unsafe int Rssi {
			// Metadata.xml XPath method reference: path="/api/package[@name='org.altbeacon.beacon']/class[@name='Beacon']/method[@name='getRssi' and count(parameter)=0]"
			[Register ("getRssi", "()I", "")]
			get {
				// The Java int comes back directly, with no wrapping.
				return _members.InstanceMethods.InvokeVirtualInt32Method ("getRssi.()I", this, null);
			}
		}

	}
}
