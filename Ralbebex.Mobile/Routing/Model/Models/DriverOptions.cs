/*
 * Holds a driver's session settings: the chosen vehicle, the trip date, the user's identity and
 * service/receive permissions, and the route templates picked for the trip. The template keys live
 * in a list that the SQLite mapping ignores, so they are stored through a comma-joined string
 * property that rebuilds the list when it is read back. Two reset methods clear either the vehicle
 * alone or the whole route request.
 */
using GARVEVEX.Foundation.Core.Models;
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;
using GARVEVEX.Foundation.Core.Utils;

namespace Ralbebex.Mobile.Routing.Model.Models
{
    public class DriverOptions : EntityBase
    {
        /// <summary>
        /// Stored form of RouteTemplateKeys; a null list maps to null and back.
        /// </summary>
        public string RouteTemplateKeyCsl
        {
            get
            {
                if (RouteTemplateKeys == null) { return null; }
               return string.Join(",", this.RouteTemplateKeys);
            }
            set
            {
                if (value == null) { this.RouteTemplateKeys = null; }
                else
                {
                    // Splits on every comma, so "A,B" becomes the two keys "A" and "B".
                    this.RouteTemplateKeys = value.Split(',').ToList();
                }
            }
        }

        public string VehicleId { get; set; }
        public string VehicleKey { get; set; }
        public DateTime TripDate { get; set; }
        public string UserId { get; set; }
        public string UserName { get; set; }
        public string UserNameFull { get; set; }
        public string UserPassword { get; set; }
        public bool CanService { get; set; }
        public bool CanReceive { get; set; }
        [Ignore]
        public List<string> RouteTemplateKeys { get; set; }


        public bool UserIsReceiverOnly => CanReceive && !CanService;

        public bool HasRouteTemplates => RouteTemplateKeys != null && RouteTemplateKeys.Count > 0;

        public string TripDateAsString => TripDate.IsValidDateTime() ? TripDate.ToString("yyyy-MM-dd") : "";


        public void ResetVehicleInfo()
        {
            this.VehicleId = null;
            this.VehicleKey = null;
        }

        public  void ResetRouteRequestInfo()
        {
            this.ResetVehicleInfo();
            this.TripDate = default(DateTime);
            this.RouteTemplateKeys = null;
        }
    }
}
