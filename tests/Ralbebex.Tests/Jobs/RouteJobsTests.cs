using System;
using System.IO;
using System.Linq;
using Ralbebex.Tests.Start;
using Xunit;

namespace Ralbebex.Tests.Jobs
{
    /// <summary>
    /// The jobs run through stubs/AndroidHost: the device is activated in demo mode, the
    /// driver "jobs" logs in, and the demo files of Demo/19696919jobs in the public storage answer
    /// the app with the settings of the test. One class a job, so that the jobs run side by side.
    /// </summary>
    static class DemoDriver
    {
        const string Activate = "pick 1\ntap Production\npick 3\ntap Activate\nquit\n";
        const string Login = "pick 1\ntype Driver ID jobs\ntap Login\nwait 2\n"; // the menu takes no second tap within 2 s

        public const string Vehicles = "<RouteTemplates><RouteTemplate Id=\"R100\" Key=\"R100\" /></RouteTemplates>"
            + "<Assets><Asset Id=\"TRK1\" Key=\"TRK1\" Type=\"Truck\" /><Asset Id=\"TRK2\" Key=\"TRK2\" Type=\"Truck\" /></Assets>";

        /// <summary>The host's output, and what the app queued for the server (the demo communicator logs each message).</summary>
        public static (string Output, string Sent) Run(string settings, string commands, string extra = "", Action<string> demoFiles = null, string route = "19696919demo", string device = "", bool trace = false, bool login = true)
        {
            var data = Directory.CreateTempSubdirectory("jobs").FullName;
            File.WriteAllText(Path.Combine(data, "device.xml"), "<device>" + device + "</device>");
            // The first start wipes the storage of an app it finds new, so the files come after it.
            Assert.Equal(0, StartTests.Run(data, Activate).ExitCode);
            var demo = Directory.CreateDirectory(Path.Combine(data, "external", "Demo", "19696919jobs")).FullName;
            var shipped = Path.Combine(AppContext.BaseDirectory, "Demo", route);
            File.Copy(Path.Combine(shipped, "FD.xml"), Path.Combine(demo, "FD.xml"));
            File.Copy(Path.Combine(shipped, "Route.xml"), Path.Combine(demo, "Route.xml"));
            File.WriteAllText(Path.Combine(demo, "AdminConfig.xml"), "<wGlnResponse Type=\"1\" Res=\"9\" OrgId=\"01010101\" Name=\"Demo Driver\" TStamp=\"2024-01-02T06:00:00\">"
                + "<Cfg Ver=\"1\" TStamp=\"2024-01-02T06:00:00\" " + settings + " />" + extra + "</wGlnResponse>");
            demoFiles?.Invoke(demo);

            var (exitCode, output) = StartTests.Run(data, (login ? Login : "") + commands + "\nquit\n", trace);

            Assert.True(exitCode == 0, output);
            var sent = string.Concat(Directory.GetFiles(Path.Combine(data, "external", "Log"), "*.txt", SearchOption.AllDirectories).Select(File.ReadAllText));
            return (output, sent);
        }

        /// <summary>The screen after the last command.</summary>
        public static string Last(string output) => output.Substring(output.LastIndexOf("== ", StringComparison.Ordinal));
    }

    public class GetRouteTests
    {
        [Fact]
        public void ARouteRequestedByNameIsReceived()
        {
            var (output, sent) = DemoDriver.Run("appMode=\"DELIVERY\" manualRouteEntry=\"1\"", "pick 1\ntype Route name R100\ntap Done\nanswer OK\nshow");

            Assert.Contains("A new route was received.", output);
            Assert.Matches(@"(?m)^1\. R100", DemoDriver.Last(output));
            Assert.Contains("<MLW Cmd=\"2\"", sent);
        }

        [Fact]
        public void InTheTwentyTwentyModeTheEnhancedEntryOpensTheManualEntryPageWithTransfer()
        {
            var (output, _) = DemoDriver.Run("appMode=\"T2020\" routeentryoption=\"3\"",
                "pick 1\npick 1\ntap Done\ntype Route name R100\ntap Done\nanswer OK\nshow", DemoDriver.Vehicles);

            Assert.Contains("[Transfer route]", output);
            Assert.Matches(@"(?m)^1\. R100", DemoDriver.Last(output));
        }
    }

