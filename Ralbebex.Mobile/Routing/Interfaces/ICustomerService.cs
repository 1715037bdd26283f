/*
 * Contract for customers: the customer list, adding and updating, lookup by number, and processing
 * of a route.
 */
using System.Collections.Generic;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;

namespace Ralbebex.Mobile.Routing.Interfaces
{
    public interface ICustomerService
    {
        IList<Customer> Customers { get; }
        void ProcessRoute(IRoute route);
        void AddCustomer(Customer customer);
        void UpdateCustomer(Customer customer);
        Customer GetCustomer(string Number);
    }
}
