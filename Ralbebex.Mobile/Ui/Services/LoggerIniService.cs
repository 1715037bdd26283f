/*
 * Writes a small preferences file in INI form to the public storage path. The file holds the
 * signed-in user, the center and, when known, the route with a sync timestamp. WriteIniFile builds
 * the whole text in memory with CRLF line endings and hands it to SaveToIniFile, which works out
 * and caches the file path on first use and writes all the text in one call.
 */
using System;
using System.IO;
using System.Text;
using GARVEVEX.Foundation.Core.Interfaces;
using Unity;
using Ralbebex.Mobile.Communication.Interfaces;

namespace Ralbebex.Mobile.Ui.Services
{
    class LoggerIniService
    {
        [Dependency] public IFileService FileSystemService { get; set; }
        [Dependency] public ILoggerService Logger { get; set; }
        [Dependency] public INetworkService NetworkService { get; set; }
        private static readonly string INIFILENAME = "mlx_data.ini";
        private static readonly string INIPREFERENCES = "[Preferences]";
        private static readonly string INIUSER = "user";
        private static readonly string INICENTER = "center";
        private static readonly string INIROUTE = "route";
        private static readonly string INILASTSYNCONWIFI = "last_initsync_onwifi";
        private static readonly string INILASTSYNCONCELL = "last_initsync_oncell";
        private static readonly string INIFILELINEBREAK = "\r\n";

        private string fullPathName;

        private void SaveToIniFile(string value)
        {
            try
            {
                // The path is computed once per instance and reused on later saves.
                if(fullPathName == null)
                {
                    fullPathName = Path.Combine(FileSystemService.GetPublicPath(), INIFILENAME);
                }
                Logger?.Debug("Saving: " + value + " to " + INIFILENAME);
                FileSystemService.WriteAllText(fullPathName, value);
            }
            catch (IOException ex)
            {
                // Only IOException is caught and logged; other exceptions from the file service
                // reach the caller.
                Logger?.Error(ex, ex.Message);
            }
        }

        public void WriteIniFile(string user, string center, string route = null)
        {
            StringBuilder sb = new StringBuilder();

            AddLine(sb, INIPREFERENCES ?? "");
            AddLine(sb, INIUSER + "=" + user);
            AddLine(sb, INICENTER + "=" + center);
            // Without a route, only the section header, user and center lines are written. With a
            // route, the route line is followed by a timestamp whose key records whether the
            // device was on Wi-Fi or on cellular.
            if (route != null)
            {
                AddLine(sb, INIROUTE + "=" + route);
                string lastSyncKey = NetworkService.IsWifi ? INILASTSYNCONWIFI : INILASTSYNCONCELL;
                AddLine(sb, lastSyncKey + "=" + GetCurrentFormattedDateTime());
            }
            SaveToIniFile(sb.ToString());
        }

        private void AddLine(StringBuilder sb, string line)
        {
            sb.Append(line);
            sb.Append(INIFILELINEBREAK);
        }
        // format yyyyMMdd HH:mm:ss
        public string GetCurrentFormattedDateTime()
        {
            // Uses the device's local clock, not UTC, and carries no time zone.
            return DateTime.Now.ToString("yyyyMMdd HH:mm:ss");
        }
    }
}
