/*
 * Runs as an Android service that produces position updates. At start it uses the fused provider
 * when Google Play services is available and the platform LocationManager providers otherwise.
 * Clients bind to reach the service through its binder and then call StartLocationUpdates. Both
 * paths feed OnLocationChanged, which on the platform path drops a fix when another provider
 * recently gave one at least as accurate. It then builds a CustomPosition and raises
 * PositionChanged on a worker thread. On the platform path a GPS status listener keeps a count of
 * satellites used, which is attached to each position, and OnDestroy unregisters from both
 * sources.
 */
using System;
using System.Threading.Tasks;
using Android.Content;
using Android.Locations;
using Android.OS;
using Android.App;
using Android.Runtime;
using Android.Util;
using Android.Gms.Common;
using System.Collections.Generic;
using Plugin.Geolocator.Abstractions;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.Extensions;
using Android.Gms.Location;
using GARVEVEX.Foundation.Geolocation.Droid.Utils;
using System.Linq;
using static Android.Gms.Location.LocationResult;
using Java.Util;

namespace GARVEVEX.Foundation.Geolocation.Droid.Helpers
{
    [Service(Label = "GPS location service")]
    public partial class GpsLocationService : Service, ILocationListener, GpsStatus.IListener
    {
        /// <summary>
        /// The field initializer looks up the LocationManager from the application context when the
        /// service object is created.
        /// </summary>
        protected LocationManager LocMgr = Application.Context.GetSystemService(Context.LocationService) as LocationManager;

        /// <summary>
        /// Records which path StartLocationUpdates chose; OnLocationChanged branches on it for
        /// filtering and for the satellite count.
        /// </summary>
        public bool IsGooglePlayServiceActive { get; private set; }

        /// <summary>
        /// Serializes position building in OnLocationChanged, which several providers can enter.
        /// </summary>
        readonly object positionSync = new object();

        private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        static readonly int GPS_MIN_DELAY_MSECS = 3000;
        /// <summary>
        /// Also passed as the fused request interval, so it is both the fused update period and the
        /// throttle for satellite recounts.
        /// </summary>
        static readonly int GPS_SAT_COUNT_MIN_DELAY_MSECS = 3000;
        static readonly int GPS_MIN_DISTANCE_METERS = 0;
        /// <summary>
        /// The largest time gap, in milliseconds, within which another provider's fix can suppress
        /// a new one; it is also used as the fused fastest interval.
        /// </summary>
        static readonly int GPS_PROVIDER_DELAY_TOLERANCE_MSECS = 2000;
        static readonly int GPS_PRIORITY = LocationRequest.PriorityHighAccuracy;

        /// <summary>
        /// Holds the last fix per platform provider name, null until that provider reports. It is
        /// static, so all instances share it, and ListenToProviders resets it.
        /// </summary>
        static Dictionary<string, Location> providersLastLocation;

        int satellitesCount;
        /// <summary>
        /// Both counters are written with Interlocked.Exchange from worker tasks;
        /// lastSatsCountTicks holds the DateTime.Now ticks at which the last recount began.
        /// </summary>
        long lastSatsCountTicks;

        /// <summary>
        /// A position carrying the number of satellites used, which is null when the fused provider
        /// produced the fix.
        /// </summary>
        public class CustomPosition : Position
        {
            public int? SatellitesCount { get; set; }
        }

        FusedLocationProvider FusedLocation;

        ILoggerService logger;

        /// <summary>
        /// Resolved on first access and cached; the null-conditional calls elsewhere allow it to
        /// resolve to null.
        /// </summary>
        public ILoggerService Logger { get { return logger ?? (logger = Resolver.Resolve<ILoggerService>()); } }


        #region ILocationListener interface implementation

        /// <summary>
        /// True only when the check returns Success; any other result selects the platform path.
        /// </summary>
        private bool GooglePlayServiceAvailable()
        {
            return GoogleApiAvailability.Instance.IsGooglePlayServicesAvailable(Application.Context) == ConnectionResult.Success;
        }

        public bool IsListening { get; private set; }

        public double DesiredAccuracy { get; set; }

        public bool SupportsHeading { get { return false; } }

        public event EventHandler<PositionEventArgs> PositionChanged;
        public event EventHandler<ProviderDisabledEventArgs> ProviderDisabled;
        public event EventHandler<ProviderEnabledEventArgs> ProviderEnabled;

        #endregion

        #region Service Overrides

        public override void OnCreate()
        {
            base.OnCreate();
            Logger?.Debug($"GpsLocationService -- OnCreate");
        }

