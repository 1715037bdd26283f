using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Ralbebex.Tests.Jobs
{
    /// <summary>
    /// Through the host: field-data and summary forms on the demo driver
    /// (DemoDriver), the server's messages and the 2020 PerformLink mode against the stand-in
    /// server (ActivationLoginTests).
    /// </summary>
    static class Forms
    {
        public const string WorkStop = "pick 1\nanswer OK\nwait 2\npick 1\ntap Start trip\ntap 1:Enroute\ntap 1:Arrived\nwait 2\npick 1\ntap 1:Complete\ntap Done\n";

        public static string File(string fields, string summary = "") => "<wGlnResponse Type=\"50\" Res=\"0\"><FieldData>"
            + "<Form Name=\"Delivery check\" Level=\"1\" Action=\"On_Complete\" StopType=\"3\">" + fields + "</Form></FieldData>" + summary + "</wGlnResponse>";

        public static string Field(int id, string name, string type, string more = "") => $"<Field Id=\"{id}\" Name=\"{name}\" Type=\"{type}\" Text=\"{name}\" Sequence=\"{id}\" {more}>";

        /// <summary>The stand-in server's own data files (its route, the PerformLink records) for a test's server.</summary>
        public static void Stock(ActivationLoginTests live, params string[] files)
        {
            foreach (var file in files)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(live.serverData, file)));
                System.IO.File.Copy(Path.Combine(AppContext.BaseDirectory, "data", file), Path.Combine(live.serverData, file));
            }
        }

        /// <summary>A picture for the camera (the app takes the file away).</summary>
        public static string Picture()
        {
            var file = Path.Combine(Directory.CreateTempSubdirectory("pic").FullName, "photo.png");
            System.IO.File.Copy(Path.Combine(AppContext.BaseDirectory, "Resources", "drawable", "Icon.png"), file);
            return file;
        }
    }

    public class FieldDataFormJobTests
    {
        [Fact]
        public void EachFieldTypeIsCheckedByItsValidatorAndItsValueSentWithTheStop()
        {
            var fields = Forms.Field(1, "Intro", "LABEL", "/") + Forms.Field(2, "Notes", "TEXT", "RequiredValue=\"true\" /") + Forms.Field(3, "Boxes", "NUMERIC", "MaxVal=\"9\" /")
                + Forms.Field(4, "Weight", "DECIMAL", "/") + Forms.Field(5, "Remarks", "MEMO", "/") + Forms.Field(6, "Condition", "COMBO") + "<CValue>Good</CValue><CValue>Damaged</CValue></Field>"
                + Forms.Field(7, "Signed", "YESNO", "/") + Forms.Field(8, "When", "DATETIME", "/") + Forms.Field(9, "Seal", "SCAN", "/")
                + Forms.Field(10, "Totes", "SCAN", "Repeat=\"1\" /") + Forms.Field(11, "Photo", "IMAGE", "/") + Forms.Field(12, "Sign", "SIGNATURE", "/");

            var (output, sent) = DemoDriver.Run("appMode=\"DELIVERY\"", Forms.WorkStop + "type Boxes 12\ntap Submit\nanswer OK\nshow\n"
                + "type Notes hello\ntype Boxes 5\ntype Weight 2.5\ntype Remarks long text\ntap 1:Good\npick 2\ntap switch\ntype Seal S123\ntap FD_Add.png\ntype Totes T1\n"
                + $"tap FD_Camera.png\ntype file {Forms.Picture()}\nanswer Use\ntap FD_Sign.png\ntype Ann Lee\nanswer Save\ntap Submit\nwait 1",
                demoFiles: demo => File.WriteAllText(Path.Combine(demo, "FD.xml"), Forms.File(fields)));

            Assert.Contains("A value is required", output);
            Assert.Contains("The value must be 9 or less.", output);
            var complete = Regex.Match(sent, "<MLW Cmd=\"8\".*").Value;
            foreach (var (id, value) in new[] { (2, "hello"), (3, "5"), (4, "2.5"), (5, "long text"), (6, "Damaged"), (7, "True"), (9, "S123"), (10, "T1") })
                Assert.Matches($"FId=\"{id}\"[^>]* Value=\"{value}\"", complete);
            Assert.Matches("FId=\"8\"[^>]* Value=\"[^\"]+\"", complete);
            Assert.Equal(2, Regex.Matches(sent, "<MLW Cmd=\"70\"[^>]*><Image [^>]*FId=\"1[12]\"").Count);
        }

        [Fact]
        public void AScanFieldsScannedValueIsSentInTheScanModeAndATypedOneInTheManualMode()
        {
            var (_, sent) = DemoDriver.Run("appMode=\"DELIVERY\"", Forms.WorkStop + "wait 2\ntype Seal\nscan S123\ntype Tag T9\ntap Submit\nwait 1",
                demoFiles: demo => File.WriteAllText(Path.Combine(demo, "FD.xml"), Forms.File(Forms.Field(1, "Seal", "SCAN", "/") + Forms.Field(2, "Tag", "SCAN", "/"))));

            var complete = Regex.Match(sent, "<MLW Cmd=\"8\".*").Value;
            Assert.Matches("FId=\"1\"[^>]* Mode=\"Scan\" Value=\"S123\"", complete);
            Assert.Matches("FId=\"2\"[^>]* Mode=\"Manual\" Value=\"T9\"", complete);
        }
    }

    public class SummaryFormJobTests
    {
        [Fact]
        public void TheStopsSummaryFormShowsRouteAndFormValuesAfterItsFieldDataForm()
        {
            var summary = "<SummaryData><SummaryForm Name=\"Stop summary\" MaxColumns=\"2\" Level=\"1\" StopType=\"3\" Action=\"On_Complete\">"
                + "<SummaryField FId=\"1\" Type=\"MLROUTE\" Value=\"@stop.Name\" Line=\"1\" Column=\"1\" />"
                + "<SummaryField FId=\"2\" Type=\"FIELD DATA\" Value=\"@stop#Delivery check.Field#1\" Line=\"2\" Column=\"1\" /></SummaryForm></SummaryData>";

            var (output, sent) = DemoDriver.Run("appMode=\"DELIVERY\"", Forms.WorkStop + "type Notes hello\ntap Submit\nwait 1\nshow\ntap Submit\nwait 1",
                demoFiles: demo => File.WriteAllText(Path.Combine(demo, "FD.xml"), Forms.File(Forms.Field(1, "Notes", "TEXT", "/"), summary)));

            Assert.Matches(@"== Stop summary ==\s+Stop summary\s+Corner Market\s+hello", output);
            Assert.Matches("<MLW Cmd=\"8\".*FId=\"1\"[^>]* Value=\"hello\"", sent);
        }

        [Fact]
        public void TheStopsSummaryFormShowsTheAnswerOfTheRoutesForm()
        {
            var summary = "<SummaryData><SummaryForm Name=\"Stop summary\" MaxColumns=\"2\" Level=\"1\" StopType=\"3\" Action=\"On_Complete\">"
                + "<SummaryField FId=\"1\" Type=\"FIELD DATA\" Value=\"@route#Trip check.Field#1\" Line=\"1\" Column=\"1\" /></SummaryForm></SummaryData>";
            var trip = "<Form Name=\"Trip check\" Level=\"0\" Action=\"On_StartOfTrip\" StopType=\"99\">" + Forms.Field(1, "Seal", "TEXT", "/") + "</Form>";

            var (output, _) = DemoDriver.Run("appMode=\"DELIVERY\"", Forms.WorkStop.Replace("tap Start trip\n", "tap Start trip\ntype Seal S-77\ntap Submit\nwait 2\n") + "type Notes hello\ntap Submit\nwait 1\nshow",
                demoFiles: demo => File.WriteAllText(Path.Combine(demo, "FD.xml"), Forms.File(Forms.Field(1, "Notes", "TEXT", "/"), summary).Replace("<FieldData>", "<FieldData>" + trip)));

            Assert.Matches(@"== Stop summary ==\s+Stop summary\s+S-77", DemoDriver.Last(output));
        }
    }

    public class ServerMessagesTests
    {
        [Fact]
        public void TheStopsStatusesAndFormGoToTheServerAndItsPhotoToTheImageStore()
        {
            using var live = new ActivationLoginTests();
            Forms.Stock(live, "Route.xml");
            live.Serve("FD.xml", Forms.File(Forms.Field(1, "Notes", "TEXT", "/") + Forms.Field(2, "Photo", "IMAGE", "/")));

            live.Run(ActivationLoginTests.Activate + "?^1\\. Login\npick 1\ntype Driver ID 42\ntap Login\n?^1\\. Request route\nwait 2\npick 1\n?Route received\n"
                + Forms.WorkStop.Replace("pick 1\nanswer OK\n", "answer OK\n") + $"?== Delivery check\ntype Notes hello\ntap FD_Camera.png\ntype file {Forms.Picture()}\nanswer Use\ntap Submit\n?== Stops\nwait 2\n");

            var log = live.serverLog.ToString();
            foreach (var command in new[] { "11", "6", "7" })
                Assert.Contains($"<MLW Cmd=\"{command}\"", log);
            var tid = Regex.Match(log, "<MLW Cmd=\"8\".*FId=\"2\"[^>]* ImageTID=\"([^\"]+)\"").Groups[1].Value;
            Assert.True(File.Exists(Path.Combine(live.serverData, "uploads", tid + ".jpg")), log);
        }
    }

    public class PerformLinkTests
    {
        [Fact]
        public void TheTwentyTwentyRouteComesBySyncIsWorkedOnTheDeviceAndItsRecordsAndFormGoBack()
        {
            using var live = new ActivationLoginTests();
            live.Serve("Cfg.xml", $"<Cfg Ver=\"1\" appMode=\"T2020\" t2020serverurl=\"{live.host}\" />");
            Forms.Stock(live, "performlink/admin.xml", "performlink/route.xml", "performlink/init.xml");
            live.Serve("FD.xml", Forms.File(Forms.Field(1, "Notes", "TEXT", "/")));

            var output = live.Run(ActivationLoginTests.Activate + "?^1\\. Login\npick 1\ntype Center C1\ntype Driver ID D1\ntap Login\n?^1\\. Request route\nwait 2\npick 1\n?TRUCK1\npick 1\ntap Done\n"
                + "?Route manual entry\ntype Route name R100\ntap Done\n?Route received\nanswer OK\nwait 2\npick 1\ntap 1:Start trip\ntap 1:Enroute\ntap 1:Arrived\ntap 1:Complete\nwait 2\n"
                + "tap 2:Enroute\ntap 2:Arrived\nwait 2\npick 2\n?Case of water\ntap 1:Complete\ntap Done\n?== Delivery check\ntype Notes hello\ntap Submit\n?Stop summary\nsign\ntap Done\n"
                + "?Signee select\ntap Add contact\ntype First name Ann\ntype Last name Lee\ntap Done\n?== Stops\ntap More\npick 4\nwait 3\n");

            var log = live.serverLog.ToString();
            foreach (var sync in new[] { "admin", "route", "init" })
                Assert.Contains("POST sync/performlink " + sync, log);
            Assert.Matches(@"(?m)^1\. Case of water", output);
            // The worked stops and the stop's form go back with the update sync.
            Assert.Matches("POST sync/performlink otaviaupdate: .*<ScheduleEntries>.*<ActualStartDateTime>.*<StopWorkflowData>Notes=hello,", log);
        }
    }
}
