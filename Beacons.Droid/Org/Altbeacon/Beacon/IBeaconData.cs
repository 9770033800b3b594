using System;
using Android.Runtime;

namespace Org.Altbeacon.Beacon
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='org.altbeacon.beacon']/interface[@name='BeaconData']"
	[global::Android.Runtime.Register ("org/altbeacon/beacon/BeaconData", "", "Org.Altbeacon.Beacon.IBeaconDataInvoker")]
	public partial interface IBeaconData : IJavaObject, IDisposable
	{

		/// <summary>
		/// Read-only and bound to isDirty. A setter would need its own Java method and Register
		/// entry.
		/// </summary>
		bool IsDirty {

			// Metadata.xml XPath method reference: path="/api/package[@name='org.altbeacon.beacon']/interface[@name='BeaconData']/method[@name='isDirty' and count(parameter)=0]"
			[Register ("isDirty", "()Z", "GetIsDirtyHandler:Org.Altbeacon.Beacon.IBeaconDataInvoker, JavaAltBeacon")]
			get;
		}

		/// <summary>
		/// Typed as a boxed java.lang.Double rather than double, so the Java signature can carry
		/// null in both directions. The getter and the setter bind to separate Java methods.
		/// </summary>
		global::Java.Lang.Double? Latitude {

			// Metadata.xml XPath method reference: path="/api/package[@name='org.altbeacon.beacon']/interface[@name='BeaconData']/method[@name='getLatitude' and count(parameter)=0]"
			[Register ("getLatitude", "()Ljava/lang/Double;", "GetGetLatitudeHandler:Org.Altbeacon.Beacon.IBeaconDataInvoker, JavaAltBeacon")]
			get;

			// Metadata.xml XPath method reference: path="/api/package[@name='org.altbeacon.beacon']/interface[@name='BeaconData']/method[@name='setLatitude' and count(parameter)=1 and parameter[1][@type='java.lang.Double']]"
			[Register ("setLatitude", "(Ljava/lang/Double;)V", "GetSetLatitude_Ljava_lang_Double_Handler:Org.Altbeacon.Beacon.IBeaconDataInvoker, JavaAltBeacon")]
			set;
		}

		/// <summary>
		/// Same binding shape as Latitude: a nullable java.lang.Double whose getter and setter are
		/// registered separately.
		/// </summary>
		global::Java.Lang.Double? Longitude {

			// Metadata.xml XPath method reference: path="/api/package[@name='org.altbeacon.beacon']/interface[@name='BeaconData']/method[@name='getLongitude' and count(parameter)=0]"
			[Register ("getLongitude", "()Ljava/lang/Double;", "GetGetLongitudeHandler:Org.Altbeacon.Beacon.IBeaconDataInvoker, JavaAltBeacon")]
			get;

			// Metadata.xml XPath method reference: path="/api/package[@name='org.altbeacon.beacon']/interface[@name='BeaconData']/method[@name='setLongitude' and count(parameter)=1 and parameter[1][@type='java.lang.Double']]"
			[Register ("setLongitude", "(Ljava/lang/Double;)V", "GetSetLongitude_Ljava_lang_Double_Handler:Org.Altbeacon.Beacon.IBeaconDataInvoker, JavaAltBeacon")]
			set;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='org.altbeacon.beacon']/interface[@name='BeaconData']/method[@name='get' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("get", "(Ljava/lang/String;)Ljava/lang/String;", "GetGet_Ljava_lang_String_Handler:Org.Altbeacon.Beacon.IBeaconDataInvoker, JavaAltBeacon")]
		string? Get (string? p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='org.altbeacon.beacon']/interface[@name='BeaconData']/method[@name='set' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[Register ("set", "(Ljava/lang/String;Ljava/lang/String;)V", "GetSet_Ljava_lang_String_Ljava_lang_String_Handler:Org.Altbeacon.Beacon.IBeaconDataInvoker, JavaAltBeacon")]
		void Set (string? p0, string? p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='org.altbeacon.beacon']/interface[@name='BeaconData']/method[@name='sync' and count(parameter)=1 and parameter[1][@type='org.altbeacon.beacon.BeaconDataNotifier']]"
		[Register ("sync", "(Lorg/altbeacon/beacon/BeaconDataNotifier;)V", "GetSync_Lorg_altbeacon_beacon_BeaconDataNotifier_Handler:Org.Altbeacon.Beacon.IBeaconDataInvoker, JavaAltBeacon")]
		void Sync (global::Org.Altbeacon.Beacon.IBeaconDataNotifier? p0);
	}
}
