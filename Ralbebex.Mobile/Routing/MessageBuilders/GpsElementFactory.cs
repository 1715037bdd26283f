using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.Utils;
using GARVEVEX.Foundation.Geolocation.Interfaces;
using Ralbebex.Mobile.Routing.Messages;

namespace Ralbebex.Mobile.Routing.MessageBuilders
{
    /// <summary>
    /// Builds the GPS element of a message from a position; none when there is no valid position.
    /// </summary>
    public static class GpsElementFactory
    {
        /// <summary>
        /// The GPS element of the device's current position.
        /// </summary>
        public static GpsElement Create()
        {
            return Create(Resolver.Resolve<IPositionService>()?.GetPosition());
        }

        public static GpsElement Create(IPositionEntity position)
        {
            if (position == null || !position.IsValid)
            {
                return null;
            }

            return new GpsElement
            {
                Latitude = position.Latitude ?? 0,
                Longitude = position.Longitude ?? 0,
                Altitude = position.Altitude,
                Speed = position.Speed ?? 0,
                Direction = position.Heading ?? 0,
                NoOfSat = position.NumberOfSatellites ?? 0,
                // Six satellites or more is taken as a good fix, as in the tracking report.
                FixQuality = position.NumberOfSatellites >= 6 ? "A" : "B",
                SatTStamp = position.Timestamp == null ? null : DateTimeUtil.ToString(position.Timestamp.Value)
            };
        }
    }
}
