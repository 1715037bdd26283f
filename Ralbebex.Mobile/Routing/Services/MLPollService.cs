using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.UnityExt.SimpleEventBroker;
using GARVEVEX.Foundation.Core.Utils;
using GARVEVEX.Foundation.Geolocation.Models;
using GARVEVEX.Foundation.Ui.Core;
using GARVEVEX.Foundation.Ui.Dialogs;
using Ralbebex.Mobile.Communication.Enums;
using Ralbebex.Mobile.Communication.Interfaces;
using Ralbebex.Mobile.Communication.Messages;
using Ralbebex.Mobile.Communication.Services;
using Ralbebex.Mobile.Core;
using Ralbebex.Mobile.Core.Enums;
using Ralbebex.Mobile.Core.Events;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Core.Interfaces.Models;
using Ralbebex.Mobile.GlympseInterfaces;
using Ralbebex.Mobile.Persistence.Entities;
using Ralbebex.Mobile.Routing.Events;
using Ralbebex.Mobile.Routing.Interfaces;
using Ralbebex.Mobile.Routing.MessageBuilders;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;
using Unity;

namespace Ralbebex.Mobile.Routing.Services
{
  /// <summary>
  /// Requests routes and polls for updates, raising a timeout event when no reply arrives in time.
  /// It also starts and stops GPS reporting along with polling, sends acknowledgements, and stores
  /// the last logged-in driver so a route can be restored.
  /// </summary>
  public class MLPollService : IPollService
  {
    private ReusableCancellationTokenSource _rrtoutTokenSource = new ReusableCancellationTokenSource();
    private bool RouteExists = true;
    /// <summary>
    /// Config.PollIntervalSecs below this is raised to it, so the server is polled at most once a
    /// minute.
    /// </summary>
    public const int MinPollIntervalSecs = 60;        //  For production and FIELD mode - 60 secs.
    private CancellationTokenSource IsCommExceptionCTS;

    #region Dependencies
    [Dependency]
    public IMLFileSystemService FileSystem { get; set; }  //  For background review.

    [Dependency]
    public IUnityContainer Container { get; set; }

    [Dependency]
    public IConfiguration Config { get; set; }

    [Dependency]
    public IRoutingService Routing { get; set; }

    [Dependency]
    public ICommunicator Comm { get; set; }

    [Dependency]
    public IDeviceInfo DeviceInfo { get; set; }

    [Dependency]
    public IDatabaseService DbService { get; set; }

    [Dependency]
    public ILoggerService Logger { get; set; }

    [Dependency]
    public IEventUtil EventUtil { get; set; }
    #endregion

    #region Events
    [Publishes("StartGpsListening", typeof(EventHandler<StartGpsEventArgs>))]
    public event EventHandler<StartGpsEventArgs> StartGpsListenerEvent;

    [Publishes("StopGpsListening")]
    public event EventHandler StopGpsListeningEvent;

    /// <summary>
    /// Occurs when maximum preroute polling interval period elapses without a polling response being
    /// received from the remote server.
    /// </summary>
    [Publishes("RouteRequestTimeOut", typeof(EventHandler<RouteRequestTimeOutArgs>))]
    public event EventHandler<RouteRequestTimeOutArgs> RouteRequestTimeOutEvent;

    public int StartDepot2020PollIntervalSecs => 120;
    #endregion

