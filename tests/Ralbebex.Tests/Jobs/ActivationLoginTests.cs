using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Ralbebex.Tests.Start;
using Xunit;

namespace Ralbebex.Tests.Jobs
{
    /// <summary>
    /// Activation, login and logout as a user runs them (the host, see Start/): live against the
    /// wGLN server stand-in, which each test starts on its own data, and in demo mode.
    /// </summary>
    public class ActivationLoginTests : IDisposable
    {
        internal const string Activate = "pick 1\ntype Organisation ID 123456789\ntype Activation key KEY1\ntap Activate\n";
        readonly string data = Directory.CreateTempSubdirectory("jobs").FullName;
        internal readonly string serverData = Directory.CreateTempSubdirectory("wgln").FullName;
        internal readonly StringBuilder serverLog = new StringBuilder();
        readonly Process server;
        internal readonly string host;

        public ActivationLoginTests()
        {
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            var port = ((IPEndPoint)free.LocalEndpoint).Port.ToString();
            free.Stop();
            host = "http://127.0.0.1:" + port;
            var start = new ProcessStartInfo("dotnet") { UseShellExecute = false, RedirectStandardOutput = true };
            foreach (var arg in new[] { Path.Combine(AppContext.BaseDirectory, "WGlnServer.dll"), "--port", port, "--data", serverData })
                start.ArgumentList.Add(arg);
            server = Process.Start(start);
            var listening = new ManualResetEventSlim();
            server.OutputDataReceived += (s, e) => { lock (serverLog) serverLog.AppendLine(e.Data); listening.Set(); };
            server.BeginOutputReadLine();
            Assert.True(listening.Wait(30000), "the server did not start");
        }

        public void Dispose()
        {
            server.Kill();
            server.Dispose();
        }

        /// <summary>
        /// Runs the host (as StartTests does) with the command lines; a line "?REGEX" waits, looking
        /// again for at most a minute, until the screen shown last matches, as a user waits for the
        /// server's answer.
        /// </summary>
        internal string Run(string commands, bool live = true)
        {
            var start = new ProcessStartInfo("dotnet") { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true };
            start.ArgumentList.Add(StartTests.Host());
            start.ArgumentList.Add(data);
            if (live)
                start.Environment["RALBEBEX_ENVIRONMENT_HOST"] = host;
            var output = new StringBuilder();
            using (var app = Process.Start(start))
            {
                app.OutputDataReceived += (s, e) => { lock (output) output.AppendLine(e.Data); };
                app.BeginOutputReadLine();
                foreach (var line in (commands + "quit").Split('\n'))
                {
                    for (var look = 1; line.StartsWith("?") && look < 600; look++)
                    {
                        lock (output)
                            if (Regex.IsMatch(LastScreen(output.ToString()), line.Substring(1), RegexOptions.Multiline))
                                break;
                        if (look % 15 == 0)
                            app.StandardInput.WriteLine("show");
                        Thread.Sleep(100);
                    }
                    if (!line.StartsWith("?"))
                        app.StandardInput.WriteLine(line);
                }
                app.StandardInput.Close();
                Assert.True(app.WaitForExit(120000), "the app did not end on quit");
                app.WaitForExit();
                Assert.True(app.ExitCode == 0, output.ToString());
            }
            Assert.DoesNotContain("The app stopped", output.ToString());
            return output.ToString();
        }

        internal void Serve(string file, string text) => File.WriteAllText(Path.Combine(serverData, file), text);

        string Saved(string file) => File.ReadAllText(Path.Combine(data, "files", file));

        /// <summary>The last screen shown.</summary>
        static string LastScreen(string output) => output.Substring(Math.Max(0, output.LastIndexOf("== ", StringComparison.Ordinal)));

        [Fact]
        public void LiveActivationWithPhoneVerificationWritesTheFilesThatTheNextStartReadsToLogIn()
        {
            Serve("Cfg.xml", "<Cfg Ver=\"1\" appMode=\"DELIVERY\" phoneNumberRequired=\"1\" phoneNumberTimeoutSecs=\"120\" />");
            Serve("MasterData.xml", "<MasterData><DataSet Name=\"CannedMessages\"><Item message=\"On my way\" /></DataSet></MasterData>");
            Serve("passcode.txt", "123456");

            var activation = Run(Activate + "?^1\\. Verify phone number\npick 1\ntap Submit\n?Enter phone number\ntap United States\npick 12\ntype + 6502530000\ntap Submit\n"
                + "?passcode sent\ntap Submit\n?Enter passcode\ntype Enter the passcode sent to +1 650-253-0000 999999\ntap Submit\n?The passcode is not correct\nanswer OK\n"
                + "type Enter the passcode sent to +1 650-253-0000 123456\ntap Submit\n?^1\\. Login\n");

            Assert.Contains("Enter phone number", activation);
            Assert.Contains("Enter passcode", activation);
            Assert.Contains("The passcode is not correct.", activation);
            Assert.Matches(@"\|123456789\|DELIVERY\|.*\|\+16502530000\|", Saved("activation.txt"));
            Assert.Contains("phoneNumberRequired=\"1\"", Saved("AdminConfig.xml"));
            Assert.Contains("On my way", Saved("MasterData.xml"));
            Assert.Contains(host.Substring(7), Saved("Servers.xml"));
            Assert.Matches(@"(?m)^\d+\. Login", LastScreen(activation));

            var login = Run("pick 1\ntype Driver ID 42\ntap Login\n?Logout 42\n");

            Assert.Matches(@"(?m)^\d+\. Logout 42", LastScreen(login));
            Assert.Contains("POST /MLW/dochandler.aspx: <MLW Cmd=\"1\"", serverLog.ToString());
        }

