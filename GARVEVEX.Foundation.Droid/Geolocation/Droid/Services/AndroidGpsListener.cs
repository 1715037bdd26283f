/*
 * Implements the app's GPS listener on Android by starting and binding GpsLocationService and
 * relaying its events through the app's event broker. The StartGpsListening and StopGpsListening
 * subscriptions drive StartLocationService and StopLocationService, and isServiceStarted keeps
 * each from repeating. Once the connection reports the service, its position and provider events
 * are handled here. Positions are copied into an IPositionService instance, stored and published
 * as LocationChange, and only changes to the "gps" provider become GpsEnabled or GpsDisabled.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Runtime;
using Android.Gms.Common;
using Android.Locations;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Util;
using Plugin.Geolocator.Abstractions;
using GARVEVEX.Foundation.Geolocation.Interfaces;
using GARVEVEX.Foundation.Geolocation.Models;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Geolocation.Droid.Helpers;
using GARVEVEX.Foundation.Core.Droid.Events;
using GARVEVEX.Foundation.Core.UnityExt.SimpleEventBroker;
using static Android.Gms.Common.ConnectionResult;
using Application = Android.App.Application;

namespace GARVEVEX.Foundation.Geolocation.Droid.Services
{
    /// <summary>
    /// Shows how to continuously get location updates from the FusedLocationProvider
    /// </summary>
    public class AndroidGpsListener : GARVEVEX.Foundation.Geolocation.Interfaces.IGpsListener
    {
        private LocationServiceConnection locationServiceConnection;

        /// <summary>
        /// Both are resolved again on every access rather than cached.
        /// </summary>
        protected IEventUtil EventUtil { get { return Resolver.Resolve<IEventUtil>(); } }

        protected ILoggerService Logger { get { return Resolver.Resolve<ILoggerService>(); } }

        [Publishes("LocationChange", typeof(EventHandler<LocationChangeEventArgs>))]
        public event EventHandler<LocationChangeEventArgs> LocationChange;

        [Publishes("GpsEnabled")]
        public event EventHandler GpsEnabled;

        [Publishes("GpsDisabledEvent")]
        public event EventHandler GpsDisabled;

        /// <summary>
        /// Null until the service has connected; the connection keeps its binder after unbinding,
        /// so this still returns the service afterward.
        /// </summary>
        public GpsLocationService GpsLocationService { get { return locationServiceConnection?.Binder?.Service; } }

        [SubscribesTo("StartGpsListening", typeof(EventHandler<StartGpsEventArgs>))]
        public void OnStartListening(object sender, StartGpsEventArgs e)
        {
            StartLocationService();
        }

        private bool isServiceStarted = false;
        /// <summary>
        /// Raised by the service on a thread-pool task.
        /// </summary>
        private void PositionChanged(object sender, PositionEventArgs e)
        {
            if (e != null && e.Position != null)
            {
                var positionService = Resolver.Resolve<IPositionService>();
                var position = positionService.CreateInstance();

                Logger.Debug("GPS -- Updating current position");

                position.Accuracy = e.Position.Accuracy;
                position.Altitude = e.Position.Altitude;
                position.AltitudeAccuracy = e.Position.AltitudeAccuracy;
                position.Heading = e.Position.Heading;
                position.Latitude = e.Position.Latitude;
                position.Longitude = e.Position.Longitude;
                // The service reports speed in meters per second; for example, 10 m/s becomes 36
                // km/h.
                position.Speed = e.Position.Speed * MetersPerSecToKph;
                // Stamped with the current UTC time at relay, not with the fix's own timestamp.
                position.Timestamp = DateTime.UtcNow;
                // The cast relies on positions coming from GpsLocationService, and the count is
                // null for fused fixes.
                position.NumberOfSatellites = (e.Position as GpsLocationService.CustomPosition).SatellitesCount;

                positionService.SetPosition(position);
                EventUtil.PublishEvent(this, LocationChange, new LocationChangeEventArgs(position));
            }
        }

        [SubscribesTo("StopGpsListening")]
        public void OnStopListening(object sender, EventArgs e)
        {
            StopLocationService();
        }

        public bool IsListening
        {
            get { return isServiceStarted; }
        }

        private void OnProviderDisabled(object sender, ProviderDisabledEventArgs e)
        {
            // Only the GPS provider is reported, so state changes of network or other providers
            // raise nothing here.
            if (e.Provider == "gps")
            {
                EventUtil.PublishEvent(this, GpsDisabled);
            }
        }

        public void OnProviderEnabled(object sender, ProviderEnabledEventArgs e)
        {
            if (e.Provider == "gps")
            {
                EventUtil.PublishEvent(this, GpsEnabled);
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            var changed = PropertyChanged;
            if (changed == null)
                return;

            changed.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

        public async Task UpdatePosition()
        {
        }

        #region LocationServiceMemberMethods
        public void StartLocationService()
        {
            // The whole start sequence runs on a thread-pool task, so this method returns before
            // the service is started or bound.
            Task.Run(() =>
            {
                // The flag is set only after BindService succeeds, so an exception leaves it false
                // and a later call tries again.
                if (isServiceStarted)
                {
                    return;
                }

                Logger.Information("GPS -- Starting service...");
                try
                {
                    var intent = new Intent(Application.Context, typeof(GpsLocationService));
                    // Starting the service explicitly keeps it alive apart from the binding and
                    // triggers OnStartCommand, which may move it to the foreground.
                    Application.Context.StartService(intent);

                    if (locationServiceConnection == null)
                    {
                        // The connection is created once and reused by later starts, so these
                        // handlers are attached to it only once.
                        locationServiceConnection = new LocationServiceConnection(null);

                        locationServiceConnection.ServiceConnected += (s, e) =>
                        {
                            // e.Binder is the raw IBinder from the system, and the cast recovers
                            // the in-process service.
                            var locationService = (e.Binder as LocationServiceBinder)?.Service;
                            if (locationService != null)
                            {
                                Logger.Information("GPS -- Connected to location service");

                                locationService.PositionChanged += PositionChanged;
                                locationService.ProviderEnabled += OnProviderEnabled;
                                locationService.ProviderDisabled += OnProviderDisabled;
                            }
                        };

                        locationServiceConnection.ServiceDisconnected += (s, e) =>
                        {
                            var locationService = (e.Binder as LocationServiceBinder)?.Service;
                            if (locationService != null)
                            {
                                Logger.Information("GPS -- Disconnected from location service");

                                locationService.PositionChanged -= PositionChanged;
                                locationService.ProviderEnabled -= OnProviderEnabled;
                                locationService.ProviderDisabled -= OnProviderDisabled;
                            }
                        };
                    }

                    // AutoCreate creates the service if needed; the connection callbacks then
                    // subscribe the handlers and call StartLocationUpdates.
                    Application.Context.BindService(intent, locationServiceConnection, Bind.AutoCreate);
                    isServiceStarted = true;

                    Logger.Information($"GPS -- Starting service...[OK]");
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, "GPS -- Starting service...[ERROR]");
                }
            });
        }

        public void StopLocationService()
        {
            try
            {
                if (!isServiceStarted)
                {
                    return;
                }

                Logger.Information("GPS -- Stopping service...");

                if (locationServiceConnection != null)
                {
                    // Android calls OnServiceDisconnected only when the service is lost, not on
                    // this unbind.
                    Application.Context.UnbindService(locationServiceConnection);
                }

                GpsLocationService?.StopSelf();
                // Passing false leaves the foreground notification showing, and StopSelf has
                // already asked the service to stop.
                GpsLocationService?.StopForeground(false);

                isServiceStarted = false;

                Logger.Information("GPS -- Stopping service...[OK]");
            }
            catch (Exception ex)
            {
                // Failures are logged at information level and leave isServiceStarted as it was.
                Logger.Information(ex, "GPS -- Stopping service...[ERROR]");
            }
        }
        #endregion

        /// <summary>
        /// The factor from meters per second to kilometers per hour, 3600 s divided by 1000 m.
        /// </summary>
        public const double MetersPerSecToKph = 3.6;
    }
}
