/*
 * Prepares a stop-grouping screen. LoadData takes the route's selected stop as the target and asks
 * a lazily created GroupStopsUtil for candidate stops, using an empty list when it returns null.
 * OnDone then passes the target and the user's chosen stops to the routing service, which is
 * resolved at call time. LoadData must run before OnDone, or TargetStop is still null.
 */
using GARVEVEX.Foundation.Core.UnityExt;
using Ralbebex.Mobile.Ui.Helpers;
using Ralbebex.Mobile.Ui.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;
using Unity;
using Ralbebex.Mobile.Routing.Interfaces;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;

namespace Ralbebex.Mobile.Ui.ViewModels
{
    public class GroupStopsViewModel : MlxViewModel
    {
        private GroupStopsUtil _groupStopsUtil;

        [Dependency]
        public IRoute Route { get; set; }

        public List<Stop> CandidateStops { get; set; }

        public Stop TargetStop { get; set; }

        protected GroupStopsUtil GroupStopsUtil
        {
            get { return _groupStopsUtil ?? (_groupStopsUtil = new GroupStopsUtil()); }
        }

        public void LoadData()
        {
            TargetStop = Route.SelectedStop;
            var temp = GroupStopsUtil.GetCandidateStops(TargetStop);
            CandidateStops = temp ?? new List<Stop>();
        }

        public async Task OnDone(List<Stop> selectedStops)
        {
            await Resolver.Resolve<IRoutingService>().GroupStops(TargetStop, selectedStops);
        }
    }
}