    public class VehicleTests
    {
        [Fact]
        public void InTheTwentyTwentyModeTheVehicleAndTripDateAreChosenThenTheVehicleChanged()
        {
            var day = DateTime.Today.AddDays(-3).ToString("yyyy-MM-dd");
            var (output, sent) = DemoDriver.Run("appMode=\"T2020\" routeentryoption=\"1\" tripdate=\"true\"",
                $"pick 1\npick 1\ntap Done\npick 1\ntap Done\ntype Date of the trip {day}\ntap Done\nanswer OK\ntap More\npick 4\npick 2\ntap Done\nshow", DemoDriver.Vehicles);

            Assert.Contains("== Vehicle select ==", output);
            Assert.Matches($@"== Trip date ==\r?\nDate of the trip\r?\n<date: {day}>", output);
            Assert.Matches($"<MLW Cmd=\"2\"[^>]* TripDate=\"{day}\"", sent);
            Assert.Contains("== Vehicle change ==", output);
            Assert.Matches(@"(?m)^1\. R100", DemoDriver.Last(output));
            Assert.Contains("<MLW Cmd=\"303\"", sent);
        }

        [Fact]
        public void AnEmptyVehicleIdIsRefusedAndTheRoutesTruckThenOpensTheStops()
        {
            var (output, _) = DemoDriver.Run("appMode=\"DELIVERY\" validateVehicle=\"1\"",
                "pick 1\nanswer OK\nwait 2\npick 1\ntap Submit\nwait 2\ntype Vehicle ID TRK1\ntap Submit\nwait 2\nshow",
                demoFiles: demo => File.WriteAllText(Path.Combine(demo, "Route.xml"), File.ReadAllText(Path.Combine(demo, "Route.xml")).Replace("DId=\"demo\"", "DId=\"demo\" TruckId=\"TRK1\"")));

            Assert.Contains("Enter vehicle ID", output);
            Assert.Matches(@"(?m)^1\. Corner Market \| Pending", DemoDriver.Last(output));
        }
    }

    public class ScanRouteTests
    {
        [Fact]
        public void ScannedJobsAreValidatedAndSubmittedInTheOrderSetAndTheRouteComes()
        {
            var (output, sent) = DemoDriver.Run("appMode=\"DELIVERY\" scanOrdersToBuildRoute=\"1\"",
                "pick 1\nscan J1\nscan J2\ntap 2:Move up\ntap Validate jobs\ntap Done\nscan TRK1\ntap Submit\nanswer Yes\nanswer OK\nshow");

            // J2, moved up, keeps its place after the validation and goes first in both requests.
            Assert.Matches(@"(?m)^1\. J2 \| Validated", output);
            Assert.Matches("<MLW Cmd=\"201\".*<Job Key=\"J2\" /><Job Key=\"J1\" />[\\s\\S]*<MLW Cmd=\"200\".*<Job Key=\"J2\" /><Job Key=\"J1\" />", sent);
            Assert.Matches(@"(?m)^1\. R100", DemoDriver.Last(output));
        }

        [Fact]
        public void SubmittingTheVehiclePageEmptyAsksWhetherToGoOnWithoutAVehicle()
        {
            var (output, _) = DemoDriver.Run("appMode=\"DELIVERY\" scanOrdersToBuildRoute=\"1\"",
                "pick 1\nscan J1\ntap Validate jobs\ntap Done\ntap Submit\nshow");

            Assert.Contains("No vehicle ID was entered. Go on without a vehicle?", DemoDriver.Last(output));
        }
    }

    public class WorkRouteTests
    {
        [Fact]
        public void InTheTwentyTwentyModeTheStopsOpenOnceTheStartDepotIsDone()
        {
            var (output, sent) = DemoDriver.Run("appMode=\"T2020\" routeentryoption=\"1\"",
                "pick 1\npick 1\ntap Done\npick 1\ntap Done\nanswer OK\nwait 2\npick 1\ntap 1:Start trip\ntap 1:Enroute\ntap 1:Arrived\ntap 1:Complete\nshow", DemoDriver.Vehicles);

            Assert.Matches(@"(?m)^2\. Corner Market \| Pending(?!.*Enroute).*$", output);
            Assert.Matches(@"(?m)^1\. Central Depot \(Start depot\) \| Complete", DemoDriver.Last(output));
            Assert.Matches(@"(?m)^2\. Corner Market \| Pending  \[2:Enroute\]", DemoDriver.Last(output));
            Assert.Contains("<MLW Cmd=\"11\"", sent);
        }

