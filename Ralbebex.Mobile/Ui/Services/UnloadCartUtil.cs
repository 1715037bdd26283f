/*
 * Manages an unload-cart group on the current route's serviced trip, made up of stops flagged
 * IsUnloadCartMember. No list is kept: the group is rebuilt from the resolved route on each
 * access, and an empty list comes back when no route resolves. Creating a group flags and saves
 * each stop; dismissing or completing clears the flags and publishes UnloadCartCompleted.
 * Completing also stamps stops that have a final status with one new group id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Ui.Helpers;
using Unity;
using Ralbebex.Mobile.Ui.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt.SimpleEventBroker;

namespace Ralbebex.Mobile.Ui.Services
{
  public class UnloadCartUtil : ServiceUtil, ICartUtil
  {
    [Publishes("UnloadCartCompleted")]
    public event EventHandler OnUnloadCartCompleted;
    [Dependency]
    public IEventUtil EventUtil { get; set; }

        public UnloadCartUtil()
        {
            // Registers this instance as the singleton, so later resolves return it.
            Resolver.RegisterSingleton(this);
        }

    public List<Stop> GetCompletedStops()
    {
      return UnloadCartGroup?.Where(s => s.Status == RoutingStatus.COMPLETE).OrderBy(s => s.Sequence).ToList() ?? new List<Stop>();
    }

    public List<Stop> UnloadCartGroup
    {
      get
      {
        var route = Resolver.Resolve<IRoute>();
        List<Stop> stops = route?.ServicedTrip.Stops.Where(s => s.IsUnloadCartMember).ToList();

        return stops ?? new List<Stop>();
      }
    }

    public bool IsGroupCreated
    {
      get { return UnloadCartGroup.Any(); }
    }

    private void SetStopGroupMember(Stop stop, bool isMember = true, string completedGroupId = null)
    {
      stop.IsUnloadCartMember = isMember;
      // The group id is written only to stops with a final status; other stops keep their current
      // id, and dismissing writes null to final-status stops.
      if(stop.HasFinalStatus)
      {
        stop.UnloadCartGroupId = completedGroupId;
      }
      Routing.SaveStop(stop);
    }

    public void CreateGroup(List<Stop> stops)
    {
      stops.ForEach(stop => SetStopGroupMember(stop));
    }

    void OnGroupComplete()
    {
      EventUtil.PublishEvent(this, OnUnloadCartCompleted);
    }


    public void DismissGroup()
    {
      UnloadCartGroup?.ForEach(stop => SetStopGroupMember(stop, false));
      OnGroupComplete();
    }

    public void CompleteGroup(Stop lastStop)
    {

      // One id is shared by every final-status stop of the completed group.
      var groupId = Guid.NewGuid().ToString();

      UnloadCartGroup?.ForEach(stop => SetStopGroupMember(stop, false, groupId));
      OnGroupComplete();
    }

    internal bool IsTheLastStop(Stop stop)
    {
      if(IsGroupCreated)
      {
        // Checks every other member; if the stop is the only member, All over an empty set yields
        // true.
        return UnloadCartGroup?.Where(s => s.StopId != stop.StopId).All(s => s.HasFinalStatus) ?? false;
      }

      return false;
    }

    internal bool IsStarted
    {
      get
      {
        return UnloadCartGroup?.Any(s => s.Status == RoutingStatus.COMPLETE) ?? false;
      }
    }

    internal void AddStopToGroup(Stop stop)
    {
      if(IsGroupCreated && !stop.IsUnloadCartMember)
      {
        SetStopGroupMember(stop);
      }
    }


    public bool OkToCreateGroup(List<Stop> stops)
    {
      var loadCartUtil = Resolver.Resolve<LoadCartUtil>();
      return stops != null && stops.Any() && Config.UnloadCartEnabled && !IsGroupCreated && !loadCartUtil.IsGroupCreated &&
          stops.All(s => s.IsCustomerStop && IsSuitableForCartGroup(s)) &&
          Resolver.Resolve<IRoute>()?.ServicedTrip.Stops.Any(s => s.InProgress) == false;
    }

    public bool IsSuitableForCartGroup(Stop stop)
    {
      return stop.IsCustomerStop &&
          !stop.IsUnloadCartMember && (stop.Status == RoutingStatus.PENDING || stop.Status == RoutingStatus.ENROUTE);
    }
  }
}
