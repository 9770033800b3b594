using System;
using Android.Runtime;

namespace Org.Altbeacon.Beacon.Distance
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='org.altbeacon.beacon.distance']/interface[@name='DistanceCalculator']"
	[global::Android.Runtime.Register ("org/altbeacon/beacon/distance/DistanceCalculator", "", "Org.Altbeacon.Beacon.Distance.IDistanceCalculatorInvoker")]
	public interface IDistanceCalculator : IJavaObject, IDisposable
	{

		// Metadata.xml XPath method reference: path="/api/package[@name='org.altbeacon.beacon.distance']/interface[@name='DistanceCalculator']/method[@name='calculateDistance' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='double']]"
		[Register ("calculateDistance", "(ID)D", "GetCalculateDistance_IDHandler:Org.Altbeacon.Beacon.Distance.IDistanceCalculatorInvoker, JavaAltBeacon")]
		double CalculateDistance (int p0, double p1);
	}
}