        [Fact]
        public void AnUnplannedCustomerStopWithAJobIsAddedToTheRoute()
        {
            var (output, sent) = DemoDriver.Run("appMode=\"DELIVERY\" eaus=\"1\"",
                "pick 1\nanswer OK\nwait 2\npick 1\ntap Start trip\ngps 40.7128 -74.0060\ntap Add stop\npick 1\ntype Name Bob Shop\ntap Add job\n"
                + "tap UnplannedCustomerStop\npick 1\ntype Item name Widget\ntype Key W1\ntap Add\nwait 1\ntap Done\nwait 1\ntap Done\npick 2\nwait 1\nshow");

            Assert.Matches(@"(?m)^3\. Bob Shop \| Pending", DemoDriver.Last(output));
            Assert.Contains("<MLW Cmd=\"48\"", sent);
        }

        [Fact]
        public void AClearedRequiredFieldHoldsBackTheUnplannedStop()
        {
            var (output, _) = DemoDriver.Run("appMode=\"DELIVERY\" eaus=\"1\"",
                "pick 1\nanswer OK\nwait 2\npick 1\ntap Start trip\ngps 40.7128 -74.0060\ntap Add stop\npick 1\ntap Add job\n"
                + "type Item name Widget\ntype Key W1\ntap Add\nwait 1\ntap Done\nwait 1\ntype Name Bob Shop\ntype Name\nshow");

            // The name typed first and then cleared counts as not given, so the stop offers no Done.
            var last = DemoDriver.Last(output);
            Assert.Matches(@"== Unplanned customer ==[^=]*<Name: >[^=]*Jobs: 1", last);
            Assert.DoesNotContain("[Done]", last);
        }

        [Fact]
        public void AMissedStopIsRevisitedAsAPendingCopyWithItsJobPendingAgain()
        {
            var (output, sent) = DemoDriver.Run("appMode=\"DELIVERY\" missop=\"3\" erv=\"1\"",
                "pick 1\nanswer OK\nwait 2\npick 1\ntap Start trip\ntap 1:Missed\nanswer Yes\nwait 1\ntap 1:Revisit\nwait 1\npick 2\nwait 2\nshow");

            Assert.Matches(@"(?m)^1\. Corner Market \| Missed[\s\S]*^3\. Corner Market.* \| Pending", DemoDriver.Last(output));
            Assert.Matches("<MLW Cmd=\"48\".*<Job Action=\"Add\"[^>]* JobId=\"J1\"[^>]* Status=\"1\"><Item [^>]*Status=\"1\"", sent);
        }

        /// <summary>From the main menu with a route, the route summary's ADR section.</summary>
        const string AdrSummary = "tap More\nwait 1\npick 3\nwait 1\ntap ADR\nshow";

        [Fact]
        public void TheRouteSummaryOfARouteWithDangerousGoodsShowsItsAdrSection()
        {
            var (output, _) = DemoDriver.Run("appMode=\"DELIVERY\" adr=\"1\"", "pick 1\nanswer OK\nwait 2\npick 1\nwait 2\n" + AdrSummary,
                demoFiles: PricedStop.Route("Pcs=\"4\" />", "Pcs=\"4\"><ADR><Declaration>UN1203 Petrol, 3, II</Declaration>"
                    + "<ADRItems><ADRItem Category=\"2\" Points=\"150\" WeightKg=\"50\" /></ADRItems><TunnelCode>E</TunnelCode></ADR></Item>"));

            Assert.Matches(@"== Route summary ==\s+Route: R100\s+\[ADR\]", output);
            Assert.Matches(@"Category 2\s+150\s+50\s+Total\s+150\s+50\s+Tunnel code\s+E\s+Declarations\s+UN1203 Petrol, 3, II\s+\[Details\]", DemoDriver.Last(output));
        }

