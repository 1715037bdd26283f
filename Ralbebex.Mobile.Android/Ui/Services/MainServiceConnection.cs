/*
 * Tracks the binding between an Activity and the app's main service, and forwards the connect and
 * disconnect callbacks as .NET events. Android calls the two IServiceConnection methods.
 * Subscribers receive the binder on connect and a null binder on disconnect, and IsConnected
 * reflects the latest state.
 */
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Ralbebex.Mobile.Core.Constants;
using Ralbebex.Mobile.Core.Interfaces;
using GARVEVEX.Foundation.Core.Droid.Events;
using GARVEVEX.Foundation.Core.Interfaces;
using System;
using Unity;
using Object = Java.Lang.Object;

namespace Ralbebex.Mobile.Android.Ui.Services
{
    internal class MainServiceConnection : Object, IServiceConnection
    {
        private global::Android.App.Activity activity;
        private MainServiceBinder binder;
        private ILoggerService logger;

        public bool IsConnected { get; private set; }

        public event EventHandler<ServiceConnectionEventArgs> ServiceConnected;
        public event EventHandler<ServiceConnectionEventArgs> ServiceDisconnected;

        public MainServiceConnection(global::Android.App.Activity activity, ILoggerService logger)
        {
            this.activity = activity;
            this.logger = logger;
        }

        public void OnServiceConnected(ComponentName name, IBinder service)
        {
            var serviceBdr = service as MainServiceBinder;
            // A binder of any other type leaves IsConnected false and raises no event.
            IsConnected = serviceBdr != null;
            if (serviceBdr != null) {
                binder = serviceBdr;
                logger.Information("MainService -- Service connected");

                ServiceConnected?.Invoke(this, new ServiceConnectionEventArgs() { Binder = service });
            }
        }

        public void OnServiceDisconnected(ComponentName name)
        {
            logger.Information("MainService -- Service disconnected");
            IsConnected = false;
            binder = null;
            // The binder was cleared just before this line, so subscribers always receive a null
            // Binder here.
            ServiceDisconnected?.Invoke(this, new ServiceConnectionEventArgs() { Binder = binder });
        }
    }
}
