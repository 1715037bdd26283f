/*
 * Adds the selected stop, job and item ids to the current-page log info, taking them from the
 * IRoute the resolver returns; nothing is added when that resolve gives null.
 */
using GARVEVEX.Foundation.Ui.Core.Services;
using GARVEVEX.Foundation.Core.Utils;
using GARVEVEX.Foundation.Core.UnityExt;
using Unity;
using Ralbebex.Mobile.Routing.Model.Interfaces;

namespace Ralbebex.Mobile.Ui.Services
{
    public class ActivePageService : CurrentPageService
    {
        protected override void AddLogInfo(LogInfoList logInfoList)
        {
            var route = Resolver.Resolve<IRoute>();

            if (route != null)
            {
                // Each id is read through a null-conditional, so a missing selection still adds
                // the key with a null value.
                logInfoList.AddInfo("StopId", route.SelectedStop?.StopId);
                logInfoList.AddInfo("JobId", route.SelectedJob?.JobId);
                logInfoList.AddInfo("ItemId", route.SelectedItem?.ItemId);
            }
        }

    }
}