        [Fact]
        public void OnAGermanDeviceTheAdrWeightIsReadAsTheRouteSendsIt()
        {
            var (output, _) = DemoDriver.Run("appMode=\"DELIVERY\" adr=\"1\"", "pick 1\nanswer OK\nwait 2\npick 1\nwait 2\n" + AdrSummary,
                demoFiles: PricedStop.Route("Pcs=\"4\" />", "Pcs=\"4\"><ADR><ADRItems><ADRItem Category=\"2\" Points=\"150\" WeightKg=\"12.5\" /></ADRItems></ADR></Item>"),
                device: "<language>de</language><country>DE</country>");

            Assert.Matches(@"Category 2\s+150\s+13\s+Total\s+150\s+12,5\s", DemoDriver.Last(output));
        }

        [Fact]
        public void TheRouteSummaryShowsTheStrictestTunnelCodeOfTheLoad()
        {
            var (output, _) = DemoDriver.Run("appMode=\"DELIVERY\" adr=\"1\"", "pick 1\nanswer OK\nwait 2\npick 1\nwait 2\n" + AdrSummary,
                demoFiles: demo =>
                {
                    PricedStop.Route("Pcs=\"4\" />", "Pcs=\"4\"><ADR><ADRItems><ADRItem Category=\"2\" Points=\"150\" WeightKg=\"50\" /></ADRItems><TunnelCode>E</TunnelCode></ADR></Item>")(demo);
                    PricedStop.Route("Pcs=\"2\" />", "Pcs=\"2\"><ADR><ADRItems><ADRItem Category=\"2\" Points=\"30\" WeightKg=\"10\" /></ADRItems><TunnelCode>C</TunnelCode></ADR></Item>")(demo);
                });

            Assert.Matches(@"Tunnel code\s+C\s+Declarations", DemoDriver.Last(output));
        }

        [Fact]
        public void TheRouteSummaryCountsTheDangerousGoodsPickedUpForTwoOrdersWithTheSameItemId()
        {
            var (output, _) = DemoDriver.Run("appMode=\"DELIVERY\" adr=\"1\"", "pick 1\nanswer OK\nwait 2\npick 1\nwait 2\ntap Start trip\ntap 1:Enroute\ntap 1:Arrived\nwait 2\n"
                + "pick 1\nwait 2\npick 1\nwait 2\ntap 1:Complete\nwait 1\ntap Done\nwait 2\nback\nwait 2\n" + AdrSummary,
                demoFiles: demo =>
                {
                    PricedStop.Route("Pcs=\"6\">", "Pcs=\"6\"><Dependency SId=\"S5\" JId=\"P1\" />")(demo);
                    PricedStop.Route("Pcs=\"3\">", "Pcs=\"3\"><Dependency SId=\"S5\" JId=\"P2\" />")(demo);
                    PricedStop.Route("Pcs=\"4\" />", "Pcs=\"4\"><ADR><Declaration>UN1203 Petrol, 3, II</Declaration>"
                        + "<ADRItems><ADRItem Category=\"2\" Points=\"150\" WeightKg=\"50\" /></ADRItems><TunnelCode>E</TunnelCode></ADR></Item>")(demo);
                    PricedStop.Route("<Item Id=\"I3\" Key=\"I3\" IKey=\"SKU-300\" Name=\"Coffee beans\" Status=\"1\" Pcs=\"3\" />", "<Item Id=\"I1\" Key=\"I1\" IKey=\"SKU-300\" Name=\"Coffee beans\" Status=\"1\" Pcs=\"3\">"
                        + "<ADR><ADRItems><ADRItem Category=\"2\" Points=\"30\" WeightKg=\"10\" /></ADRItems><TunnelCode>C</TunnelCode></ADR></Item>")(demo);
                    PricedStop.Route("<Stop Id=\"S1\"", "<Stop Id=\"S5\" Name=\"Supplier\" Seq=\"1\" Type=\"2\" Status=\"1\">"
                        + "<Job Id=\"P1\" JKey=\"P1\" Name=\"Pickup 1001\" Type=\"2\" Status=\"1\"><Item Id=\"I1\" Key=\"I1\" IKey=\"SKU-100\" Name=\"Water 24 pack\" Status=\"1\" /></Job>"
                        + "<Job Id=\"P2\" JKey=\"P2\" Name=\"Pickup 1002\" Type=\"2\" Status=\"1\"><Item Id=\"I1\" Key=\"I1\" IKey=\"SKU-300\" Name=\"Coffee beans\" Status=\"1\" /></Job></Stop><Stop Id=\"S1\"")(demo);
                });

            // The water's pickup is done, the coffee's is not.
            Assert.Matches(@"Category 2\s+150\s+50\s+Total\s+150\s+50\s+Tunnel code\s+E\s+Declarations\s+UN1203 Petrol, 3, II\s+\[Details\]", DemoDriver.Last(output));
        }
    }