        [Fact]
        public void LiveLoginTakesOnlyTheDriversPasswordAndLogsOut()
        {
            Serve("Cfg.xml", "<Cfg Ver=\"1\" appMode=\"DELIVERY\" loginauth=\"1\" loginpasswordminlength=\"6\" mail=\"1\" />");
            Serve("passwords.txt", "42 secret1\n");

            var output = Run(Activate + "?^1\\. Login\npick 1\ntype Driver ID 42\ntype Password abc\ntap Login\n?needs at least 6 characters\n"
                + "type Password wrong1\ntap Login\n?The password is not correct\nanswer OK\ntype Password secret1\ntap Login\n?^6\\. Logout\nwait 2\npick 6\n?^1\\. Login\nwait 4\nshow\n");

            Assert.Contains("needs at least 6 characters", output);
            // The short password is refused on the device: only the two others are posted.
            Assert.Equal(2, Regex.Matches(serverLog.ToString(), "<MLW Cmd=\"1\"").Count);
            Assert.Contains("The password is not correct.", output);
            Assert.Matches(@"(?m)^4\. Text messages", output);
            Assert.Matches(@"(?m)^6\. Logout 42", output);
            Assert.Matches(@"(?m)^1\. Login", LastScreen(output));
            // The rows refreshed after the logout keep their own text.
            Assert.Matches(@"(?m)^4\. About Version and device details", LastScreen(output));
            Assert.Contains("<MLW Cmd=\"32\"", serverLog.ToString());
        }

        [Fact]
        public void SsoLoginInTheBrowserComesBackWithATicketAndLogsOutOfTheSession()
        {
            Serve("Cfg.xml", $"<Cfg Ver=\"1\" appMode=\"DELIVERY\" ssoServiceUrl=\"{host}\" ssoDomain=\"stand-in\" />");
            Serve("sso.txt", "saml2");

            var output = Run(Activate + "?^1\\. Login\npick 1\ntype Driver ID anna\ntap Login\n?^5\\. Logout\nwait 2\npick 5\n?^1\\. Login\n");

            Assert.Matches(@"(?m)^5\. Logout anna@stand-in", output);
            Assert.Matches(@"(?m)^1\. Login", LastScreen(output));
            var log = serverLog.ToString();
            Assert.Contains("=> 302 com.ralbebex.mobilelink://login?authTicket=", log);
            Assert.Contains("<SsoLogoutResponse>", log);
        }

        [Fact]
        public void ALiveDriversTextIsSentAndTheAnswerListedAndRead()
        {
            Serve("Cfg.xml", "<Cfg Ver=\"1\" appMode=\"DELIVERY\" mail=\"1\" />");

            var output = Run(Activate + "?^1\\. Login\npick 1\ntype Driver ID 42\ntap Login\n?^4\\. Text messages\nwait 2\npick 4\n?== Text\n"
                + "type Enter message Gate code please\ntap Send\n?New message received\nanswer OK\nshow\nback\n?^4\\. Text messages 0 new messages\n");

            Assert.Matches(@"(?m)^1\. Gate code please .*Sent To: Manager\r?\n2\. Gate code please Subject: Re .*Received", output);
            Assert.Matches(@"(?m)^4\. Text messages 0 new messages", LastScreen(output)); // read once shown
            Assert.Contains("<MLW Cmd=\"25\"", serverLog.ToString());
        }

        [Fact]
        public void TheDriversLoginAndLogoutReachTheInCabXrsApp()
        {
            Serve("Cfg.xml", "<Cfg Ver=\"1\" appMode=\"DELIVERY\" xrsEnabled=\"1\" />");
            File.WriteAllText(Path.Combine(data, "device.xml"), "<device><app package=\"com.allera.ignition\" activities=\"android.intent.action.MAIN\"/></device>");

            Run(Activate + "?^1\\. Login\n");
            // The start's sync connects to the XRS app's service.
            var output = Run("?^1\\. Login\npick 1\ntype Driver ID 42\ntap Login\n?^5\\. Logout\nwait 2\npick 5\n?^1\\. Login\n");

            Assert.Contains("(com.allera.ignition) cmd=login;did=42;mode=silent", output);
            Assert.Contains("Logging in to XRS.", output);
            Assert.Contains("(com.allera.ignition) cmd=logout", output);
        }

        [Fact]
        public void DemoActivationAndLoginReachTheRouteOfTheDemoFiles()
        {
            var output = Run("pick 1\ntap Production\npick 3\ntap Activate\n?^1\\. Login\npick 1\ntype Driver ID nobody\ntap Login\n?The driver ID is not recognized\n"
                + "type Driver ID demo\ntap Login\n?^1\\. Request route\nwait 2\npick 1\n?Route received\nanswer OK\n?^1\\. R100\n", live: false);

            Assert.Contains("The driver ID is not recognized.", output);
            Assert.Matches(@"(?m)^\d+\. Logout Demo Driver \(19696919demo\)", output);
            Assert.Matches(@"(?m)^1\. R100 0 of 2 stops done", LastScreen(output));
        }

        [Fact]
        public void ADemoLoginWhoseConfigCannotBeReadFailsAndTheAppGoesOn()
        {
            // A reason with an empty break time does not read as a number.
            var (output, _) = DemoDriver.Run("appMode=\"DELIVERY\"", "show",
                "<Reasons><Reason Id=\"R1\" ReasonCategoryId=\"14\" Code=\"LUNCH\" Label=\"Lunch\" BreakTimeInMinutes=\"\" /></Reasons>");

            Assert.Contains("An internal error occurred.", DemoDriver.Last(output));
        }
    }
}
