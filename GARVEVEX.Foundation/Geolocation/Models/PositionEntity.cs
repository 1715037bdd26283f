/*
 * Plain position record. Its nullable fields hold whatever a fix supplied. IsValid needs only
 * latitude and longitude, and IsAccurate compares Accuracy against a threshold shared by every
 * instance.
 */
using GARVEVEX.Foundation.Core.Models;
using GARVEVEX.Foundation.Geolocation.Interfaces;
using System;
namespace GARVEVEX.Foundation.Geolocation.Models
{
    public class PositionEntity : EntityBase, IPositionEntity
    {
        #region Public Properties

        /// <summary>
        /// Static, so changing it changes IsAccurate for every PositionEntity at once; it uses the
        /// same units as Accuracy.
        /// </summary>
        public static double AccuracyThreshold { get; set; } = 50d;

        public bool IsAccurate
        {
            // A null accuracy counts as inaccurate. With the default of 50, an accuracy of 30 or
            // exactly 50 gives true, and 50.1 gives false.
            get => (Accuracy.HasValue && (Accuracy <= AccuracyThreshold));
        }

        public double? Accuracy { get; set; }

        public double? Altitude { get; set; }

        public double? AltitudeAccuracy { get; set; }

        public double? Heading { get; set; }

        public double? Latitude { get; set; }

        public double? Longitude { get; set; }

        public double? Speed { get; set; }

        public DateTime? Timestamp { get; set; }

        public int? NumberOfSatellites { get; set; }
        public bool IsValid => Latitude.HasValue && Longitude.HasValue;

        #endregion Public Properties

        #region Public Methods

        public IPositionEntity Create()
        {
            return new PositionEntity();
        }

        public IPositionEntity Clone()
        {
            // Copies the nine position values into a new entity. Inherited EntityBase members are
            // not set here and keep whatever a new object starts with.
            return new PositionEntity
            {
                Accuracy = this.Accuracy,
                Altitude = this.Altitude,
                AltitudeAccuracy = this.AltitudeAccuracy,
                Heading = this.Heading,
                Latitude = this.Latitude,
                Longitude = this.Longitude,
                Speed = this.Speed,
                Timestamp = this.Timestamp,
                NumberOfSatellites = this.NumberOfSatellites
            };
        }

        #endregion Public Methods
    }
}