    public class MapTests
    {
        [Fact]
        public void TheMapIsHandedTheStopsWithTheirPositionsAndActualFocusesTheCurrentStop()
        {
            var (output, _) = DemoDriver.Run("appMode=\"DELIVERY\"", "pick 1\nanswer OK\nwait 2\npick 1\ntap Start trip\ntap 2:Enroute\ntap Map\nwait 1\ntap Actual\nwait 1", trace: true);

            Assert.Matches("(?m)^SCRIPT: setData\\(\\[\\{[^}]*\"name\":\"Corner Market\",\"lat\":40.7306,\"lon\":-73.9866,\"status\":\"pending\"\\},"
                + "\\{[^}]*\"name\":\"Harbor Cafe\",\"lat\":40.7033,\"lon\":-74.0170,\"status\":\"enroute\"\\}\\]", output);
            Assert.Contains("SCRIPT: focus(40.7033,-74.0170)", output);
        }
    }

    public class GroupStopsTests
    {
        [Fact]
        public void TheJobOfAGroupedStopsOwnCustomerIsUngroupedIntoAStopOfItsOwn()
        {
            var (output, sent) = DemoDriver.Run("appMode=\"T2020\" routeentryoption=\"1\" groupstops=\"3\"", PricedStop.DepotDone
                + "tap 2:check\ntap Group stops\npick 1\nwait 1\npick 1\ntap Done\nanswer OK\nwait 2\nshow\n"
                + "tap 2:check\ntap Group stops\npick 1\nwait 1\npick 2\ntap Done\nanswer OK\nwait 2\nshow", DemoDriver.Vehicles, route: "19696919t2020");

            Assert.Matches(@"(?m)^3\. Harbor Cafe \| Grouped", output);
            // The stops have no contacts; J2 leaves Corner Market for a stop at Harbor Cafe.
            Assert.Matches(@"(?m)^2\. Corner Market \| Pending[\s\S]*^4\. Harbor Cafe \| Pending", DemoDriver.Last(output));
            Assert.Matches("<MLW Cmd=\"33\"[^>]* FCode=\"1\"", sent);
        }
    }

    public class TransferStopsTests
    {
        [Fact]
        public void StopsBeamedOverNfcLeaveTheFirstRouteAndJoinTheSecond()
        {
            const string Settings = "appMode=\"T2020\" routeentryoption=\"1\" transferStops=\"1\"";
            var beam = Path.Combine(Directory.CreateTempSubdirectory("nfc").FullName, "stops.ndef");

            var (first, firstSent) = DemoDriver.Run(Settings, PricedStop.DepotDone + $"tap 3:check\ntap More\npick 5\nwait 1\nnfc {beam}\nanswer Yes\nwait 2\nshow",
                DemoDriver.Vehicles, PricedStop.Route("Harbor Cafe", "Dock Diner"), "19696919t2020", "<nfc>on</nfc>");
            var (second, secondSent) = DemoDriver.Run(Settings, PricedStop.DepotDone + $"tap More\npick 3\nwait 1\nnfc {beam}\nanswer OK\nwait 2\nanswer OK\nwait 2\nshow",
                DemoDriver.Vehicles, route: "19696919t2020", device: "<nfc>on</nfc>");

            Assert.Contains("The stops were sent. Mark them as transferred out?", first);
            Assert.Matches(@"(?m)^3\. Dock Diner \| Transferred out", DemoDriver.Last(first));
            Assert.Contains("<MLW Cmd=\"311\"", firstSent);
            Assert.Matches(@"(?m)^4\. Dock Diner \| On trip", DemoDriver.Last(second));
            Assert.Contains("<MLW Cmd=\"310\"", secondSent);
        }
    }

