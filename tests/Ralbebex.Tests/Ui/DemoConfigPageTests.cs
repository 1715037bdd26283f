using System;
using System.Collections.Generic;
using GARVEVEX.Foundation.AcrExt.UserDialogs;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Ui.Dialogs.XamForms;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Core.Messages;
using Ralbebex.Mobile.Core.Models;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Ui.ViewModels;
using Ralbebex.Mobile.Ui.Views;
using Unity;
using Xunit;

namespace Ralbebex.Tests.Ui
{
    [Collection("Resolver")]
    public class DemoConfigPageTests
    {
        class Page : DemoConfigPage
        {
            public Page(DemoConfigViewModel viewModel) : base(viewModel) { }
            public void Geofence() => ShowDemoModeGeofenceOptions();
        }

        /// <summary>
        /// With auto arrive on and the GPS off (as the test platform has it), the geofence button
        /// offers an en route stop with a geofence both entering and leaving it.
        /// </summary>
        [Fact]
        public void TheGeofenceButtonOffersAnEnRouteStopToEnterItsGeofence()
        {
            var container = UiTestContainer.Create();
            ((Configuration)container.Resolve<IConfiguration>()).MlConfiguration = new SyncResponseCfg { autoarrivecust = "1" };
            var route = (Route)container.Resolve<IRoute>();
            route.IsRouteInService = true;
            route.RouteStartedTime = DateTime.Now;
            route.Trip = new List<Trip> { new Trip { Stops = new List<Stop> { new Stop { Sequence = 1, Status = RoutingStatus.ENROUTE, Geofence = 200, Latitude = 40.7306m, Longitude = -73.9866m } } } };
            var sheets = new Foundation.DialogTests.ShownDialogs();
            Resolver.RegisterSingleton<IExtUserDialogService>(sheets);
            XamDialogRegistrar.RegisterXamServices();

            new Page(container.BuildUp(new DemoConfigViewModel())).Geofence();

            Assert.Contains(sheets.Sheet.Options, o => o.Text.StartsWith("Enter the geofence of stop 1"));
            Assert.Contains(sheets.Sheet.Options, o => o.Text.StartsWith("Leave the geofence of stop 1"));
        }
    }
}
