/*
 * Describes one position fix. Every measured value is nullable, so a fix carries only what its
 * source supplied. IsValid and IsAccurate summarize the fix, and Create and Clone let a holder
 * make blank or copied entities without knowing the concrete type.
 */
using GARVEVEX.Foundation.Core.Interfaces;
using System;
namespace GARVEVEX.Foundation.Geolocation.Interfaces
{
    public interface IPositionEntity : IEntityBase
    {
        #region Public Properties

        bool IsAccurate { get; }

        double? Accuracy { get; set; }

        double? Altitude { get; set; }

        double? AltitudeAccuracy { get; set; }

        double? Heading { get; set; }

        double? Latitude { get; set; }

        double? Longitude { get; set; }

        double? Speed { get; set; }

        DateTime? Timestamp { get; set; }

        int? NumberOfSatellites { get; set; }

        bool IsValid { get; }

        #endregion Public Properties

        #region Public Methods

        IPositionEntity Create();

        IPositionEntity Clone();
        #endregion Public Methods
    }
}
