/*
 * Builds the list of demo-mode configuration options and can fake a device position near a stop's
 * geofence. LoadData picks one of two option sets by Config.Is2020Mode and then always appends
 * ScanRequired; AddOption labels each option through a localization lookup. For fake locations,
 * GetEnrouteOrArrivedStop finds a target stop and PublishFakeLocationChangeEvent builds a position
 * inside or outside its geofence. A delayed PublishFakeUpdate then sets that position on the
 * position service and raises LocationChange.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralbebex.Mobile.Core.Models;
using Ralbebex.Mobile.Core.Util;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.UnityExt.SimpleEventBroker;
using GARVEVEX.Foundation.Core.Utils;
using GARVEVEX.Foundation.Geolocation.Interfaces;
using GARVEVEX.Foundation.Geolocation.Models;
using GARVEVEX.Foundation.Ui.Core.Utils;
using GARVEVEX.Foundation.Ui.Dialogs;
using Unity;

namespace Ralbebex.Mobile.Ui.ViewModels
{
    public class DemoConfigViewModel : MlxViewModel
    {
        [Dependency]
        public IEventUtil EventUtil { get; set; }

        public List<DemoConfigOption> DemoConfigOptions { get; set; }

        [Publishes("LocationChange", typeof(EventHandler<LocationChangeEventArgs>))]
        public event EventHandler<LocationChangeEventArgs> LocationChange;

        public void LoadData()
        {
            // The static Config is shared by every DemoConfigOption and is set here before any
            // option is created. It becomes null when Config is not a Configuration instance.
            DemoConfigOption.Config = Config as Configuration;
            // A new list is made on each load, so calling LoadData again does not duplicate
            // options.
            DemoConfigOptions = new List<DemoConfigOption>();
            if (Config.Is2020Mode)
                Add2020Options();
            else
                AddStandardOptions();
            AddOption("ScanRequired");
        }


        protected void Add2020Options()
        {
            AddOption("PaymentEnabled");
            AddOption("StartDepotReconciliationRequired");      
            AddOption("FinalDepotReconciliationRequired");
            AddOption("TripDateEnabled");
            AddOption("RouteEntryOption");
            AddOption("ItemCompleteOption");
            AddOption("ConfirmLoad");
            AddOption("AdHocDepotEnabled");
            AddOption("CloseByPurpose");
            AddOption("TransferStops");
            AddOption("AuthSignersEnabled");
            AddOption("ParseLineNumbers");
        }

        protected void AddStandardOptions()
        {
            AddOption("EnableAutoArriveAtCustomerStops");
            AddOption("EnableAutoArriveAtDepots");
            AddOption("EnableAutoCompleteCustomerStops");
            AddOption("EnableAutoCompleteDepots");
            AddOption("EnableAutoCompleteFinalDepot");
            AddOption("EnableGeoStops");   
            AddOption("BuildReconcileList");             
            AddOption("ScanRouteEnabled");
            AddOption("AllowCompleteUnfinishedStop");
            AddOption("EnableContinuousScanning");          
        }

        protected void AddOption(string propName)
        {
            try {
                // When the lookup returns the key itself, the raw property name is used as the
                // label. For example, an unresolved "DemoConfigPage_ParseLineNumbers" is shown as
                // "ParseLineNumbers".
                var key = "DemoConfigPage_" + propName;
                var name = Localization.GetString(key, false);
                if (name == key) name = propName;
                DemoConfigOptions.Add(new DemoConfigOption(propName, name));
            }
            catch (Exception ex) {
                Logger.Error(ex, "Demo mode add option failed -- couldn't add property " + propName);
            }
        }



        public bool OnDone()
        {
            return true;
        }

        public bool IsGpsEnabled => Resolver.Resolve<IPlatformService>().IsGpsEnabled;

        public Stop GetEnrouteOrArrivedStop()
        {
            var route = Resolver.Resolve<IRoute>();
            // A stop is looked for only while a trip is in progress. Otherwise, or when the
            // serviced trip or its stops are null, the result is null.
            if (route != null && route.IsTripInProgress)
            {
                var stops = route.ServicedTrip?.Stops;
                return stops?.FirstOrDefault(s => IsGeofenceTarget(s));
            }
            return null;
        }

        bool IsGeofenceTarget(Stop stop)
        {
            // A stop qualifies only when it is en route or arrived and has a positive geofence, so
            // a fake position can be placed relative to that geofence.
            return (stop.Status == RoutingStatus.ENROUTE || stop.Status == RoutingStatus.ARRIVE) && stop.Geofence > 0;
        }

        public void PublishFakeLocationChangeEvent( Stop stop, bool enterGeofence )
        {
            double distMeters;

            var pos = new PositionEntity();
            pos.Timestamp = DateTime.UtcNow;
            pos.NumberOfSatellites = 99;
            pos.Accuracy = 0;
            pos.Altitude = 0;
            pos.AltitudeAccuracy = 0;
            pos.Heading = 0;
            pos.Speed = 20;
            pos.Longitude = (double) stop.Longitude;
            // The geofence in meters sets the offset. Entering uses half of it; leaving uses twice
            // the sum of the geofence and AutoCompleteDistance, so the point lies past both.
            distMeters = DistanceConverter.ToMeters(stop.Geofence, stop.GeofenceUnits);
            if (enterGeofence) {
                distMeters /= 2;
            }
            else {
                distMeters = 2 * (distMeters + Config.AutoCompleteDistance);
            }
            // The offset moves latitude only, at about 111,000 meters per degree. For example,
            // entering a 200 m geofence gives 100 m, about 0.0009 degrees. Leaving it with
            // AutoCompleteDistance 50 gives 2 × 250 = 500 m, about 0.0045 degrees.
            pos.Latitude = (double) stop.Latitude + distMeters/111000 ;
 

            // Publishing is deferred through Timer.OneShot with 2500, and the closure captures the
            // computed distance and position.
            Timer.OneShot(2500, () => {
                PublishFakeUpdate(distMeters, pos);
            });
        }

        private void PublishFakeUpdate(double distMeters, IPositionEntity pos)
        {
            Resolver.Resolve<ILoggerService>().Information(string.Format("DEMO: Send fake location change event -- dist: {0} m  lat: {1}  lng: {2}", distMeters, pos.Latitude, pos.Longitude));
            // The position service receives the new position before LocationChange is raised, so
            // handlers that query the service during the event already see it.
            Resolver.Resolve<IPositionService>().SetPosition(pos);
            Resolver.Resolve<IEventUtil>().PublishEvent(this, LocationChange, new LocationChangeEventArgs(pos));
        }
    }
}
