using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Ralbebex.Tests.Start
{
    /// <summary>
    /// The app started through stubs/AndroidHost on an empty data folder: the
    /// application, the splash screen and the main activity run and the dashboard shows.
    /// </summary>
    public class StartTests
    {
        internal static string Host()
        {
            var bin = new DirectoryInfo(AppContext.BaseDirectory);
            var configuration = bin.Parent.Name;
            var root = bin;
            while (!File.Exists(Path.Combine(root.FullName, "Ralbebex.slnx")))
                root = root.Parent;
            return Path.Combine(root.FullName, "stubs", "AndroidHost", "bin", configuration, bin.Name, "AndroidHost.dll");
        }

        internal static (int ExitCode, string Output) Run(string dataFolder, string commands, bool trace = false)
        {
            var start = new ProcessStartInfo("dotnet")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
            };
            start.ArgumentList.Add(Host());
            start.ArgumentList.Add(dataFolder);
            if (trace)
                start.Environment["HOST_TRACE"] = "1"; // the host's trace comes after the screens
            using (var host = Process.Start(start))
            {
                host.StandardInput.Write(commands);
                host.StandardInput.Close();
                var error = host.StandardError.ReadToEndAsync();
                var output = host.StandardOutput.ReadToEnd();
                Assert.True(host.WaitForExit(120000), "the app did not end on quit");
                return (host.ExitCode, output + error.Result);
            }
        }

        [Fact]
        public void StartsOnAnEmptyFolderWithTheDashboardAndItsActivationItem()
        {
            var data = Directory.CreateTempSubdirectory("start").FullName;

            var (exitCode, output) = Run(data, "show\nquit\n");

            Assert.True(exitCode == 0, output);
            Assert.DoesNotContain("The app stopped", output);
            Assert.Matches(@"(?m)^\d+\. Activate", output);
            Assert.True(Directory.Exists(Path.Combine(data, "files")), output);
        }

        [Fact]
        public void StartsOnALocaleWithALanguageAndNoCountry()
        {
            var data = Directory.CreateTempSubdirectory("start").FullName;
            File.WriteAllText(Path.Combine(data, "device.xml"), "<device><language>de</language><country></country></device>");

            var (exitCode, output) = Run(data, "show\nquit\n");

            Assert.True(exitCode == 0, output);
            Assert.Matches(@"(?m)^\d+\. Activate", output);
        }

        [Fact]
        public void StartsActivatedAfterADemoActivation()
        {
            var data = Directory.CreateTempSubdirectory("start").FullName;
            var activate = Run(data, "pick 1\ntap Production\npick 3\ntap Activate\nquit\n");
            Assert.True(activate.ExitCode == 0, activate.Output);

            var (exitCode, output) = Run(data, "quit\n");

            Assert.True(exitCode == 0, output);
            Assert.Matches(@"(?m)^\d+\. Login", output);
            Assert.DoesNotMatch(@"(?m)^\d+\. Activate", output);
        }
    }
}
