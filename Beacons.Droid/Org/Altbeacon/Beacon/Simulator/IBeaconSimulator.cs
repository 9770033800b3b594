/*
 * Declares the managed form of a Java beacon simulator interface, exposing a read-only list of
 * beacons and naming the invoker type that wraps Java implementations.
 */
using System;
using Android.Runtime;

namespace Org.Altbeacon.Beacon.Simulator
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='org.altbeacon.beacon.simulator']/interface[@name='BeaconSimulator']"
	[global::Android.Runtime.Register ("org/altbeacon/beacon/simulator/BeaconSimulator", "", "Org.Altbeacon.Beacon.Simulator.IBeaconSimulatorInvoker")]
	public partial interface IBeaconSimulator : IJavaObject, IDisposable
	{

		/// <summary>
		/// Maps to Java getBeacons, which returns a java.util.List; the property may be null.
		/// </summary>
		global::System.Collections.Generic.IList<global::Org.Altbeacon.Beacon.Beacon>? Beacons {
			// Metadata.xml XPath method reference: path="/api/package[@name='org.altbeacon.beacon.simulator']/interface[@name='BeaconSimulator']/method[@name='getBeacons' and count(parameter)=0]"
			[Register ("getBeacons", "()Ljava/util/List;", "GetGetBeaconsHandler:Org.Altbeacon.Beacon.Simulator.IBeaconSimulatorInvoker, JavaAltBeacon")]
			get;
		}
	}
}
