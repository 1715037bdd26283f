using Ralbebex.Mobile.Routing.Interfaces;
using System;
using System.Collections.Generic;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Core.Interfaces;
using Unity;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.Collections;

namespace Ralbebex.Mobile.Routing.Helpers
{
    /// <summary>
    /// RouteUpdateManager -- manages route updates received while application has
    /// disabled the updates.  Applications can queue route updates and then add an action
    /// to be taken after a queue has been cleared
    /// </summary>
    public class RouteUpdateManager : IRouteUpdateManager
    {
        [Dependency]
        public IUnityContainer Container { get; set; }
        [Dependency]
        public ILoggerService Logger { get; set; }
        [Dependency]
        public IConfiguration Config { get; set; }

        /// <summary>
        /// A queued route with the local time it arrived, used only to log how long it waited.
        /// </summary>
        private class QItem
        {
            public IRoute Route { get; set; }
            public DateTime Timestamp { get; set; }
            public QItem(IRoute route)
            {
                Route = route;
                Timestamp = DateTime.Now;
            }
        }
        private ConcurrentQueue<QItem> routeQ = new ConcurrentQueue<QItem>();

        /// <summary>
        /// Enabled -- flag indicating that route updates are accepted into the queue.
        /// When set to "false", route updates are ignored.
        /// </summary>
        public bool Enabled { get; set; } = true;

        /// <summary>
        /// Actions run once by DiscardPendingUpdates and then removed; the lock lets registration
        /// and discard happen on different threads.
        /// </summary>
        private List<Action> postDiscard = new List<Action>();
        private object postDiscardLock = new object();

        /// <summary>
        /// AddPostDiscardAction - applications may want perform special actions when 
        /// pending updates are discarded.  For example, the screen might be made to
        /// display an indicator that updates were received but discarded.
        /// </summary>
        /// <param name="action"></param>
        public void AddPostDiscardAction(System.Action action)
        {
            lock (postDiscardLock)
            {
                postDiscard.Add(action);
            }
        }
        
        /// <summary>
        /// True when the configuration asks for deferred updates or for any stops ahead, for
        /// example NumberOfStopsAhead of 1 alone is enough.
        /// </summary>
        public bool Defer
        {
            get 
            {
                return Config.DeferRouteUpdates || Config.NumberOfStopsAhead > 0;
            }
        }

        /// <summary>
        /// SaveUpdate -- stores a route in the update queue if the application has
        /// enabled updates.
        /// </summary>
        /// <param name="route"></param>
        /// <returns>true if route was accepted, false otherwise</returns>
        public bool SaveUpdate(IRoute route)
        {
            if (Enabled)
            {
                QItem qi = new QItem(route);
                // Enqueue returns the queue length after the add, used only for logging.
                int queueCount = routeQ.Enqueue(qi);

                LogInfo( $" queued route at {qi.Timestamp}; total in queue: {queueCount}");
            }
            else
                LogInfo(" Ignored a route update.");
            // Reports Enabled as read here; it may have changed since the check above.
            return Enabled;
        }

        /// <summary>
        /// HasUpdate -- indicates if there are any route updates waiting for processing
        /// </summary>
        public bool HasUpdate 
        { 
            get 
            {
                return routeQ.Count > 0;
            }
        }

        /// <summary>
        /// GetNextUpdate -- retrieves the route at the head of the update queue
        /// </summary>
        /// <param name="keepInQueue">if "true", then the route object is not removed from the queue</param>
        /// <returns>a route or null</returns>
        public IRoute GetNextUpdate(bool keepInQueue = false)
        {
            QItem qi = null;

            // Peek leaves the route queued and skips the wait-time log, so a caller can look at
            // the head and take it later.
            if (keepInQueue)
                qi = routeQ.Peek();
            else
                qi = routeQ.DequeueOrDefault();

            if (qi != null && !keepInQueue)
            {
                TimeSpan timeInQueue = DateTime.Now - qi.Timestamp;
                string timeInMinutes = timeInQueue.TotalMinutes.ToString("0.00");
                int remainingItems = routeQ.Count;
                LogInfo($"processing route added at {qi.Timestamp} ({timeInMinutes} minutes ago); {remainingItems} remaining");
            }

            return qi?.Route;
        }

        /// <summary>
        /// DiscardPendingUpdates discards any route updates that have NOT been processed
        /// then calls all actions queued by the application using AddPostDiscardAction 
        /// </summary>
        public void DiscardPendingUpdates()
        {
            // Clear returns how many routes were dropped; the post-discard actions run even when
            // none were.
            int discarded = routeQ.Clear();

            if (discarded > 0)
            {
                LogInfo($"discarded {discarded} pending updates");
            }

            lock(postDiscardLock)
            {
                // Actions run while the lock is held, so an action that calls AddPostDiscardAction
                // from another thread would wait until the discard finishes.
                foreach(var action in postDiscard)
                {
                    action();
                }
                postDiscard.Clear();
            }
        }

        private void LogInfo(string info)
        {
            Logger.Information("Route update manager -- " + info);
        }
    }
}
