using System;
using System.Threading;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.UnityExt.SimpleEventBroker;
using GARVEVEX.Foundation.Core.Utils;
using GARVEVEX.Foundation.Geolocation.Interfaces;
using GARVEVEX.Foundation.Geolocation.Models;
using Ralbebex.Mobile.Communication.Interfaces;
using Ralbebex.Mobile.Communication.Messages;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Communication.Enums;
using Ralbebex.Mobile.Core.Enums;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Unity;

namespace Ralbebex.Mobile.Routing.Services
{
  /// <summary>
  /// Sends the vehicle position to the back office once per GPS interval while listening is on,
  /// skipping any interval that has no reading newer than the last one sent.
  /// </summary>
  public class LocationService : ILocationService
  {
    #region Private Members
    private CancellationTokenSource _reportGpsTokenSource;
    #endregion

    #region Dependencies
    [Dependency]
    public IUnityContainer Container { get; set; }

    [Dependency]
    public IConfiguration Config { get; set; }

    [Dependency]
    public ICommunicator Comm { get; set; }

    [Dependency]
    public IGpsListener GpsListener { get; set; }
    #endregion

    public void SendPosition(IPositionEntity position)
    {
      // OFFLINE and TEST modes send the flat SENDGPSON form with no route id. Every other mode
      // sends SENDGPS tied to the current route.
      bool sendGpsOn = Config.ApplicationInfo.ApplicationMode == ApplicationMode.OFFLINE ||
                       Config.ApplicationInfo.ApplicationMode == ApplicationMode.TEST;
      var message = CreateRequest(position, sendGpsOn ? Commands.SENDGPSON : Commands.SENDGPS);
      Comm.SendMessage(message);
    }

    private DateTime LastReportedTime { get; set; }

    #region Events
    /// <summary>
    /// Occurs when a GPS reporting interval elapsed and the current position
    /// is reported to the utility (if available, and has a new time stamp not 
    /// previously reported). Primarily intended for use by the UI, if needed.
    /// </summary>
    [Publishes("ReportedLocationChange", typeof(EventHandler<LocationChangeEventArgs>))]
    public event EventHandler<LocationChangeEventArgs> ReportedLocationChange;
    #endregion

    #region Virtuals
    protected virtual TrackingGpsRequest CreateRequest(IPositionEntity position, Commands command)
    {
      var request = new TrackingGpsRequest(command)
      {
        TruckId = Config.DeviceInfo.AssetId
      };

      if (command == Commands.SENDGPSON)
      {
        request.RouteId = null;
        request.Latitude = position.Latitude.ToDecimalPtString();
        request.Longitude = position.Longitude.ToDecimalPtString();
        request.Speed = position.Speed.ToDecimalPtString();
        request.Altitude = position.Altitude.ToDecimalPtString();
        request.Direction = position.Heading.ToDecimalPtString();
        // When the receiver gives no satellite count, "7" is sent in its place, in both message
        // forms.
        request.NoOfSat = position.NumberOfSatellites == null ? "7" : position.NumberOfSatellites.Value.ToString();
        request.SatTStamp = DateTimeUtil.ToString(position.Timestamp.GetValueOrDefault());
      }
      else
      {
        // With no route registered, RouteId stays null and the report is still sent.
        request.RouteId = Container.ResolveOrNull<IRoute>()?.RouteId;
        request.GpsElement = new GpsReportElement
        {
          Latitude = position.Latitude.ToDecimalPtString(),
          Longitude = position.Longitude.ToDecimalPtString(),
          Speed = position.Speed.ToDecimalPtString(),
          SpeedUnit = "km/h",     // Expected by backend API
          Altitude = position.Altitude.ToDecimalPtString(),
          Direction = position.Heading.ToDecimalPtString(),

          FixQuality = (position.NumberOfSatellites != null) && (position.NumberOfSatellites >= 6)
            ? "A"
            : "B", // A - assumed good.  B - assumed bad
          NoOfSat = position.NumberOfSatellites == null ? "7" : position.NumberOfSatellites.Value.ToString(),
          SatTStamp = DateTimeUtil.ToString(position.Timestamp.GetValueOrDefault())
        };
      }
      return request;
    }
    #endregion

    #region Gps Listening

    [SubscribesTo("StartGpsListening", typeof(EventHandler<StartGpsEventArgs>))]
    public void OnStartListening(object sender, StartGpsEventArgs e)
    {
      // A new reporting task starts only if none exists or the last one was cancelled, so a
      // repeated start event does not run two loops.
      if (_reportGpsTokenSource == null || _reportGpsTokenSource.IsCancellationRequested)
      {
        _reportGpsTokenSource = new CancellationTokenSource();
        PeriodicTask.Run(ReportGps, GpsReportingInterval, _reportGpsTokenSource.Token);
      }
    }

    [SubscribesTo("StopGpsListening")]
    public void OnStopListening(object sender, EventArgs e)
    {
      _reportGpsTokenSource?.Cancel();
    }

    public void ReportGps()
    {
      var posService = Container.Resolve<IPositionService>();
      var position = posService.GetPosition();

      // Request gps reading if not received within reporting interval;  e.g.:
      // - first received after starting receiver or every interval when receiver not actively updating gps readings 
      // - subsequent interval after sleep, etc. when StopListeningAsync not called 
      // Test for empty wakes up.
      if ((position?.Timestamp == null) ||
          (DateTime.UtcNow - GpsReportingInterval >= position.Timestamp))
      {
        // Asks the listener for a fresh reading when the cached one is missing or at least one
        // interval old. The reading used below is still the cached one, so the fresh value is only
        // reported on a later tick.
        GpsListener.UpdatePosition();   //  Send spontaneous request -- don't wait for cyclical to catch up.
      }

      if (position == null || position.Timestamp == null)
      {
        // No current position.
        return;
      }

      //If there is no new position, skip the time slot.
      if (DateTimeExtension.IsValidDateTime(LastReportedTime) && LastReportedTime >= position.Timestamp)
      {
        Container.Resolve<ILoggerService>().Information("No new GPS location since last report", new object[] { });
        return;
      }

      // Set before sending, so a failed send is not retried with the same reading.
      LastReportedTime = position.Timestamp.Value;

      SendPosition(position);

      ReportedLocationChange?.Invoke(this, new LocationChangeEventArgs(position));
    }

    // Get GPS reporting interval.
    private TimeSpan GpsReportingInterval => TimeSpan.FromSeconds(Config.GpsInterval);
    #endregion
  }
}