        [Obsolete("deprecated in base class")]
        public override StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
        {
            Logger?.Information($"GpsLocationService -- started");

            // The foreground notification is optional, and without the delegate the service runs
            // as a plain started service.
            if (GeolocationUtils.CreateOnStartNotification != null)
            {
                var notification = GeolocationUtils.CreateOnStartNotification(this);
                StartForeground(64, notification);
            }

            // Sticky asks the system to recreate the service after it is killed; 64 above is the
            // notification id passed to StartForeground.
            return StartCommandResult.Sticky;
        }

        IBinder binder;

        public override IBinder OnBind(Intent intent)
        {
            Logger?.Debug("GpsLocationService -- client now bound to service");

            // One binder is created on the first bind and returned to every later client.
            if (binder == null)
            {
                binder = new LocationServiceBinder(this);
            }
            return binder;
        }
        #endregion
        /// <summary>
        /// Called by LocationServiceConnection once a client binds. IsListening is set only at the
        /// end, so OnLocationChanged ignores fixes that arrive before then, including during the
        /// awaited satellite count.
        /// </summary>
        public async void StartLocationUpdates()
        {
            Logger?.Debug($"GpsLocationService -- StartLocationUpdates");

            if (GooglePlayServiceAvailable())
            {
                Logger?.Information($"GpsLocationService -- Google play services is installed & enabled.");

                FusedLocation = new FusedLocationProvider();
                FusedLocation.LocationChange += FusedLocationManager_LocationChange;
                
                // Requests high accuracy with a 3000 ms interval, a 2000 ms fastest interval and 0
                // m displacement, so updates are paced by time alone.
                FusedLocation.Start
                (
                    GPS_PRIORITY,
                    GPS_SAT_COUNT_MIN_DELAY_MSECS,
                    GPS_PROVIDER_DELAY_TOLERANCE_MSECS,
                    GPS_MIN_DISTANCE_METERS
                );

                IsGooglePlayServiceActive = true;
            }
            else
            {
                IsGooglePlayServiceActive = false;
                // Registers with every enabled fine-accuracy provider, then adds the status
                // listener; the initial count is awaited so that early positions have a value.
                ListenToProviders();


                LocMgr.AddGpsStatusListener(this);
                await GetNumOfSatellitesInUse();
            }
            IsListening = true;
            Logger?.Debug($"GpsLocationService -- now sending location updates");
        }

        private void FusedLocationManager_LocationChange(object sender, LocationResult e)
        {
            // Only the first location of a batch is forwarded; an empty or null list yields null,
            // which OnLocationChanged ignores.
            var location = e.Locations?.FirstOrDefault();
            OnLocationChanged(location);
        }

        /// <summary>
        /// Rebuilds the provider table from scratch. Clearing it first keeps Add from meeting old
        /// keys when this runs again on provider enable or disable events.
        /// </summary>
        private void ListenToProviders()
        {
            if (providersLastLocation == null)
            {
                providersLastLocation = new Dictionary<string, Location>();
            }
            else
            {
                providersLastLocation.Clear();
            }

            //Adds all the matching providers to "providersAvailable" list
            var criteriaForLocationService = new Criteria
            {
                Accuracy = Accuracy.Fine,
                PowerRequirement = Power.NoRequirement
            };

            // Passing true limits the list to enabled providers, so a disabled provider gets no
            // request and no table entry.
            var providersAvailable = LocMgr.GetProviders(criteriaForLocationService, true);

            foreach (string provider in providersAvailable)
            {
                // Each provider is asked for fixes at most every 3000 ms with no minimum distance,
                // and all of them are delivered to this service's OnLocationChanged.
                LocMgr.RequestLocationUpdates(provider, GPS_MIN_DELAY_MSECS, (float)GPS_MIN_DISTANCE_METERS, this);
                providersLastLocation.Add(provider, null);
            }
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            Logger?.Information($"GpsLocationService -- terminated");

            // FusedLocation is null on the platform path; the LocationManager calls run on both
            // paths.
            FusedLocation?.Stop();

            LocMgr.RemoveUpdates(this);
            LocMgr.RemoveGpsStatusListener(this);
        }

