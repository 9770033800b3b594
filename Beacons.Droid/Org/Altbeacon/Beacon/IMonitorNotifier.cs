using System;
using Android.Runtime;

namespace Org.Altbeacon.Beacon
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='org.altbeacon.beacon']/interface[@name='MonitorNotifier']"
	[global::Android.Runtime.Register ("org/altbeacon/beacon/MonitorNotifier", "", "Org.Altbeacon.Beacon.IMonitorNotifierInvoker")]
	public partial interface IMonitorNotifier : IJavaObject, IDisposable
	{

		// Metadata.xml XPath method reference: path="/api/package[@name='org.altbeacon.beacon']/interface[@name='MonitorNotifier']/method[@name='didDetermineStateForRegion' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='org.altbeacon.beacon.Region']]"
		[Register ("didDetermineStateForRegion", "(ILorg/altbeacon/beacon/Region;)V", "GetDidDetermineStateForRegion_ILorg_altbeacon_beacon_Region_Handler:Org.Altbeacon.Beacon.IMonitorNotifierInvoker, JavaAltBeacon")]
		void DidDetermineStateForRegion (int p0, global::Org.Altbeacon.Beacon.Region? p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='org.altbeacon.beacon']/interface[@name='MonitorNotifier']/method[@name='didEnterRegion' and count(parameter)=1 and parameter[1][@type='org.altbeacon.beacon.Region']]"
		[Register ("didEnterRegion", "(Lorg/altbeacon/beacon/Region;)V", "GetDidEnterRegion_Lorg_altbeacon_beacon_Region_Handler:Org.Altbeacon.Beacon.IMonitorNotifierInvoker, JavaAltBeacon")]
		void DidEnterRegion (global::Org.Altbeacon.Beacon.Region? p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='org.altbeacon.beacon']/interface[@name='MonitorNotifier']/method[@name='didExitRegion' and count(parameter)=1 and parameter[1][@type='org.altbeacon.beacon.Region']]"
		[Register ("didExitRegion", "(Lorg/altbeacon/beacon/Region;)V", "GetDidExitRegion_Lorg_altbeacon_beacon_Region_Handler:Org.Altbeacon.Beacon.IMonitorNotifierInvoker, JavaAltBeacon")]
		void DidExitRegion (global::Org.Altbeacon.Beacon.Region? p0);
	}
}