    public class StopReasonTests
    {
        [Fact]
        public void AnEarlyAutoArriveAsksForTheReasonItSends()
        {
            var (output, sent) = DemoDriver.Run("appMode=\"T2020\" routeentryoption=\"1\" arrearly=\"1\" autoarrivecust=\"1\" dwelltimecuststop=\"1\"",
                PricedStop.DepotDone + "tap 2:Enroute\ngps 40.7306 -73.9866\nwait 4\nshow\ntap Done\nwait 2\nshow",
                DemoDriver.Vehicles + "<Reasons><Reason Id=\"R7\" ReasonCategoryId=\"27\" Code=\"EARLY\" Label=\"Customer ready\" /></Reasons>",
                demo => DeviceRoute.Customer(demo, " PlanArr=\"2099-01-01T10:00:00\""), route: "19696919t2020");

            Assert.Matches(@"(?m)^1\. Customer ready\s+\[Find\]\s+\[Done\]", output);
            Assert.Matches(@"(?m)^2\. Corner Market \| Arrived", DemoDriver.Last(output));
            Assert.Matches("<MLW Cmd=\"7\" TStamp=\"2\\d{3}-[^>]* StopId=\"S1\" mode=\"geosensing\" ReasonId=\"R7\"", sent);
        }

        [Fact]
        public void AnEarlyAutoArriveWithNoReasonsConfiguredShowsAnEmptyReasonList()
        {
            var (output, _) = DemoDriver.Run("appMode=\"T2020\" routeentryoption=\"1\" arrearly=\"1\" autoarrivecust=\"1\" dwelltimecuststop=\"1\"",
                PricedStop.DepotDone + "tap 2:Enroute\ngps 40.7306 -73.9866\nwait 4\nshow", DemoDriver.Vehicles,
                demo => DeviceRoute.Customer(demo, " PlanArr=\"2099-01-01T10:00:00\""), route: "19696919t2020");

            Assert.Matches(@"^== MobileLink X ==\s+\[Find\]\s+\[Add note\]", DemoDriver.Last(output));
        }

        [Fact]
        public void GoingToTheFinalDepotClosesTheOpenStopsWithAReason()
        {
            var (output, sent) = DemoDriver.Run("appMode=\"T2020\" routeentryoption=\"1\" allowmissonenroute=\"1\"",
                PricedStop.DepotDone + "tap 4:Enroute\nanswer Yes\nwait 1\nshow\ntap Done\nwait 2\nshow",
                DemoDriver.Vehicles + "<Reasons><Reason Id=\"R9\" ReasonCategoryId=\"25\" Code=\"CLOSED\" Label=\"Shop closed\" /></Reasons>", route: "19696919t2020");

            Assert.Matches(@"(?m)^1\. Shop closed\s+\[Find\]\s+\[Done\]", output);
            Assert.Matches(@"(?m)^3\. Harbor Cafe \| Missed\s+4\. Central Depot \(Final depot\) \| Enroute", DemoDriver.Last(output));
            Assert.Matches("<MLW Cmd=\"9\"[^>]* StopId=\"S2\" ReasonId=\"R9\"", sent);
        }

        [Fact]
        public void AStopMissedWithItsReasonIsVoidedWithAnotherAndOpenAgain()
        {
            var (output, sent) = DemoDriver.Run("appMode=\"T2020\" routeentryoption=\"1\" missop=\"3\" enablevoidstops=\"1\"",
                PricedStop.DepotDone + "tap 2:Missed\nanswer Yes\nwait 1\nshow\ntap Done\nwait 2\ntap 2:VOID\nanswer Yes\nwait 1\nshow\ntap Done\nwait 2\nshow",
                DemoDriver.Vehicles + "<Reasons><Reason Id=\"R3\" ReasonCategoryId=\"4\" Code=\"WRONG\" Label=\"Wrong stop\" />"
                + "<Reason Id=\"R9\" ReasonCategoryId=\"25\" Code=\"CLOSED\" Label=\"Shop closed\" /></Reasons>", route: "19696919t2020");

            Assert.Matches(@"(?m)^1\. Shop closed\s+\[Find\]\s+\[Done\]", output);
            Assert.Matches(@"(?m)^1\. Wrong stop\s+\[Find\]\s+\[Done\]", output);
            Assert.Matches(@"(?m)^2\. Corner Market \| Pending", DemoDriver.Last(output));
            Assert.Matches("<MLW Cmd=\"9\"[^>]* StopId=\"S1\" ReasonId=\"R9\"", sent);
            Assert.Matches("<MLW Cmd=\"205\"[^>]* StopId=\"S1\" ReasonId=\"R3\"", sent);
        }

