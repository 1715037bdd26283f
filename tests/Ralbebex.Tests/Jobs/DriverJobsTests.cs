using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text.RegularExpressions;
using Ralbebex.Tests.CoreModel;
using Xunit;

namespace Ralbebex.Tests.Jobs
{
    /// <summary>
    /// Through the host on the demo driver of RouteJobsTests (DemoDriver); text messaging is also tested live, in ActivationLoginTests, and answered by the demo here.
    /// </summary>
    public class OdometerTests
    {
        /// <summary>The trip started at 1200, its two stops missed, and End trip asked for.</summary>
        const string EndTrip = "pick 1\nanswer OK\nwait 2\npick 1\ntap Start trip\ntype Enter the odometer 1200\ntap 1:Missed\nanswer Yes\ntap 2:Missed\nanswer Yes\n"
            + "tap End trip\nanswer Yes\n";

        [Fact]
        public void TheStartAndEndReadingsGoWithTheTripAndALowerEndReadingIsRefused()
        {
            var (output, sent) = DemoDriver.Run("appMode=\"DELIVERY\" odometer=\"110\" missop=\"3\"",
                EndTrip + "type Enter the odometer 1100\nanswer OK\ntype Enter the odometer 1250\nwait 1");

            Assert.Contains("The value must be 1200 or more.", output);
            Assert.Matches("<MLW Cmd=\"11\"[^>]* Odometer=\"1200\"", sent);
            Assert.Matches("<MLW Cmd=\"19\"[^>]* EndOdometer=\"1250\"", sent);
        }

        [Fact]
        public void AnEndReadingPastTheOdometersMaximumAsksOnceAndIsSavedOnce()
        {
            var (output, sent) = DemoDriver.Run("appMode=\"DELIVERY\" odometer=\"110\" missop=\"3\" odomaxdist=\"500\"",
                EndTrip + "type Enter the odometer 1000500\nanswer Yes\nwait 1\nshow");

            Assert.Contains("The reading is more than the odometer can show.", output);
            Assert.DoesNotContain("past the last reading", output);
            Assert.Single(Regex.Matches(sent, "<MLW Cmd=\"19\"[^>]* EndOdometer=\"1000500\""));
        }
    }

    public class OffClockTests
    {
        [Fact]
        public void ARefuelIsReportedAndABreakReasonAsksForTheMandatoryBreak()
        {
            var (output, sent) = DemoDriver.Run("appMode=\"T2020\" routeentryoption=\"1\"",
                "pick 1\npick 1\ntap Done\npick 1\ntap Done\nanswer OK\nwait 2\npick 1\ntap 1:Start trip\ntap More\npick 4\ntap Lunch\npick 2\n"
                + "type Gallons 40\ntype Miles 5000\ntap Go\ntap Go\nanswer OK\nwait 1\ntap More\npick 4\ntap Refuel\npick 1\ntap Go\nshow",
                DemoDriver.Vehicles + "<Reasons><Reason Id=\"R1\" ReasonCategoryId=\"14\" Code=\"LUNCH\" Label=\"Lunch\" BreakTimeInMinutes=\"30\" />"
                + "<Reason Id=\"R2\" ReasonCategoryId=\"14\" Code=\"FUEL\" Label=\"Refuel\" /></Reasons>");

            Assert.Matches("<MLW Cmd=\"206\"[^>]* Reason=\"R2\" Odometer=\"5000\" Fuel=\"40\"", sent);
            Assert.Contains("Take your mandatory break of 00:30:00 now?", DemoDriver.Last(output));
        }
    }

    public class DemoTextMessageTests
    {
        [Fact]
        public void TheDemoAnswersTheDriversText()
        {
            var (output, sent) = DemoDriver.Run("appMode=\"DELIVERY\" mail=\"1\"", "pick 4\ntype Enter message 1\ntap Send\nanswer OK\nshow");

            Assert.Matches(@"(?m)^2\. 1_Response Subject: Subject .*Received", DemoDriver.Last(output));
            Assert.Contains("<MLW Cmd=\"25\"", sent);
        }
    }

    public class FormulaTests
    {
        const string Forms = "<wGlnResponse Type=\"50\" Res=\"0\"><FieldData>"
            + "<Form Name=\"Market check\" Level=\"1\" Action=\"On_Enroute\" StopType=\"3\" ConditionExpression=\"@stop.CustNo = 'C1001'\"><Field Id=\"1\" Name=\"Crates\" Type=\"TEXT\" Text=\"Crates\" Sequence=\"1\" /></Form>"
            + "<Form Name=\"Cafe check\" Level=\"1\" Action=\"On_Enroute\" StopType=\"3\" ConditionExpression=\"@stop.custno = 'X' or @stop.name = 'harbor%'\"><Field Id=\"2\" Name=\"Cups\" Type=\"TEXT\" Text=\"Cups\" Sequence=\"1\" /></Form>"
            + "</FieldData></wGlnResponse>";

        [Fact]
        public void AFormulaLabelsTheStopsAndConditionsChooseTheForms()
        {
            var (output, _) = DemoDriver.Run("appMode=\"DELIVERY\" stopCellLine1=\"=@StopName + ' / ' + count(@Jobs.Items)\"",
                "pick 1\nanswer OK\nwait 2\npick 1\ntap Start trip\ntap 2:Enroute\nwait 2\nshow", demoFiles: demo => File.WriteAllText(Path.Combine(demo, "FD.xml"), Forms));

            Assert.Matches(@"(?m)^1\. Corner Market / 2 \|", output);
            Assert.Contains("== Cafe check ==", DemoDriver.Last(output));
            Assert.DoesNotContain("Market check", output);
        }
    }

    public class FieldDecryptionTests
    {
        [Fact]
        public void EncryptedStopFieldsShowDecryptedWithTheKeysFromTheKeyService()
        {
            var cert = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".pfx");
            using (var rsa = RSA.Create(2048))
                File.WriteAllBytes(cert, new CertificateRequest("CN=driver", rsa, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1)
                    .CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddDays(1)).Export(X509ContentType.Pfx, "pw"));
            var requests = new List<string>();
            using (FieldEncryptionTests.KeyService(requests, out var url))
            {
                var (output, _) = DemoDriver.Run($"appMode=\"DELIVERY\" fieldEncryptServiceUrl=\"{url}\" fieldEncryptClientCert=\"{cert}\" fieldEncryptPassword=\"pw\"",
                    "pick 1\nanswer OK\nwait 4\npick 1\nshow", demoFiles: demo => File.WriteAllText(Path.Combine(demo, "Route.xml"), File.ReadAllText(Path.Combine(demo, "Route.xml"))
                        .Replace("\"Corner Market\"", "\"" + FieldEncryptionTests.Encrypt(7, FieldEncryptionTests.Key7, "Secret Market") + "\"")
                        .Replace("\"Harbor Cafe\"", "\"" + FieldEncryptionTests.Encrypt(9, FieldEncryptionTests.Key7, "Secret Cafe") + "\"")));

                // The two keys are fetched side by side on the one client-certificate handler, which is set up before either is sent.
                Assert.Matches(@"(?m)^1\. Secret Market \| Pending\s+2\. Secret Cafe \| Pending", DemoDriver.Last(output));
                Assert.DoesNotContain("Decryption failed", output);
                Assert.DoesNotContain("could not be decrypted", output);
                Assert.Equal(new[] { "7 Basic", "9 Basic" }, requests.Select(r => r.Substring(0, 7)).OrderBy(r => r));
            }
        }
    }
}