    #region IPollService
    public async Task RequestRoute()
    {
      if (Config.IsDeliveryMode)
      {
        // In delivery mode, queued messages are drained before the route is requested. This keeps
        // the request from overtaking earlier messages.
        if (Comm.MessageQueueCount != null && Comm.MessageQueueCount > 0)
        {
          Logger.Information(string.Format("Request route is being delayed due to pending messages {{{0}}}' in message queue", Comm.MessageQueueCount), new object[] { });

          // OnRouteRequestFailed cancels this source, which ends the wait without sending a
          // request.
          IsCommExceptionCTS = new CancellationTokenSource();

          var comm = Resolver.Resolve<ICommunicator>("WGlnCommunicator") as WGlnCommunicator<MessageQueueEntity>;
          comm.ForceCommException = true;
          comm.StartQueueTask();

          try
          {
            while (Comm.MessageQueueCount > 0 && !IsCommExceptionCTS.IsCancellationRequested)
            {
              // Once the source is cancelled, Task.Delay throws TaskCanceledException, so the wait
              // usually ends by exception rather than by the loop test. In that case the exception
              // is caught here and the cleanup after the loop still runs.
              await Task.Delay(TimeSpan.FromSeconds(1), IsCommExceptionCTS.Token);
            }
          }
          catch (OperationCanceledException)
          {
          }

          if (!IsCommExceptionCTS.IsCancellationRequested)
          {
            SendRouteRequest();
          }
          else
          {
            // Reached when the wait is cancelled. The flag is reset only on this path, not after
            // a successful drain.
            comm.ForceCommException = false;
          }
        }
        else
        {
          SendRouteRequest();
        }
      }
      else
      {
        SendRouteRequest();
      }
    }

    public void RequestRouteUpdate()
    {
      // Start time-out timer while waiting for a response to the polling request.
      StartRouteRequestTimer(true);

      //  Remote server will respond, when update available, with a complete updated route object.
      Routing.RequestRouteUpdate();
    }

    /// <summary>
    /// Raised when response received (with new updated route object) from remote server.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    [SubscribesTo("RouteUpdated")]
    public void RouteUpdateEvent(object sender, EventArgs e)
    {
      // Response was received to the polling request; cancel the time-out timer.
      CancelRouteTimer();
    }

    [SubscribesTo("RouteNotAvailable")]
    public void RouteNotAvailableEvent(object sender, EventArgs e)
    {
      // Passed on in the next timeout event, so the UI can tell whether the server reported that
      // no route exists.
      RouteExists = false;
    }

    [SubscribesTo("RouteRequestFailed", typeof(EventHandler<RouteRequestFailedEventArgs>))]
    public void OnRouteRequestFailed(object sender, RouteRequestFailedEventArgs e)
    {
      IsCommExceptionCTS?.Cancel();
      CancelRouteTimer();
    }

    private void StartRouteRequestTimer(bool isRouteUpdate = false)
    {
      // Each new request assumes a route exists until RouteNotAvailable says otherwise, and
      // replaces any earlier timer.
      RouteExists = true;
      CancelRouteTimer();

      var timeSpan = TimeSpan.FromSeconds(Config.RouteRequestTimeOutSecs);
      // Runs its body once: the first tick cancels its own token. For example,
      // RouteRequestTimeOutSecs = 90 raises the timeout 90 seconds after the request unless a
      // reply cancels it first.
      PeriodicTask.Run(() =>
      {
        //Should not show error message when the response for route request message comes in full or insufficient state
        if (isRouteUpdate || !Container.Resolve<IRoutingService>().IsRouteInService)
        {
          RouteRequestTimeOutEvent?.Invoke(this, new RouteRequestTimeOutArgs { RouteExists = RouteExists });
        }

        CancelRouteTimer();
      }, timeSpan, _rrtoutTokenSource.GetToken());
    }

    /// <summary>
    /// Raised when preroute polling response (with route) received and processed
    /// from remote server.
    ///   Cancel polling and maximum waiting period timers and invoke event to show route.
    /// </summary>
    [SubscribesTo("RouteReceived", typeof(EventHandler<RouteReceivedArgs>))]
    public void OnRouteReceived(object sender, RouteReceivedArgs e)
    {
      CancelRouteTimer();
      if (!e.RouteRejected)
      {
        if (Container.Resolve<IRoutingService>().IsRouteInService)
        {
          RouteExists = true;
        }
        // In 2020 mode, polling is not started when a route is received.
        if (!Config.Is2020Mode)
        {
          StartPolling();
        }
      }    
    }

    [SubscribesTo("SyncUnsuccessful", typeof(EventHandler<MessageFailEventArgs>))]
    public void OnSyncUnSuccessful(object sender, MessageFailEventArgs e)
    {
      CancelRouteTimer();
    }

