using System.Collections.Generic;
using GARVEVEX.Foundation.Core.UnityExt;
using Ralbebex.Mobile.Routing.Messages;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;
using System.Linq;

namespace Ralbebex.Mobile.Routing.MessageBuilders
{
    /// <summary>
    /// Creates a message builder to send to the server.
    /// </summary>
    public class StopIndiciesBuilder
    {
        /// <summary>
        /// Builds the stop index for the given stops.
        /// </summary>
        /// <param name="stops">The stops.</param>
        /// <returns>The stop indicies.</returns>
        public List<StopIndex> Build(IEnumerable<Stop> stops)
        {
            // A null input gives null, not an empty list, so callers must handle both.
            if (stops == null)
            {
                return null;
            }

            // Output keeps the input order; Sequence is copied from each stop, not recomputed from
            // position.
            return stops
                .Select(s => new StopIndex
                {
                    StopId = s.StopId,
                    Sequence = s.Sequence
                })
                .ToList();
        }

        /// <summary>
        /// Builds the stopd indicies for all of the current route's stops.
        /// </summary>
        /// <returns></returns>
        public List<StopIndex> Build()
        {
            // Any missing link in route, serviced trip or stops yields null through the overload
            // above.
            var stops = Resolver.Resolve<IRoute>()?.ServicedTrip?.Stops;
            return Build(stops);
        }
    }
}
