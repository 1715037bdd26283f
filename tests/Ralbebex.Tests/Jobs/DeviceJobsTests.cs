using System.IO;
using Xunit;

namespace Ralbebex.Tests.Jobs
{
    /// <summary>
    /// Through the host on the demo driver (see DemoDriver): the device's Bluetooth scanner,
    /// camera, GPS, live-ETA tickets and the apps beside this one. One class a job, so that they
    /// run side by side.
    /// </summary>
    static class DeviceRoute
    {
        /// <summary>The first customer stop gets a phone number and a 200 m geofence.</summary>
        public static void Customer(string demo) => Customer(demo, "");

        public static void Customer(string demo, string more) => File.WriteAllText(Path.Combine(demo, "Route.xml"), File.ReadAllText(Path.Combine(demo, "Route.xml"))
            .Replace("CustNo=\"C1001\"", "CustNo=\"C1001\" PNum=\"5551234\" LocationType=\"1\" Geofence=\"200\" GeofenceUnits=\"Meters\"" + more));

        public const string StartTrip = "pick 1\nanswer OK\nwait 2\npick 1\ntap Start trip\n";
    }

    public class CameraScanTests
    {
        [Fact]
        public void WithoutTheCameraSdksLicenceScanReadsNothingAndTheCodeIsTyped()
        {
            var (output, _) = DemoDriver.Run("appMode=\"DELIVERY\" scanOrdersToBuildRoute=\"1\"",
                "pick 1\ntap Scan\ntap Add job\ntype J1\nanswer OK\nshow", device: "<manufacturer>Samsung</manufacturer>");

            Assert.Contains("[Scan]", output);
            Assert.Matches(@"(?m)^1\. J1 \| Pending", DemoDriver.Last(output));
        }
    }

    public class BluetoothScannerTests
    {
        [Fact]
        public void APairedScannerChosenFromTheMenuConnectsAndItsScanLandsInTheScannablePage()
        {
            var (output, _) = DemoDriver.Run("appMode=\"DELIVERY\" pairExtScanner=\"1\" scanOrdersToBuildRoute=\"1\"",
                "pick 4\nwait 1\npick 1\nwait 1\nback\nwait 2\npick 1\nwait 1\nscan J1\nwait 1\nshow",
                device: "<manufacturer>Samsung</manufacturer><bluetooth name=\"Scanner 1\"/>");

            Assert.Contains("Connected to Scanner 1", output);
            Assert.Matches(@"(?m)^1\. J1 \| Pending", DemoDriver.Last(output));
        }
    }

    public class GeosenseTests
    {
        [Fact]
        public void AFixInsideTheGeofenceArrivesTheStopAfterTheDwellTimeAtTheTimeItEntered()
        {
            var (output, sent) = DemoDriver.Run("appMode=\"DELIVERY\" autoarrivecust=\"1\" dwelltimecuststop=\"1\"",
                DeviceRoute.StartTrip + "tap 1:Enroute\ngps 40.7306 -73.9866\nwait 4\nshow", demoFiles: DeviceRoute.Customer);

            Assert.Contains("== Jobs ==", DemoDriver.Last(output));
            Assert.Matches("<MLW Cmd=\"7\" TStamp=\"2\\d{3}-[^>]* StopId=\"S1\" mode=\"geosensing\"><GPS [^>]*Latitude=\"40.7306\"", sent);
        }

        [Fact]
        public void TheMainMenuShowsTheLatestFixWhileTheRouteIsPolled()
        {
            var (output, _) = DemoDriver.Run("appMode=\"DELIVERY\"", "pick 1\nanswer OK\nwait 2\ngps 40.7306 -73.9866\nwait 4\nshow");

            Assert.Matches(@"(?m)^2\. GPS status GPS: 40\.730600, -73\.986600", DemoDriver.Last(output));
        }
    }

