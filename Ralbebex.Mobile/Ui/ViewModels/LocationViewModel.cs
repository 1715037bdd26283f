/*
 * View model for a GPS status screen that shows two sets of readings as localized strings. The
 * live position is refreshed once per second by a periodic task that StartTimer launches. The last
 * reported position arrives through the ReportedLocationChange event. Each display property passes
 * a nullable reading to a FormatValue overload, which returns the not-defined text when the
 * reading is null and, for live readings, also when the GPS listener is not listening. Both
 * Update…Bindings methods raise notifications only while the page is current. StartTimer starts
 * the GPS listener if it is idle, and StopTimer stops the listener only in that case.
 */
using GARVEVEX.Foundation.Core.Utils;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.UnityExt.SimpleEventBroker;
using GARVEVEX.Foundation.Core.Models;
using Ralbebex.Mobile.Core.Interfaces.Models;
using GARVEVEX.Foundation.Geolocation.Models;
using GARVEVEX.Foundation.Geolocation.Interfaces;
using GARVEVEX.Foundation.Core.Interfaces;
using System;
using System.Threading;
using Unity;

namespace Ralbebex.Mobile.Ui.ViewModels
{
    public class LocationViewModel : MlxViewModel
    {
        #region Attributes

        /// <summary>
        /// Stays null until the first non-null ReportedLocationChange position, so every Reported
        /// property shows the not-defined text until then.
        /// </summary>
        private IPositionEntity _lastReportedPosition;
        /// <summary>
        /// Backing field for CurrentPosition. It is filled from the position service on first read
        /// and then replaced by each valid fix from UpdateLocation.
        /// </summary>
        private IPositionEntity _currentPosition;
        /// <summary>
        /// Set only when this view model started the listener itself, so StopTimer stops only a
        /// listener that this instance started.
        /// </summary>
        private bool stopGPSListener;

        #endregion

        /// <summary>
        /// Injected by Unity. FormatPosition reads IsListening on every call, so this must be set
        /// before any Latitude, Longitude, ReportedLatitude or ReportedLongitude binding is read.
        /// </summary>
        [Dependency]
        public IGpsListener GpsListener { get; set; }

        public string Time
        {
            get
            {
                return FormatValue(this.CurrentPosition?.Timestamp);
            }
        }

        /// <summary>
        /// Returns localized text rather than a bool. The platform service is asked afresh on every
        /// read, which is why UpdateLocation raises a notification for it on each tick.
        /// </summary>
        public string IsGpsEnabled
        {
            get
            {
                if (!Resolve<IPlatformService>().IsGpsEnabled)
                {
                    return Localization.GetString("Common_Disabled");
                }

                return Localization.GetString("Common_Enabled");
            }
        }

        public string Latitude
        {
            get
            {
                return FormatPosition(this.CurrentPosition?.Latitude);
            }
        }

        public string Longitude
        {
            get
            {
                return FormatPosition(this.CurrentPosition?.Longitude);
            }
        }

        public string Accuracy
        {
            get
            {
                // No format resource is given, so the number uses the default ToString before the
                // unit resource wraps it.
                return FormatValue(this.CurrentPosition?.Accuracy, null, "DistanceUnit_Meter");
            }
        }

        public string Heading
        {
            get
            {
                return FormatValue(this.CurrentPosition?.Heading);
            }
        }

        public string Altitude
        {
            get
            {
                return FormatAltitude(this.CurrentPosition?.Altitude);
            }
        }

        public string AltitudeAccuracy
        {
            get
            {
                return FormatValue(this.CurrentPosition?.AltitudeAccuracy, null, "DistanceUnit_Meter");
            }
        }

        public string Speed
        {
            get
            {
                return FormatSpeed(this.CurrentPosition?.Speed);
            }
        }

        public string SatellitesCount
        {
            get
            {
                return FormatValue(this.CurrentPosition?.NumberOfSatellites);
            }
        }

        public string ReportedTime
        {
            get
            {
                // The reported properties pass true for ignoreGPSStatus, so the last reported
                // values stay visible after the listener stops.
                return FormatValue(_lastReportedPosition?.Timestamp, true);
            }
        }

        public string ReportedLatitude
        {
            get
            {
                return FormatPosition(this._lastReportedPosition?.Latitude, true);
            }
        }

        public string ReportedLongitude
        {
            get
            {
                return FormatPosition(this._lastReportedPosition?.Longitude, true);
            }
        }

        public string ReportedAccuracy
        {
            get
            {
                return FormatValue(this._lastReportedPosition?.Accuracy, null, "DistanceUnit_Meter", true);
            }
        }

        public string ReportedHeading
        {
            get
            {
                return FormatValue(this._lastReportedPosition?.Heading, null, null, true);
            }
        }

        public string ReportedAltitude
        {
            get
            {
                return FormatAltitude(this._lastReportedPosition?.Altitude, true);
            }
        }

