/*
 * Declares the managed form of a Java interface for an object that consumes the beacon service. It
 * covers reaching the application context, binding and unbinding a service connection, and being
 * told when the beacon service has connected. Each Register attribute ties a member to its Java
 * method and JNI signature and names the invoker handler that routes calls from Java.
 * Implementations are therefore Java-visible objects, as the IJavaObject base requires.
 */
using System;
using Android.Runtime;

namespace Org.Altbeacon.Beacon
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='org.altbeacon.beacon']/interface[@name='BeaconConsumer']"
	[global::Android.Runtime.Register ("org/altbeacon/beacon/BeaconConsumer", "", "Org.Altbeacon.Beacon.IBeaconConsumerInvoker")]
	public partial interface IBeaconConsumer : IJavaObject, IDisposable
	{

		/// <summary>
		/// The Java getter getApplicationContext is exposed as a read-only property, so
		/// implementers supply only a get accessor; the nullable type allows a null context.
		/// </summary>
		global::Android.Content.Context? ApplicationContext {
			// Metadata.xml XPath method reference: path="/api/package[@name='org.altbeacon.beacon']/interface[@name='BeaconConsumer']/method[@name='getApplicationContext' and count(parameter)=0]"
			[Register ("getApplicationContext", "()Landroid/content/Context;", "GetGetApplicationContextHandler:Org.Altbeacon.Beacon.IBeaconConsumerInvoker, JavaAltBeacon")]
			get;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='org.altbeacon.beacon']/interface[@name='BeaconConsumer']/method[@name='bindService' and count(parameter)=3 and parameter[1][@type='android.content.Intent'] and parameter[2][@type='android.content.ServiceConnection'] and parameter[3][@type='int']]"
		[Register ("bindService", "(Landroid/content/Intent;Landroid/content/ServiceConnection;I)Z", "GetBindService_Landroid_content_Intent_Landroid_content_ServiceConnection_IHandler:Org.Altbeacon.Beacon.IBeaconConsumerInvoker, JavaAltBeacon")]
		bool BindService (global::Android.Content.Intent? p0, global::Android.Content.IServiceConnection? p1, int p2);

		// Metadata.xml XPath method reference: path="/api/package[@name='org.altbeacon.beacon']/interface[@name='BeaconConsumer']/method[@name='onBeaconServiceConnect' and count(parameter)=0]"
		[Register ("onBeaconServiceConnect", "()V", "GetOnBeaconServiceConnectHandler:Org.Altbeacon.Beacon.IBeaconConsumerInvoker, JavaAltBeacon")]
		void OnBeaconServiceConnect ();

		// Metadata.xml XPath method reference: path="/api/package[@name='org.altbeacon.beacon']/interface[@name='BeaconConsumer']/method[@name='unbindService' and count(parameter)=1 and parameter[1][@type='android.content.ServiceConnection']]"
		[Register ("unbindService", "(Landroid/content/ServiceConnection;)V", "GetUnbindService_Landroid_content_ServiceConnection_Handler:Org.Altbeacon.Beacon.IBeaconConsumerInvoker, JavaAltBeacon")]
		void UnbindService (global::Android.Content.IServiceConnection? p0);
	}
}
