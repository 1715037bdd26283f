/*
 * Keeps an in-memory list of customers that is backed by the routing database. The list is loaded
 * lazily, and each customer's contacts are attached during the load. ProcessRoute clears the cache
 * and rebuilds customers from a route's customer stops. It sends each one through AddCustomer,
 * which reloads the list from the database, skips numbers that are already known and saves only
 * new customers. AddCustomer and loading share one lock.
 */
using Ralbebex.Mobile.Persistence.Routing.Services;
using Ralbebex.Mobile.Routing.Interfaces;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;
using GARVEVEX.Foundation.Core.Extensions;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using System.Collections.Generic;
using System.Linq;
using Unity;

namespace Ralbebex.Mobile.Routing.Services
{
    public class CustomerService : ICustomerService
    {
        private List<Customer> _customers;
        private readonly object _customersLock = new object();

        [Dependency]
        public IRoutingDatabaseService DbService { get; set; }

        private void LoadCustomersFromDb()
        {
            lock (_customersLock)
            {
                _customers = DbService.Query<Customer>("SELECT * FROM Customer");

                // When a route is registered, contacts are looked up under the id of the route
                // stop for that customer instead of under the customer's own Id.
                var route = Resolver.Resolve<IRoute>();

                _customers.ForEach(cust =>
                {
                    var ownerId = cust.Id;

                    if (route != null)
                    {
                        // For example, if the customer number is "C5" and the first stop with that
                        // number has Id "S9", contacts owned by "S9" are loaded. If no stop
                        // matches, the customer Id is used.
                        ownerId = route.ServicedTrip.Stops.Where(s => s.CustomerNumber == cust.Number).FirstOrDefault()?.Id ?? ownerId;
                    }

                    cust.Contacts = DbService.SelectListByOwnerId<Contact>(ownerId);
                });
            }
        }

		public void AddCustomer(Customer customer)
        {
            lock (_customersLock)
            {
                if (customer?.Number == null)
                    return;

                // Goes through the Customers getter, so the list is loaded from the database first
                // if it was cleared. A customer already listed under its number is not added again.
                if (GetCustomer(customer.Number) != null)
                    return;
                Customers.Add(customer);
                SaveCustomerToDb(customer);
            }
        }

        private void SaveCustomerToDb(Customer customer)
        {
            // Contacts are saved only when the list has at least one element. Each contact is
            // stamped with the customer's Id as owner.
            DbService.InsertOrReplace(customer);

            if (customer.Contacts?.FirstOrDefault() != null)
            {
                customer.Contacts.ForEach(con =>
                {
                    con.OwnerId = customer.Id;
                    DbService.InsertOrReplace(con);
                });
            }
        }

        public IList<Customer> Customers
        {
            get
            {
                // Only a null list triggers a load. An empty list read from the database stays
                // cached.
                if (_customers == null)
                {
                    LoadCustomersFromDb();
                }
                return _customers;
            }
        }

        public void ProcessRoute(IRoute route)
        {
            // Clearing the cache makes the first AddCustomer call below reload from the database.
            // Customers already stored are then recognised by number and are not rewritten.
            _customers = null;

            // Stops are made distinct by name, not number, so two stops sharing a number but not a
            // name process the customer twice.
            route.ServicedTrip.Stops.Where(s => s.IsCustomerStop).DistinctBy(s => s.StopName).ForEach(s =>
            {
                var customer = new Customer()
                {
                    Name = s.StopName,
                    Number = s.CustomerNumber,
                    Street = s.Address,
                    City = s.City,
                    State = s.State,
                    Zip = s.PCode,
                    Country = s.Country
                };

                AddCustomer(customer);
            });
        }

        public Customer GetCustomer(string number)
        {
            return Customers.FirstOrDefault(s => s.Number == number);
        }

        public void UpdateCustomer(Customer customer)
        {
            // Customers are matched by number. If no stored customer has that number, nothing is
            // changed or saved.
            var storedCustomer = GetCustomer(customer.Number);

            if (storedCustomer == null)
                return;

            // The passed customer replaces the cached instance in the list and is saved.
            Customers[Customers.IndexOf(storedCustomer)] = customer;
            SaveCustomerToDb(customer);
        }
    }
}
