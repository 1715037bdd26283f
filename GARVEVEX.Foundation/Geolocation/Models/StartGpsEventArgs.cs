/*
 * Carries a time interval and a minimum distance for a start-listening request. The parameterless
 * constructor fills in defaults.
 */
using System;
namespace GARVEVEX.Foundation.Geolocation.Models
{
    public class StartGpsEventArgs : EventArgs
    {
        #region Private Fields

        /// <summary>
        /// The default interval is three seconds; the arguments are hours, minutes and seconds.
        /// </summary>
        private static readonly TimeSpan defaultTimeInterval = new TimeSpan(0, 0, 3);

        private static readonly double defaultMinDistance = 0;

        #endregion Private Fields

        #region Public Constructors

        public StartGpsEventArgs()
        {
            this.TimeInterval = defaultTimeInterval;
            this.MinDistance = defaultMinDistance;
        }

        /// <summary>
        /// Stores both values as given, with no range checks, so zero or negative values pass
        /// straight through to subscribers.
        /// </summary>
        public StartGpsEventArgs(TimeSpan timeInterval, double minDistance)
        {
            this.TimeInterval = timeInterval;
            this.MinDistance = minDistance;
        }

        #endregion Public Constructors

        #region Public Properties

        public TimeSpan TimeInterval { get; set; }

        public double MinDistance { get; set; }

        #endregion Public Properties
    }
}