    /// <summary>
    /// Raised when preroute polling response (with route), received and processed,
    /// from remote server includes FCode == "REFRESH"; don't wait until next poll
    /// scheduled interval to poll remote server again; poll immediately after
    /// acknowledgment and processing of response is complete.
    /// </summary>
    [SubscribesTo("ImmediatePolling")]
    public void OnImmediatePollingEvent(object sender, EventArgs e)
    {
      // Polls at once, without waiting for the first interval.
      StartPolling(true);
    }

    /// <summary>
    /// Start polling remote web service at regular interval, to receive new route,
    /// from remote host, when polling is enabled.
    /// </summary>
    public void StartPolling()
    {
      StartPolling(false);
    }

    /// <summary>
    /// Same as StartPolling(), but caller controls whether or not message should be sent immediately.
    /// </summary>
    /// <param name="sendImmediately"></param>
    private void StartPolling(bool sendImmediately)
    {
      // With polling disabled, GPS listening is not started either.
      if (Config.PollEnabled)
      {
        var intervalSecs = Config.PollIntervalSecs;
        if (intervalSecs < MinPollIntervalSecs)
        {
          intervalSecs = MinPollIntervalSecs;
        }

        Routing.StartPolling(TimeSpan.FromSeconds(intervalSecs), sendImmediately);
        if (Config.GpsEnabled)
        {
          EventUtil.PublishEvent(this, StartGpsListenerEvent, new StartGpsEventArgs());
        }
      }
    }
    

    public bool StopPolling()
    {
      if (Config.GpsEnabled)
      {
        EventUtil.PublishEvent(this, StopGpsListeningEvent);
      }

      return Routing.StopPolling();
    }

    protected void CancelRouteTimer()
    {
      _rrtoutTokenSource.Cancel();
    }

    /// <summary>
    /// Saves the current driver every time, even when restore is refused, so the next check
    /// compares against this login.
    /// </summary>
    public void RestoreRoute()
    {
      var deviceInfo = Container.Resolve<IDeviceInfo>();
      var restoreRoute = OkToRestoreRoute(deviceInfo);
      SaveDriverInfo(deviceInfo);

      if (restoreRoute)
      {
        var route = Routing.RestoreRoute();
        if (route != null)
        {
          // send glympse tickets if glympse is not disabled and notification is enabled
          if (Config.GlympseEnableNotificationOnRouteReceive)
          {
            route.ServicedTrip.Stops.ForEach(s =>
            {
              Container.Resolve<IGlympseService>().SendTicket(s);
            });
          }

          // In 2020 mode, polling resumes only while the start depot has not been arrived at.
          if (!Config.Is2020Mode || route.ServicedTrip.StartDepot?.Status != RoutingStatus.ARRIVE)
            StartPolling();
        }
      }
    }

    /// <summary>
    /// A route is restored only for the same driver as the last login, compared ignoring case. In
    /// 2020 mode the center key must also match exactly. An empty key is allowed only in demo mode
    /// and then only matches a stored empty key.
    /// </summary>
    private bool OkToRestoreRoute(IDeviceInfo deviceInfo)
    {
      bool restoreRoute = !string.IsNullOrEmpty(deviceInfo.DriverId);
      
      if (restoreRoute)
      {      
        var driverId = GetLastLoggedDriverId();
        // With no stored driver the result is an empty string, which never equals a non-empty
        // driver id.
        restoreRoute = deviceInfo.DriverId.Equals(driverId, StringComparison.InvariantCultureIgnoreCase);

        if (restoreRoute && Config.Is2020Mode == true)
        {
          restoreRoute = !string.IsNullOrEmpty(deviceInfo.CenterKey) || (Config.IsDemoMode && string.IsNullOrEmpty(deviceInfo.CenterKey));
          if (restoreRoute)
          {
            var centerKey = GetLastCenterKey();
            restoreRoute = string.Equals(deviceInfo.CenterKey, centerKey);
          }
        }
      }
      return restoreRoute;
    }

    public void AbandonRoute()
    {
      Routing.AbandonRoute();
      EventUtil.PublishEvent(this, StopGpsListeningEvent);
    }

    public void SendDriverReadAckMessage()
    {
      var route = Container.ResolveOrNull<IRoute>();
      if (route != null)
      {
        var builder = new SimpleRequestBuilder(Container);
        var message =
          builder.BuildAckRequest(route, eAckFCodes.ReadRoute); // 3TL21 (or 3TL34) ACKNOWLEDGEMENT ROUTE\MESSAGE WAS READ

        Comm.SendMessage(message);
      }
    }