        public string ReportedAltitudeAccuracy
        {
            get
            {
                return FormatValue(this._lastReportedPosition?.AltitudeAccuracy, null, "DistanceUnit_Meter", true);
            }
        }

        public string ReportedSpeed
        {
            get
            {
                return FormatSpeed(this._lastReportedPosition?.Speed, true);
            }
        }

        public string ReportedSatellitesCount
        {
            get
            {
                return FormatValue(this._lastReportedPosition?.NumberOfSatellites, true);
            }
        }

        protected string FormatPosition(double? position, bool ignoreGPSStatus = false)
        {
            // While the listener is stopped, the live values show as not defined. Reported values
            // pass ignoreGPSStatus to stay visible.
            if (!GpsListener.IsListening && !ignoreGPSStatus)
            {
                position = null;
            }

            // A null here may come from a missing reading or from the listener check above, and
            // the formatter receives it either way.
            return Formatter.FormatPosition(position);
        }

        protected string FormatAltitude(double? value, bool ignoreGPSStatus = false)
        {
            // Same flow as the double FormatValue: the number is formatted with the altitude
            // format resource and then wrapped in the metre unit resource.
            return FormatValue(value, "Common_AltitudeFormat", "DistanceUnit_Meter", ignoreGPSStatus);
        }

        protected string FormatSpeed(double? value, bool ignoreGPSStatus = false)
        {
            // Uses the speed format resource and the SpeedUnit_MPS unit resource, following the
            // same path as FormatAltitude.
            return FormatValue(value, "Common_SpeedFormat", "SpeedUnit_MPS", ignoreGPSStatus);
        }

        /// <summary>
        /// The listener check comes before the null check, so a live reading with a real value
        /// still shows the not-defined text while the listener is stopped. For example, with value
        /// 12.5, no format and unit DistanceUnit_Meter, ToString gives "12.5" in the current
        /// culture, and Localization.Format then places it in the metre resource.
        /// </summary>
        protected string FormatValue(double? value, string formatRscId = null, string unitsRscId = null, bool ignoreGPSStatus = false)
        {
            string result = Localization.GetString("Common_PositionNotDefined");
            if (!ignoreGPSStatus && !GpsListener.IsListening)
            {
                return result;
            }

            if (value != null)
            {
                // The format string comes from localized resources, so the number format differs
                // by language.
                result = formatRscId != null ? value.Value.ToString(Localization.GetString(formatRscId)) : value.Value.ToString();
                if (!string.IsNullOrEmpty(unitsRscId))
                {
                    // The unit resource acts as a format that wraps the number, for example as
                    // metres.
                    result = Localization.Format(unitsRscId, result);
                }
            }

            return result;
        }

        /// <summary>
        /// Integer overload with no format or unit resources. A non-null value is returned as its
        /// plain ToString.
        /// </summary>
        protected string FormatValue(int? value, bool ignoreGPSStatus = false)
        {
            string result = Localization.GetString("Common_PositionNotDefined");
            if (!ignoreGPSStatus && !GpsListener.IsListening)
            {
                return result;
            }

            if (value != null)
            {
                return value.Value.ToString();
            }

            return result;
        }

        /// <summary>
        /// Timestamp overload. Null and invalid times both end in the not-defined text, as does a
        /// stopped listener for live values.
        /// </summary>
        protected string FormatValue(DateTime? dateTime, bool ignoreGPSStatus = false)
        {
            string result = Localization.GetString("Common_PositionNotDefined");
            if (!ignoreGPSStatus && !GpsListener.IsListening)
            {
                return result;
            }

            if (dateTime != null)
            {
                // ToLocalTime treats a time of Unspecified kind as UTC and leaves a Local one
                // unchanged, so the shown time depends on the kind the position entity supplies.
                DateTime time = dateTime.Value;
                // Timestamps that fail IsValidDateTime show the not-defined text instead of a
                // time.
                if (time.IsValidDateTime())
                {
                    // use existing time format.
                    return Localization.FormatTime(time.ToLocalTime());
                }
            }

            return Localization.GetString("Common_PositionNotDefined");
        }

        /// <summary>
        /// If the service's GetPosition returns null, the field stays null, and the next read asks
        /// the service again.
        /// </summary>
        public IPositionEntity CurrentPosition
        {
            get
            {
                if (_currentPosition == null)
                {
                    // Seeds the screen with the service's current position until the timer
                    // delivers the first valid one.
                    _currentPosition = this.Container.ResolveOrNull<IPositionService>().GetPosition();
                }

                return _currentPosition;
            }
            set
            {
                _currentPosition = value;
            }
        }

        /// <summary>
        /// Assigning this raises all reported-value notifications, provided the page is current.
        /// </summary>
        public IPositionEntity LastReportedPosition
        {
            get { return _lastReportedPosition; }
            set
            {
                _lastReportedPosition = value;
                UpdateReportedPositionBindings();
            }
        }

