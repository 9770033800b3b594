using System;
using Android.Runtime;

namespace Org.Altbeacon.Beacon.Client
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='org.altbeacon.beacon.client']/interface[@name='BeaconDataFactory']"
	[global::Android.Runtime.Register ("org/altbeacon/beacon/client/BeaconDataFactory", "", "Org.Altbeacon.Beacon.Client.IBeaconDataFactoryInvoker")]
	public interface IBeaconDataFactory : IJavaObject, IDisposable
	{

		// Metadata.xml XPath method reference: path="/api/package[@name='org.altbeacon.beacon.client']/interface[@name='BeaconDataFactory']/method[@name='requestBeaconData' and count(parameter)=2 and parameter[1][@type='org.altbeacon.beacon.Beacon'] and parameter[2][@type='org.altbeacon.beacon.BeaconDataNotifier']]"
		[Register ("requestBeaconData", "(Lorg/altbeacon/beacon/Beacon;Lorg/altbeacon/beacon/BeaconDataNotifier;)V", "GetRequestBeaconData_Lorg_altbeacon_beacon_Beacon_Lorg_altbeacon_beacon_BeaconDataNotifier_Handler:Org.Altbeacon.Beacon.Client.IBeaconDataFactoryInvoker, JavaAltBeacon")]
		void RequestBeaconData (global::Org.Altbeacon.Beacon.Beacon? p0, global::Org.Altbeacon.Beacon.IBeaconDataNotifier? p1);
	}
}
