/*
 * Binds the Java InternalBeaconConsumer interface, whose implementer supplies an Android Context,
 * binds and unbinds a service connection, and is called back through OnBeaconServiceConnect. Each
 * member is registered with its Java name, its JNI signature and a connector naming a handler
 * getter on IInternalBeaconConsumerInvoker.
 */
using System;
using Android.Content;
using Android.Runtime;
using Java.Interop;

namespace AltBeacon.Beacon
{
	[Register("org/altbeacon/beacon/InternalBeaconConsumer", "", "AltBeacon.Beacon.IInternalBeaconConsumerInvoker")]
	public interface IInternalBeaconConsumer : IJavaObject, IDisposable, IJavaPeerable
	{
		Context ApplicationContext
		{
			// The registration sits on the getter, mapping it to getApplicationContext returning
			// android.content.Context.
			[Register("getApplicationContext", "()Landroid/content/Context;", "GetGetApplicationContextHandler:AltBeacon.Beacon.IInternalBeaconConsumerInvoker, AltBeacon.Android")]
			get;
		}

		/// <summary>
		/// Signature (Intent, ServiceConnection, int) returning boolean, so p2 is a plain Java int.
		/// </summary>
		[Register("bindService", "(Landroid/content/Intent;Landroid/content/ServiceConnection;I)Z", "GetBindService_Landroid_content_Intent_Landroid_content_ServiceConnection_IHandler:AltBeacon.Beacon.IInternalBeaconConsumerInvoker, AltBeacon.Android")]
		bool BindService(Intent p0, IServiceConnection p1, int p2);

		[Register("onBeaconServiceConnect", "()V", "GetOnBeaconServiceConnectHandler:AltBeacon.Beacon.IInternalBeaconConsumerInvoker, AltBeacon.Android")]
		void OnBeaconServiceConnect();

		[Register("unbindService", "(Landroid/content/ServiceConnection;)V", "GetUnbindService_Landroid_content_ServiceConnection_Handler:AltBeacon.Beacon.IInternalBeaconConsumerInvoker, AltBeacon.Android")]
		void UnbindService(IServiceConnection p0);
	}
}