    public void SendDeviceReceiveTextMessageAckMessage(string wGlnGuid, string key)
    {
      var route = Container.ResolveOrNull<IRoute>();
      if (route != null)
      {
        var builder = new SimpleRequestBuilder(Container);
        var message =
          builder.BuildAckRequest(route, eAckFCodes.ReceivedMessage); // 3TL21 - MESSAGE (TEXT) WAS RECEIVED

        // The GUID is sent both as wGlnGUID and as extDocKey.
        message.wGlnGUID = wGlnGuid;
        message.extDocKey = wGlnGuid;
        message.MessageKey = key;

        Comm.SendMessage(message);
      }
    }

    public void SendDriverReadTextMessageAckMessage(string wGlnGuid, string key)
    {
      // This is built directly rather than through the builder, and it is sent even when no route
      // is registered, with RouteId null.
      var request = new AckRequest
      {
        RouteId = Resolver.Resolve<IRoute>()?.RouteId,
        FCode = ((int)eAckFCodes.ReadMessage).ToString(), // 3TL23 - MESSAGE WAS READ BY DRIVER
        wGlnGUID = wGlnGuid,
        extDocKey = wGlnGuid,
        MessageKey = key
      };

      Comm.SendMessage(request);
    }

    public void SaveDriverInfo(IDeviceInfo deviceInfo)
    {
      // The table is cleared first, so at most one logged driver row exists. A null deviceInfo
      // just clears it.
      DbService.DeleteAll<LoggedDriverEntity>();

      if (deviceInfo != null)
      {
        var loggedDriver = new LoggedDriverEntity
        {
          DriverId = deviceInfo.DriverId,
          DriverName = deviceInfo.DriverName,
          CenterKey = deviceInfo.CenterKey
        };

        loggedDriver.LoginDate = DateTime.UtcNow;
        DbService.InsertOrReplace(loggedDriver);
      }
    }

    public string GetLastLoggedDriverId()
    {
      var loggedDriver = GetLoggedDriverEntity();
      return loggedDriver == null ? string.Empty : loggedDriver.DriverId;
    }

    public string GetLastLoggedDriverName()
    {
      var loggedDriver = GetLoggedDriverEntity();
      return loggedDriver == null ? string.Empty : loggedDriver.DriverName;
    }

    public string GetLastCenterKey()
    {
      var loggedDriver = GetLoggedDriverEntity();
      return loggedDriver == null ? string.Empty : loggedDriver.CenterKey;
    }

    private LoggedDriverEntity GetLoggedDriverEntity()
    {
      var result = DbService.Query<LoggedDriverEntity>("SELECT * FROM DriverInfo").ToList();
      // The query carries no ordering; it relies on the single-row rule kept by SaveDriverInfo.
      return (result.Any()) ? result.First() : null;
    }

    /// <summary>
    /// Only in 2020 mode: true when no route is in service, or when the driver or center key
    /// differs from the stored one, or either stored value is empty.
    /// </summary>
    public bool AdminSyncRequired
    {
      get
      {
        bool adminSyncRequired = false;
        if (Config.Is2020Mode)
        {
          adminSyncRequired = !Routing.IsRouteInService;
          if (!adminSyncRequired)
          {
            adminSyncRequired = LastValueNotEqual(GetLastLoggedDriverId(), DeviceInfo.DriverId);
            if (!adminSyncRequired)
            {
              adminSyncRequired = LastValueNotEqual(GetLastCenterKey(), DeviceInfo.CenterKey);
            }
          }
        }
        return adminSyncRequired;
      }
    }

    private bool LastValueNotEqual(string lastValue, string value)
    {
      return (string.IsNullOrEmpty(lastValue) || (!string.Equals(lastValue, value)));
    }
    #endregion

    private void SendRouteRequest()
    {
      // The timer starts before the request is sent, so even a reply that comes back at once will
      // cancel it.
      StartRouteRequestTimer(false);
      Routing.RequestRoute();
    }
  }
}