        [Fact]
        public void OnATripWithoutAFinalDepotAMissedStopCanBeVoided()
        {
            var (output, _) = DemoDriver.Run("appMode=\"T2020\" routeentryoption=\"1\" missop=\"3\" enablevoidstops=\"1\"",
                PricedStop.DepotDone + "tap 2:Missed\nanswer Yes\nwait 1\ntap Done\nwait 2\nshow",
                DemoDriver.Vehicles + "<Reasons><Reason Id=\"R9\" ReasonCategoryId=\"25\" Code=\"CLOSED\" Label=\"Shop closed\" /></Reasons>",
                PricedStop.Route("<Stop Id=\"S3\" Name=\"Central Depot\" Seq=\"3\" Type=\"1\" Status=\"1\" Latitude=\"40.7128\" Longitude=\"-74.0060\" />", ""), route: "19696919t2020");

            Assert.Matches(@"(?m)^2\. Corner Market \| Missed  \[2:Void\]", DemoDriver.Last(output));
        }
    }

    public class WorkStopTests
    {
        [Fact]
        public void AStopIsWorkedAndEachStatusIsQueuedForTheServer()
        {
            var (output, sent) = DemoDriver.Run("appMode=\"DELIVERY\" missop=\"3\" skipop=\"3\" pausestop=\"1\" delay=\"1\"",
                "pick 1\nanswer OK\nwait 2\npick 1\ntap Start trip\ntap 1:Enroute\ntap 1:Arrived\ntap 1:Pause\nanswer Yes\nshow\ntap 1:Resume\nanswer Yes\n"
                + "tap 1:Delayed\ntap 1:Resume\nanswer Yes\n"
                + "tap 2:Skip\nanswer Yes\ntap 1:Missed\nanswer Yes\ntap 2:Missed\nanswer Yes\ntap End trip\nanswer Yes\nwait 1\nshow");

            Assert.Matches(@"(?m)^1\. Corner Market \| Delayed .*\[1:Resume\]", output);
            // End trip asks the question that its Yes answers.
            Assert.Matches(@"End the trip\?\s+\[Yes\] \[No\]", output);
            // Pause and resume, delay and resume.
            Assert.Equal(4, System.Text.RegularExpressions.Regex.Matches(sent, "<MLW Cmd=\"41\"").Count);
            // Start trip, en route, arrive, pause and resume, skip, miss, end of trip.
            foreach (var command in new[] { "11", "6", "7", "41", "10", "9", "19" })
                Assert.Contains($"<MLW Cmd=\"{command}\"", sent);
        }

        [Fact]
        public void WithServiceTimeCapturedFromTheBeginAJobIsBegunAndThenCompleted()
        {
            var (output, sent) = DemoDriver.Run("appMode=\"DELIVERY\" captureJobServiceTime=\"2\"",
                "pick 1\nanswer OK\nwait 2\npick 1\nwait 2\ntap Start trip\ntap 1:Enroute\ntap 1:Arrived\nwait 2\npick 1\nwait 2\ntap 1:Begin\nwait 3\nshow");

            Assert.Matches(@"(?m)^1\. J1 \| Corner Market \| Begin  \[1:Complete\]", DemoDriver.Last(output));
            Assert.Contains("<MLW Cmd=\"46\"", sent);
        }