        public async void OnLocationChanged(Location location)
        {
            if (location == null || !IsListening)
            {
                return;
            }

            // On the platform path the new fix is stored first and then compared with every other
            // provider's last fix.
            if (!IsGooglePlayServiceActive == true)
            {
                providersLastLocation[location.Provider] = location;
                Logger?.Debug($"GpsLocationService -- OnLocationChanged method called, {location.Provider}");
                if (providersLastLocation.Count > 1)
                {
                    foreach (var prov in providersLastLocation)
                    {
                        if (!prov.Key.Equals(location.Provider))
                        {
                            if (prov.Value != null)
                            {
                                // Accuracy is a radius in meters, so a larger value is worse.
                                // Example: a gps fix with accuracy 20 at 10000 ms against a
                                // network fix with accuracy 15 at 9000 ms gives 20 >= 15 and a gap
                                // of 1000 <= 2000, so the gps fix is dropped. At 13000 ms the gap
                                // is 4000, so the fix is kept. A negative gap, where the new fix
                                // is older, also passes.
                                if (location.Accuracy >= prov.Value.Accuracy)
                                {
                                    if ((location.Time - prov.Value.Time) <= GPS_PROVIDER_DELAY_TOLERANCE_MSECS)
                                    {
                                        Logger?.Debug($"GpsLocationService -- provider {prov.Key} has better results than {location.Provider}");
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                Logger?.Debug($"GpsLocationService -- OnLocationChanged method called, FusedLocationProvider");
            }


            lock (positionSync)
            {
                // Only the values the fix reports as present are copied; the others keep the
                // Position defaults.
                var position = new CustomPosition();

                if (location.HasAccuracy) { position.Accuracy = location.Accuracy; }
                if (location.HasAltitude) { position.Altitude = location.Altitude; }
                if (location.HasBearing) { position.Heading = location.Bearing; }
                if (location.HasSpeed) { position.Speed = location.Speed; }


                position.Longitude = location.Longitude;
                position.Latitude = location.Latitude;
                position.Timestamp = GetTimestamp(location);

                //Adding number of satellites used to obtain gps position
                if (!IsGooglePlayServiceActive)
                {
                    // Recounts satellites synchronously inside the lock so the count reflects the
                    // latest GPS status.
                    GetNumOfSatellitesInUse().Wait();
                    // Fixes from the network provider get a fixed count of 3 instead of the
                    // counted value.
                    position.SatellitesCount = location.Provider == LocationManager.NetworkProvider ? 3 : satellitesCount;
                }
                else //Number of satellites is not supported by FusedLocation Provider
                {
                    position.SatellitesCount = null;
                }

                // Handlers run on a thread-pool task, not on the thread that delivered the fix.
                Task.Run(() =>
                {
                    PositionChanged?.Invoke(this, new PositionEventArgs(position));
                });
            }
        }

        public void OnProviderDisabled(string provider)
        {
            // Re-registers with the providers enabled now and resets the last-fix table before
            // notifying listeners.
            ListenToProviders();

            Task.Run(() =>
            {
                ProviderDisabled?.Invoke(this, new ProviderDisabledEventArgs(provider));
            });
        }

        public void OnProviderEnabled(string provider)
        {
            ListenToProviders();

            Task.Run(() =>
            {
                ProviderEnabled?.Invoke(this, new ProviderEnabledEventArgs(provider));
            });
        }

        public void OnStatusChanged(string provider, Availability status, Bundle extras)
        {

        }

        /// <summary>
        /// Counts the satellites marked as used in a fix and stores the total atomically. Any
        /// exception only logs a warning and keeps the previous count. The timestamp is written
        /// first, so a failed attempt still delays the next recount.
        /// </summary>
        Task GetNumOfSatellitesInUse()
        {
            return Task.Run(() =>
            {
                try
                {
                    //Update the ticks of the last update
                    System.Threading.Interlocked.Exchange(ref lastSatsCountTicks, DateTime.Now.Ticks);

                    //Get number of staellites used to obtain position
                    int tempSatCount = 0;
                    IIterator iterator3 = LocMgr.GetGpsStatus(null).Satellites.Iterator();
                    while (iterator3.HasNext)
                    {
                        var item3 = (GpsSatellite)iterator3.Next();
                        if (item3.UsedInFix())
                        {
                            tempSatCount++;
                        }
                    }

                    System.Threading.Interlocked.Exchange(ref satellitesCount, tempSatCount);
                }
                catch
                {
                    Logger?.Warning($"GpsLocationService -- unable to retrieve number of satellites");
                }
            });
        }


        public void OnGpsStatusChanged([GeneratedEnum] GpsEvent e)
        {
            if (IsListening && e == GpsEvent.SatelliteStatus && LocMgr != null)
            {
                // Throttles recounts: 3000 ms is 30,000,000 ticks, so status events closer
                // together than that are skipped. The returned task is not awaited.
                if (DateTime.Now.Ticks - lastSatsCountTicks > TimeSpan.FromMilliseconds(GPS_SAT_COUNT_MIN_DELAY_MSECS).Ticks)
                {
                    GetNumOfSatellitesInUse();
                }
            }
        }
    }
}
