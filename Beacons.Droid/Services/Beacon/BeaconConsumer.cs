/*
 * Adapts the Android Application to the AltBeacon IBeaconConsumer interface. Service binding and
 * unbinding go through the application, and the library's connect callback is passed on through
 * the BeaconServiceConnected delegate.
 */
using Android.App;
using Android.Content;
using Java.Lang;
using Org.Altbeacon.Beacon;
using System;

namespace Beacons.Droid.Services.Beacon
{
    public class BeaconConsumer : Java.Lang.Object, IBeaconConsumer, Android.Runtime.IJavaObject, IDisposable
    {
        private Application _app;

        /// <summary>
        /// This is a plain delegate field, not an event. It is invoked with no arguments when the
        /// beacon service connects, and nothing happens while it is null.
        /// </summary>
        public Action BeaconServiceConnected;

        public BeaconConsumer(Application app)
        {
            _app = app;
        }
        public Context ApplicationContext
        {
            get
            {
                return _app.ApplicationContext;
            }
        }

        public void OnBeaconServiceConnect()
        {
            if (BeaconServiceConnected != null)
            {
                BeaconServiceConnected();
            }
        }

        public bool BindService(Intent intent, IServiceConnection serviceConnection, int flag)
        {
            // The int flag is cast to the Bind enum that the Xamarin Application.BindService
            // overload takes.
            return _app.BindService(intent, serviceConnection, (Bind)flag);
        }

        public void UnbindService(IServiceConnection serviceConnection)
        {
            _app.UnbindService(serviceConnection);
        }
    }
}
