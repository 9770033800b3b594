using System;
using Android.Runtime;

namespace Org.Altbeacon.Beacon
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='org.altbeacon.beacon']/interface[@name='RangeNotifier']"
	[global::Android.Runtime.Register ("org/altbeacon/beacon/RangeNotifier", "", "Org.Altbeacon.Beacon.IRangeNotifierInvoker")]
	public partial interface IRangeNotifier : IJavaObject, IDisposable
	{

		// Metadata.xml XPath method reference: path="/api/package[@name='org.altbeacon.beacon']/interface[@name='RangeNotifier']/method[@name='didRangeBeaconsInRegion' and count(parameter)=2 and parameter[1][@type='java.util.Collection&lt;org.altbeacon.beacon.Beacon&gt;'] and parameter[2][@type='org.altbeacon.beacon.Region']]"
		[Register ("didRangeBeaconsInRegion", "(Ljava/util/Collection;Lorg/altbeacon/beacon/Region;)V", "GetDidRangeBeaconsInRegion_Ljava_util_Collection_Lorg_altbeacon_beacon_Region_Handler:Org.Altbeacon.Beacon.IRangeNotifierInvoker, JavaAltBeacon")]
		void DidRangeBeaconsInRegion (System.Collections.Generic.ICollection<global::Org.Altbeacon.Beacon.Beacon>? p0, global::Org.Altbeacon.Beacon.Region? p1);
	}
}
