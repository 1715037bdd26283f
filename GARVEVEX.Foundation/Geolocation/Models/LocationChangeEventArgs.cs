/*
 * Carries the position that a LocationChange or ReportedLocationChange event reports. The
 * constructor stores the given entity as is, null included, and Position stays settable
 * afterwards.
 */
using GARVEVEX.Foundation.Geolocation.Interfaces;
using System;
namespace GARVEVEX.Foundation.Geolocation.Models
{
    public class LocationChangeEventArgs : EventArgs
    {
        #region Public Constructors

        public LocationChangeEventArgs(IPositionEntity position)
        {
            Position = position;
        }

        #endregion Public Constructors

        #region Public Properties

        public IPositionEntity Position { get; set; }

        #endregion Public Properties
    }
}