    public class GlympseTests
    {
        [Fact]
        public void AStopEnRouteSendsItsCustomerATicketThatEndsOnArrival()
        {
            var (_, sent) = DemoDriver.Run("appMode=\"DELIVERY\" gly=\"1\" glyurl=\"http://127.0.0.1:9\" glykey=\"K1\" glyntf=\"1\" glysms=\"@stop.pnum\" glydeptime=\"0\"",
                DeviceRoute.StartTrip + "tap 1:Enroute\nwait 3\ntap 1:Arrived\nwait 2", demoFiles: DeviceRoute.Customer);

            Assert.Contains("Glympse service: Sending ticket...[OK][stop: \"Stop id:S1", sent);
            Assert.Contains("Glympse service: Ticket expired [stop: \"S1\"]", sent);
        }
    }

    public class PlatformTests
    {
        [Fact]
        public void TheHosAppFollowsTheDriversLoginAndLogoutAndTheMainServiceShowsItsNotification()
        {
            var (output, _) = DemoDriver.Run("appMode=\"DELIVERY\" hossso=\"1\"", "show\npick 6\nwait 2",
                device: "<app package=\"com.ralbebex.smartfleet\" activities=\"android.intent.action.MAIN\"/>");

            Assert.Contains("-- notification: MobileLink X is running", output);
            Assert.Contains("(com.ralbebex.smartfleet) android.intent.action.MAIN ACTION=LOGIN DRIVER_ID=19696919jobs", output);
            Assert.Contains("(com.ralbebex.smartfleet) android.intent.action.MAIN ACTION=LOGOUT DRIVER_ID=19696919jobs", output);
        }

        [Fact]
        public void AnotherAppLogsTheDriverInAndOutByIntent()
        {
            const string Intent = "intent android.intent.action.MAIN DRIVER_ID=19696919jobs ACTION=";
            var (output, _) = DemoDriver.Run("appMode=\"DELIVERY\"", $"pick 5\nwait 3\n{Intent}LOGIN\nwait 3\nshow\n{Intent}LOGOUT\nwait 3\nshow");

            Assert.Matches(@"(?m)^5\. Logout Demo Driver[\s\S]*^1\. Login Log in with your driver ID[\s\S]*^5\. Logout Demo Driver", output);
            Assert.Matches(@"(?m)^1\. Login Log in with your driver ID", DemoDriver.Last(output));
        }

        [Fact]
        public void OnADatalogicDeviceAnotherAppLogsTheDriverInBeforeAnyPageScannedAndTheScannerReads()
        {
            var (output, _) = DemoDriver.Run("appMode=\"DELIVERY\" scanOrdersToBuildRoute=\"1\" sym_code_128=\"1\"",
                "intent android.intent.action.MAIN DRIVER_ID=19696919jobs ACTION=LOGIN\nwait 3\npick 1\nscan J1\nshow", device: "<manufacturer>Datalogic</manufacturer>", login: false);

            Assert.Matches(@"(?m)^1\. J1 \| Pending", DemoDriver.Last(output));
        }

        [Fact]
        public void AnArrivalIsBroadcastToTheAppsThatHoldTheStopStatusPermission()
        {
            var (output, _) = DemoDriver.Run("appMode=\"DELIVERY\" rifsc=\"1\"", DeviceRoute.StartTrip + "tap 1:Enroute\ntap 1:Arrived\nwait 1",
                device: "<app package=\"com.example.tms\" receivers=\"com.ralbebex.mobilelink.CUSTOMER_STOP_ARRIVE\" permissions=\"com.ralbebex.mobilelink.RECEIVE_STOP_STATUS\"/>"
                    + "<app package=\"com.example.other\" receivers=\"com.ralbebex.mobilelink.CUSTOMER_STOP_ARRIVE\"/>");

            Assert.Matches(@"\(com.example.tms\) com.ralbebex.mobilelink.CUSTOMER_STOP_ARRIVE S1_ARRIVE_\w+=content://\S+/Messages/S1_ARRIVE_", output);
            Assert.DoesNotContain("(com.example.other)", output);
        }
    }
}