        [Fact]
        public void ADeliveryStopConfiguredToCompleteOnArrivalIsCompletedWhenTheDriverArrives()
        {
            var (output, sent) = DemoDriver.Run("appMode=\"DELIVERY\" arriveopcust=\"2\"",
                "pick 1\nanswer OK\nwait 2\npick 1\nwait 2\ntap Start trip\ntap 1:Enroute\ntap 1:Arrived\nwait 3\ntap Submit\nwait 3\nshow");

            Assert.Contains("== Delivery notes ==", output);
            Assert.Matches(@"(?m)^1\. R100 1 of 2 stops done", DemoDriver.Last(output));
            Assert.Contains("<MLW Cmd=\"8\"", sent);
        }

        [Fact]
        public void ADeliveryStopWithPendingItemsIsNotCompletedByHandUntilTheyAreDelivered()
        {
            var (output, _) = DemoDriver.Run("appMode=\"DELIVERY\" cmpop=\"6\"",
                "pick 1\nanswer OK\nwait 2\npick 1\nwait 2\ntap Start trip\ntap 1:Enroute\ntap 1:Arrived\nwait 2\ntap 1:Complete\nwait 3\nshow\n"
                + "pick 1\nwait 2\ntap 1:Complete\nwait 1\ntap 1:Complete\nwait 1\ntap Done\nwait 3\nshow");

            Assert.Matches(@"This stop cannot be completed by hand\.\s+(-- notification.*\s+)*== Stops ==\s+.*\s+1\. Corner Market \| Arrived", output);
            Assert.Contains("== Delivery notes ==", DemoDriver.Last(output));
        }
    }

    public class MissFormTests
    {
        [Fact]
        public void AMissShowsTheStopsMissFormAndSendsItsValueWithTheMiss()
        {
            var (output, sent) = DemoDriver.Run("appMode=\"DELIVERY\" missop=\"3\"", DeviceRoute.StartTrip + "tap 1:Missed\nanswer Yes\nwait 1\ntype Why Shop closed\ntap Submit\nwait 1\nshow",
                demoFiles: demo => File.WriteAllText(Path.Combine(demo, "FD.xml"), Forms.File(Forms.Field(1, "Why", "TEXT", "/")).Replace("On_Complete", "On_Miss")));

            Assert.Contains("== Delivery check ==", output);
            Assert.Matches(@"(?m)^1\. Corner Market \| Missed", DemoDriver.Last(output));
            Assert.Matches("<MLW Cmd=\"9\"[^>]* StopId=\"S1\"><FieldData [^>]*><Field FId=\"1\"[^>]* Value=\"Shop closed\"", sent);
        }
    }

    public class ScoreCardTests
    {
        [Fact]
        public void AtTheEndOfTheTripTheScoreCardShowsTheRouteForTheSsoTicketAndItsDoneLinkEndsTheTrip()
        {
            using var live = new ActivationLoginTests();
            live.Serve("Cfg.xml", $"<Cfg Ver=\"1\" appMode=\"DELIVERY\" missop=\"3\" ssoServiceUrl=\"{live.host}\" ssoDomain=\"stand-in\" geotab=\"1\" endRouteScorecardUrl=\"{live.host}/scorecard\" />");
            live.Serve("sso.txt", "saml2");
            live.Serve("Route.xml", File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data", "Route.xml")).Replace("DId=\"demo\"", "DId=\"demo\" OrgId=\"123456789\" TruckId=\"TRK1\""));

            var output = live.Run(ActivationLoginTests.Activate + "?^1\\. Login\npick 1\ntype Driver ID anna\ntap Login\n?^1\\. Request route\nwait 2\npick 1\n?Route received\nanswer OK\nwait 2\npick 1\n"
                + "tap Start trip\ntap 1:Missed\nanswer Yes\ntap 2:Missed\nanswer Yes\ntap End trip\nanswer Yes\n?\\[Done\\]\ntap Done\nwait 2\n");

            Assert.Matches(@"== Score card ==\r?\nScorecard of anna@stand-in\r?\nOrganisation 123456789, route .*, asset TRK1\r?\n.*\r?\n\[Done\]", output);
            // The trip ends once the page's Done link has closed it.
            Assert.Matches("(?s)GET [^\n]*/scorecard\\?.*<MLW Cmd=\"19\"", live.serverLog.ToString());
        }
    }
}
