using System;
using Android.Runtime;

namespace Org.Altbeacon.Beacon
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='org.altbeacon.beacon']/interface[@name='BeaconDataNotifier']"
	[global::Android.Runtime.Register ("org/altbeacon/beacon/BeaconDataNotifier", "", "Org.Altbeacon.Beacon.IBeaconDataNotifierInvoker")]
	public partial interface IBeaconDataNotifier : IJavaObject, IDisposable
	{

		// Metadata.xml XPath method reference: path="/api/package[@name='org.altbeacon.beacon']/interface[@name='BeaconDataNotifier']/method[@name='beaconDataUpdate' and count(parameter)=3 and parameter[1][@type='org.altbeacon.beacon.Beacon'] and parameter[2][@type='org.altbeacon.beacon.BeaconData'] and parameter[3][@type='org.altbeacon.beacon.client.DataProviderException']]"
		[Register ("beaconDataUpdate", "(Lorg/altbeacon/beacon/Beacon;Lorg/altbeacon/beacon/BeaconData;Lorg/altbeacon/beacon/client/DataProviderException;)V", "GetBeaconDataUpdate_Lorg_altbeacon_beacon_Beacon_Lorg_altbeacon_beacon_BeaconData_Lorg_altbeacon_beacon_client_DataProviderException_Handler:Org.Altbeacon.Beacon.IBeaconDataNotifierInvoker, JavaAltBeacon")]
		void BeaconDataUpdate (global::Org.Altbeacon.Beacon.Beacon? p0, global::Org.Altbeacon.Beacon.IBeaconData? p1, global::Org.Altbeacon.Beacon.Client.DataProviderException? p2);
	}
}
