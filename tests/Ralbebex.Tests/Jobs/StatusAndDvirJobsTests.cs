using System;
using System.IO;
using System.Linq;
using Xunit;

namespace Ralbebex.Tests.Jobs
{
    static class Dvir
    {
        /// <summary>The shipped DVSC assets' forms, last inspections and reviews, for the demo driver.</summary>
        public static void Assets(string demo)
        {
            foreach (var asset in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Demo", "19696919dvsc"), "*_*"))
                File.Copy(asset, Path.Combine(demo, Path.GetFileName(asset)));
        }
    }

    public class DvirTests
    {
        static readonly byte[] OnePixelPng = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR4nGP4z8AAAAMBAQDJ/pLvAAAAAElFTkSuQmCC");
        const string StartOnTruck1 = "pick 1\npick 1\ntap Add\ntype Asset TRUCK1\ntap Submit\nwait 4\ntap Start\nwait 1\n";

        /// <summary>
        /// Safety check, pre-trip, TRUCK1; the Mirrors' previous defect; Horn good, Mirrors a
        /// defect with a note and the photos; the next zone; the summary signed and completed.
        /// </summary>
        static string PreTripCheck(params string[] photos) => StartOnTruck1
            + "type Odometer 121000\ntap 2:warning_last.png\nwait 1\ntap OK\nwait 1\ntap 1:empty.png\ntap 2:empty.png\ntap 2:good.png\nwait 3\n"
            + "tap 2:note.png\ntype Driver notes Mirror cracked\n" + string.Concat(photos.Select(photo => $"tap CameraPlus.png\ntype file {photo}\nanswer Use\nwait 1\n")) + "tap Save\nwait 3\n"
            + "tap ic_action_next_item_white.png\nwait 1\ntap 1:empty.png\nwait 3\ntap ic_action_next_item_white.png\nwait 1\n"
            + "tap Sign\ntype Demo Driver\nanswer Save\nwait 1\ntap Accept signature\nwait 1\ntap Complete\nwait 4";

        [Fact]
        public void APreTripCheckRecordsADefectWithItsPhotoIsSignedAndSent()
        {
            var photo = Path.Combine(Directory.CreateTempSubdirectory("dvir").FullName, "defect.png");
            File.WriteAllBytes(photo, OnePixelPng);

            var (output, sent) = DemoDriver.Run("appMode=\"DVSC\"", PreTripCheck(photo) + "\nshow", demoFiles: Dvir.Assets);

            Assert.Contains("Left mirror scratched", output);
            Assert.Matches(@"(?m)^1\.  \[1:delete.png\]", output);
            Assert.Contains("== Vehicle inspection ==", DemoDriver.Last(output));
            Assert.Matches("<InspectionPoint Name=\"Mirrors\" ID=\"2\" CurrentState=\"DEFECT\" DriverNotes=\"Mirror cracked\" Active=\"true\"><DefectImages><DefectImage ImageTid=", sent);
            Assert.Contains("<UserSignatureTid ImageTid=", sent);
        }

        [Fact]
        public void APhotoTheCameraLeftEmptyDoesNotStopTheNextPhotoBeingKept()
        {
            var dir = Directory.CreateTempSubdirectory("dvir").FullName;
            var empty = Path.Combine(dir, "empty.jpg");
            File.WriteAllBytes(empty, new byte[0]);
            var photo = Path.Combine(dir, "defect.png");
            File.WriteAllBytes(photo, OnePixelPng);

            // The check above, with an empty picture taken before the defect's photo.
            var (_, sent) = DemoDriver.Run("appMode=\"DVSC\"", PreTripCheck(empty, photo), demoFiles: Dvir.Assets);

            Assert.Contains("<DefectImage ImageTid=", sent);
        }

        [Fact]
        public void ASecondTruckIsRefusedByTheOneTruckRule()
        {
            var (output, _) = DemoDriver.Run("appMode=\"DVSC\"", "pick 1\npick 1\ntap Add\ntype Asset TRUCK1\ntap Submit\nwait 4\ntap Add\ntype Asset TRUCK2\ntap Submit\nwait 4\nshow",
                demoFiles: demo =>
                {
                    Dvir.Assets(demo);
                    foreach (var file in new[] { "AssetId", "Lifecycle" })
                        File.WriteAllText(Path.Combine(demo, file + "_TRUCK2.xml"), File.ReadAllText(Path.Combine(demo, file + "_TRUCK1.xml")).Replace("TRUCK1", "TRUCK2"));
                });

            Assert.Contains("Select exactly one truck.", DemoDriver.Last(output));
        }

        [Fact]
        public void AScanBeforeAnyScanImageIsTappedLeavesTheInspectionOpen()
        {
            var (output, _) = DemoDriver.Run("appMode=\"DVSC\"", StartOnTruck1 + "scan Z1\nshow", demoFiles: Dvir.Assets);

            Assert.Contains("== Inspection zone ==", DemoDriver.Last(output));
        }
    }

    public class DvirRepairReviewTests
    {
        [Fact]
        public void TheDriverConfirmsATrailersRepairedCriticalDefectBeforeItIsInspected()
        {
            var (output, _) = DemoDriver.Run("appMode=\"DVSC\"", "pick 1\npick 1\ntap Add\ntype Asset TRAILER1\ntap Submit\nwait 5\ntap empty.png\ntap good.png\ntap bad.png\nshow\ntap empty.png\nwait 3\ntap Continue\nwait 5\nshow", demoFiles: Dvir.Assets);

            Assert.Contains("Complete all safety checks: 0 of 1 done.", output);
            Assert.Matches(@"TRAILER1\n(\[\]\n)*\[delete.png\]\nAdd a truck\.", DemoDriver.Last(output));
        }
    }

    public class StatusPagesTests
    {
        [Fact]
        public void TheGpsCommAboutAndDemoConfigPagesShowAndKeepWhatTheDriverSets()
        {
            // GPS status with a fix; comm status; About tapped 7 times asks for the developer PIN;
            // demo config: auto arrive at customer stops switched on, then the geofence options.
            var (output, _) = DemoDriver.Run("appMode=\"DELIVERY\"", "pick 2\ngps 45.5 -73.6\nwait 2\nshow\nback\nwait 2\npick 3\nback\nwait 2\npick 4\n"
                + string.Concat(Enumerable.Repeat("tap MobileLink X\n", 7)) + "answer OK 1234\nback\ntap More\npick 1\npick 1\ntap Done\ntap More\npick 1\ntap Geofence\nshow");

            Assert.Matches(@"(?m)^Latitude\n45\.500000\nLongitude\n-73\.600000", output);
            Assert.Matches(@"(?m)^== Communication ==\nEnvironment\n.*\nNetwork\nAvailable", output);
            Assert.Contains("The developer PIN is not correct.", output);
            Assert.Contains("Turn off the GPS to send a test geofence event.", DemoDriver.Last(output));
        }
    }
}
