/*
 * Declares scan-based routing: orders are validated, then submitted with a vehicle id. Submission
 * is published as OnSubmitOrders under the ScanRouteSubmitJobs broker topic. A dummy stop can be
 * fetched, completed or reset.
 */
using System;
using System.Collections.Generic;
using Ralbebex.Mobile.Routing.Model.Models;
using GARVEVEX.Foundation.Core.UnityExt.SimpleEventBroker;
using Ralbebex.Mobile.Routing.Events;

namespace Ralbebex.Mobile.Routing.Interfaces
{
    public interface IScanRouteService
    {
        #region Public Methods

        void ValidateJobs(List<Job> orders);

        void SubmitJobs(string vehicleId, List<Job> orders);

        Stop GetDummyStop();

        void CompleteDummyStop();

        void ResetDummyStop();

        #endregion Public Methods

        #region Public Events

        [Publishes("ScanRouteSubmitJobs", typeof (EventHandler<ScanRouteJobEventArgs>))]
        event EventHandler<ScanRouteJobEventArgs> OnSubmitOrders;


        #endregion Public Events
    }
}
