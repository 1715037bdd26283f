/*
 * Splits selected jobs out of a grouped stop. LoadData must run first, because it captures the
 * route's selected stop that OnDone later passes with the chosen jobs to the routing service.
 */
using System.Threading.Tasks;
using Ralbebex.Mobile.Routing.Interfaces;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;
using GARVEVEX.Foundation.Core.UnityExt;
using Ralbebex.Mobile.Ui.Core;
using System.Collections.Generic;
using Unity;

namespace Ralbebex.Mobile.Ui.ViewModels
{
    public class UngroupStopViewModel : MlxViewModel
    {
        [Dependency]
        public IRoute Route { get; set; }

        public Stop TargetStop { get; set; }

        public void LoadData()
        {
            // Captured once here, so a later change of Route.SelectedStop does not change which
            // stop OnDone ungroups.
            TargetStop = Route.SelectedStop;
        }

        public async Task OnDone(List<Job> selectedJobs)
        {
            var routingSvc = Container.Resolve<IRoutingService>();
            await routingSvc.UngroupStop(TargetStop, selectedJobs);
        }
    }
}
