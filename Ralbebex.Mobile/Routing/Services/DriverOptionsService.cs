/*
 * Reads and writes the single driver options record and builds route keys. It also listens for the
 * "DriverOptionsUpdate" event, which copies the user's service and receive permissions into the
 * stored options. Any read of the options that finds no row gets a new default object, which is
 * not saved.
 */
using Ralbebex.Mobile.Core.Events;
using Ralbebex.Mobile.Persistence.Routing.Services;
using Ralbebex.Mobile.Routing.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.UnityExt.SimpleEventBroker;
using System;
using System.Linq;
using Unity;

namespace Ralbebex.Mobile.Routing.Services
{
    public class DriverOptionsService : IDriverOptionsService
    {
        [Dependency]
        public IDatabaseService DbService { get; set; }

        public DriverOptions GetDriverOptions()
        {
            var list = DbService.Query<DriverOptions>("SELECT * FROM DriverOptions");

            // Only the first row is used. When the table is empty, a new DriverOptions object is
            // returned without being saved.
            return list != null && list.Any()
                        ? list.ElementAt(0)
                        : new DriverOptions();
        }

        public void SaveDriverOptions(DriverOptions driverOptions)
        {
            try
            {
                // Passing null clears the table, so the next GetDriverOptions returns defaults.
                if (driverOptions == null)
                {
                    // Any exception from the database is caught and dropped, so callers are not
                    // told whether the save happened.
                    DbService.DeleteAll<DriverOptions>();
                }
                else
                {
                    DbService.InsertOrReplace(driverOptions);
                }
            }
            catch (Exception)
            {

            }
        }

        public string BuildRouteKey(string routeName, string centerName)
        {
            string result = null;

            // For example, route "R1" with center "C2" gives "[C2]R1", while a null or empty
            // center gives "R1" alone.
            if (string.IsNullOrEmpty(centerName))
            {
                result = routeName;
            }
            else
            {
                result = string.Format("[{0}]{1}", centerName, routeName);
            }

            return result;
        }

        /// <summary>
        /// The handler reads the current options, overwrites only CanService and CanReceive from
        /// the event's user, and writes them back.
        /// </summary>
        [SubscribesTo("DriverOptionsUpdate", typeof(EventHandler<DriverOptionsUpdateEventArgs>))]
        public void OnDriverOptionsUpdateEvent(object sender, DriverOptionsUpdateEventArgs e)
        {
            var options = GetDriverOptions();

            if (options != null)
            {
                options.CanService = e.User.CanService;
                options.CanReceive = e.User.CanReceive;
                SaveDriverOptions(options);
            }
        }
    }
}
