/*
 * Manages the load cart group, which is the set of stops on the serviced trip flagged as load cart
 * members. Membership is stored on each stop and saved through the routing service, so
 * LoadCartGroup is recomputed from the route on every read. Starting records a restore point per
 * member, opens the item list in load cart mode and publishes a started event. Discarding restores
 * each stop and removes its point, then suspends, which clears the flag and publishes a suspended
 * event.
 */
using Ralbebex.Mobile.Routing.Helpers;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Ui.Views;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using GARVEVEX.Foundation.Core.UnityExt.SimpleEventBroker;
using System.Threading.Tasks;
using Unity;
using GARVEVEX.Foundation.Ui.Controls.Utilities;
using Ralbebex.Mobile.Ui.Services;

namespace Ralbebex.Mobile.Ui.Helpers
{
    public class LoadCartUtil : ServiceUtil, ICartUtil
    {
        [Publishes("LoadingCartStarted")]
        public event EventHandler OnLoadingCartStarted;

        [Publishes("LoadingCartSuspended")]
        public event EventHandler OnLoadingCartSuspended;

        [Dependency]
        public IEventUtil EventUtil { get; set; }
        public LoadCartUtil()
        {
            // Registers this instance with the resolver as the LoadCartUtil singleton.
            Resolver.RegisterSingleton<LoadCartUtil>(this);
        }

        /// <summary>
        /// With no route, the group is an empty list.
        /// </summary>
        public List<Stop> LoadCartGroup => Resolver.Resolve<IRoute>()?.ServicedTrip.Stops.Where(s => s.IsLoadCartMember).ToList() ?? new List<Stop>();
        public bool IsGroupCreated => LoadCartGroup.Any();
        public bool IsLoadingCartStarted { get; internal set; } = false;

        void SetStopGroupMember(Stop stop, bool isMember = true)
        {
            stop.IsLoadCartMember = isMember;
            if (isMember)
            {
                Logger.Information($"Load cart -- add stop {stop.StopName} to load cart group");
            }

            // Saves the stop on every change, whether adding or removing, but only adding is
            // logged.
            Routing.SaveStop(stop);
        }

        public void CreateGroup(List<Stop> stops)
        {
            stops.ForEach((stop) =>
            {
                SetStopGroupMember(stop);
            });
        }

        public void DismissGroup()
        {
            // Clears each member's flag, then restores the stop through RestoreUtil.
            var restoreUtil = new RestoreUtil(Container);
            LoadCartGroup?.ForEach((stop) =>
            {
                SetStopGroupMember(stop, false);
                restoreUtil.RestoreStop(stop);
            });
        }

        public async Task StartLoadingCart()
        {
            IsLoadingCartStarted = true;
            RestorePointDictionary rpd = Resolver.Resolve<RestorePointDictionary>();
            LoadCartGroup.ForEach(s => rpd.Add(s, true));
            // Navigation finishes before the started event is published.
            await OpenLoadCartList();
            EventUtil.PublishEvent(this, OnLoadingCartStarted);
        }

        public void DiscardLoadingCart()
        {
            var su = Resolver.Resolve<StopUtil>();

            this.LoadCartGroup.ForEach(s =>
            {
                su.RestoreStop(s, null);
                Resolver.Resolve<RestorePointDictionary>().RemovePoint(s.Id);
            });

            SuspendLoadingCart();
        }

        public void SuspendLoadingCart()
        {
            IsLoadingCartStarted = false;
            EventUtil.PublishEvent(this, OnLoadingCartSuspended);
        }

        async Task OpenLoadCartList()
        {
            // First throws on an empty group, so a group must exist before starting.
            Resolver.Resolve<IRoute>().SelectedStop = LoadCartGroup.First();
            Resolver.Resolve<IRoute>().SelectedJob = null;

            var c = Resolver.Resolve<ItemListPage>();
            c.ViewModel.IsLoadCart = true;
            await Navigation.PushAsync(c);
        }

        internal void AddStopToGroup(Stop stop)
        {
            // Adds only to an existing group and skips stops that are already members.
            if (IsGroupCreated && !stop.IsLoadCartMember)
            {
                SetStopGroupMember(stop, true);
            }
        }

        public bool OkToCreateGroup(List<Stop> stops)
        {
            // Requires a non-empty list, the load cart feature enabled, no existing load or unload
            // cart group, and every stop suitable.
            return (stops != null && stops.Any() && Config.LoadCartEnabled && !IsGroupCreated
                && !Resolver.Resolve<UnloadCartUtil>().IsGroupCreated && stops.All(s => s.IsCustomerStop && IsSuitableForCartGroup(s)));
        }

        public bool IsSuitableForCartGroup(Stop stop)
        {
            // A suitable stop is a customer stop not yet in the group whose status is arrive,
            // complete, incomplete or started service.
            return stop.IsCustomerStop && !stop.IsLoadCartMember && (
                stop.Status == RoutingStatus.ARRIVE
                || stop.Status == RoutingStatus.COMPLETE
                || stop.Status == RoutingStatus.Incomplete
                || stop.Status == RoutingStatus.StartedService);
        }
    }
}