        #region Events

        /// <summary>
        /// Re-raises the live bindings so they re-read the listener state and can fall back to the
        /// not-defined text.
        /// </summary>
        [SubscribesTo("GpsDisabledEvent")]
        public void OnGpsEvent(object sender, EventArgs e)
        {
            UpdateCurrentPositionBindings();
        }

        public void UpdateCurrentPositionBindings()
        {
            // Notifications go out only while the page is shown, so a page reopened later may show
            // stale bindings until the next update.
            if (IsCurrentPage)
            {
                OnPropertyChanged("Time");
                OnPropertyChanged("Latitude");
                OnPropertyChanged("Longitude");
                OnPropertyChanged("Accuracy");
                OnPropertyChanged("Altitude");
                OnPropertyChanged("Heading");
                OnPropertyChanged("AltitudeAccuracy");
                OnPropertyChanged("Speed");
                OnPropertyChanged("SatellitesCount");
            }
        }

        public void UpdateReportedPositionBindings()
        {
            if (IsCurrentPage)
            {
                OnPropertyChanged("ReportedTime");
                OnPropertyChanged("ReportedLatitude");
                OnPropertyChanged("ReportedLongitude");
                OnPropertyChanged("ReportedAccuracy");
                OnPropertyChanged("ReportedAltitude");
                OnPropertyChanged("ReportedAltitudeAccuracy");
                OnPropertyChanged("ReportedSpeed");
                OnPropertyChanged("ReportedSatellitesCount");
            }
        }

        /// <summary>
        /// Null positions are ignored, so the previously reported values stay on screen.
        /// </summary>
        [SubscribesTo("ReportedLocationChange", typeof(EventHandler<LocationChangeEventArgs>))]
        public void OnReportedLocationChange(object sender, LocationChangeEventArgs e)
        {
            if (e.Position != null)
            {
                LastReportedPosition = e.Position;
            }
        }
        #endregion

        #region Timer Management

        /// <summary>
        /// Each tick asks the position service for a fresh position, independent of the
        /// CurrentPosition lazy getter.
        /// </summary>
        private void UpdateLocation()
        {
            IPositionService geoLocService = Container.Resolve<IPositionService>();
            IPositionEntity positionEntity = geoLocService.GetPosition();

            // Invalid or missing fixes keep the previous position, and the busy indicator stays on
            // until the first valid fix arrives.
            if (positionEntity != null && positionEntity.IsValid)
            {
                if (IsCurrentPage)
                {
                    // The busy indicator is cleared only while this page is shown. A fix that
                    // arrives while the page is hidden still updates the position.
                    SetBusy(false);
                }
                this.CurrentPosition = positionEntity;
                this.UpdateCurrentPositionBindings();
            }
            // Raised every tick, even without a fix, so a GPS switch on the device shows within
            // about one second.
            OnPropertyChanged("IsGpsEnabled");
        }

        /// <summary>
        /// Owned by this instance: created in StartTimer, then cancelled and disposed in StopTimer.
        /// </summary>
        private CancellationTokenSource _timerTokenSource;

        /// <summary>
        /// Calling StartTimer twice without a StopTimer in between starts no second task, because
        /// the first token is still live.
        /// </summary>
        public void StartTimer()
        {
            if (!GpsListener.IsListening)
            {
                // The flag records that this instance started the listener, so StopTimer knows it
                // may stop it.
                GpsListener.OnStartListening(this, new StartGpsEventArgs());
                stopGPSListener = true;
            }
            // Only one periodic task runs at a time. A new task starts only after the previous
            // token has been cancelled.
            if (_timerTokenSource == null || _timerTokenSource.IsCancellationRequested)
            {
                _timerTokenSource = new CancellationTokenSource();
                //Run method as a periodic task
                PeriodicTask.Run(() => this.UpdateLocation(), new TimeSpan(0, 0, 1), _timerTokenSource.Token);
            }
        }

        /// <summary>
        /// Safe to call repeatedly. A second call finds the flag cleared and the token already
        /// cancelled, so it does nothing.
        /// </summary>
        public void StopTimer()
        {
            if (stopGPSListener)
            {
                // stopGPSListener is cleared here, so a later StopTimer call leaves a listener
                // started elsewhere running.
                GpsListener.OnStopListening(this, new StartGpsEventArgs());
                stopGPSListener = false;
            }
            if (_timerTokenSource != null && !_timerTokenSource.IsCancellationRequested)
            {
                // The token is cancelled before disposal so the periodic task observes the stop.
                _timerTokenSource.Cancel();
                // The disposed source stays in the field. StartTimer sees IsCancellationRequested
                // set to true and replaces it with a new source.
                _timerTokenSource.Dispose();
            }
        }
        #endregion
    }
}
