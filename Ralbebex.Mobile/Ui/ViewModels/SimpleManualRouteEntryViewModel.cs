/*
 * Backs a screen where a route name is typed in by hand. IsDoneVisible becomes true once RouteName
 * is non-empty. Done first stores the name as the only route template key in the driver options,
 * then hands the RouteSubmitRequest event to RouteUtil to move on to the page that follows route
 * selection.
 */
using Ralbebex.Mobile.Ui.Helpers;
using GARVEVEX.Foundation.Core.UnityExt.SimpleEventBroker;
using System;
using System.Collections.Generic;
using System.Text;
using Unity;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Routing.Interfaces;

namespace Ralbebex.Mobile.Ui.ViewModels
{
    public class SimpleManualRouteEntryViewModel : MlxViewModel
    {
        /// <summary>
        /// This event is published through the event broker under the name RouteSubmitRequest; it
        /// is passed to RouteUtil rather than raised here.
        /// </summary>
        [Publishes("RouteSubmitRequest")]
        public event EventHandler RouteSubmitRequestEvent;

        private string _routeName;

        public string Title => Localization.GetString("RouteManualEntry_Title");
        public string RouteNameLabel => Localization.GetString("RouteManualEntry_RouteName");

        public string RouteName
        {
            get
            {
                return _routeName;
            }
            set
            {
                if (_routeName != value)
                {
                    _routeName = value;
                    // Only IsDoneVisible is announced; RouteName itself raises no change
                    // notification.
                    OnPropertyChanged(nameof(IsDoneVisible));
                }
            }
        }

        public bool IsDoneVisible => !string.IsNullOrEmpty(RouteName);

        public void Done()
        {
            // The name is saved before navigating, so the options already hold it when the next
            // step runs.
            SaveRouteName();
            GoToPostSelectRoutePage();
        }

        private void SaveRouteName()
        {
            IDriverOptionsService driverOptionsService = Container.Resolve<IDriverOptionsService>();
            DriverOptions options = driverOptionsService.GetDriverOptions();
            // Any existing template keys are replaced by a one-element list that holds only the
            // typed name.
            options.RouteTemplateKeys = new List<string>() { RouteName };
            driverOptionsService.SaveDriverOptions(options);
        }

        private void GoToPostSelectRoutePage()
        {
            RouteUtil helper = new RouteUtil(Container);
            helper.GotoPostSelectRoutePage(this, RouteSubmitRequestEvent, false);
        }
    }
}
