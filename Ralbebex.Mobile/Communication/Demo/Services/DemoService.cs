/*
 * Lists the demo XML file names for the configured driver, leaving out adminconfig.xml, route.xml
 * and fd.xml. Names come from the device or, when DemoWebPath is set, from the web folder listing
 * of the communicator registered as "WGlnDemoCommunicator". The list is rebuilt on every read of
 * RouteUpdateFilenames and is empty when there is no driver or no source returns names.
 */
using Ralbebex.Mobile.Communication;
using Ralbebex.Mobile.Communication.Interfaces;
using Ralbebex.Mobile.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Unity;

namespace Ralbebex.Mobile.Communication.Demo.Services
{
    
    public class DemoService : IDemoService
    {
        [Dependency] public IUnityContainer Container { get; set; }
        [Dependency] public IConfiguration Config { get; set; }

        /// <summary>
        /// Each read repeats the file search or download, so callers should keep the result rather
        /// than read it repeatedly.
        /// </summary>
        public List<string> RouteUpdateFilenames { get { return BuildRouteUpdates(); } }

        public string ScheduleForNextPoll { get; set; }

        private List<string> BuildRouteUpdates()
        {
            string[] excludeList = { "adminconfig.xml", "route.xml", "fd.xml" };
            var demoDriverId = Config.DeviceInfo.DriverId;

            IEnumerable<string> files = null;
            if (!string.IsNullOrEmpty(demoDriverId))
            {
                IEnumerable<string> allFiles = null;
                if (string.IsNullOrEmpty(Config.DeviceInfo.DemoWebPath))
                {
                    allFiles = GetFilenamesFromDevice(demoDriverId);
                }
                else
                {
                    allFiles = GetFilenamesFromWeb(demoDriverId);
                }

                // Only the candidate is lowercased, so "Route.XML" is excluded too. A null source
                // leaves files null, which becomes an empty list below.
                files = allFiles?.Where(item => 
                        !excludeList.Any(x => x == item.ToLower()));
            }

            var list = files?.ToList();
            if (list == null)
            {
                list = new List<string>();
            }

            return list;
        }

        private IEnumerable<string> GetFilenamesFromDevice(string driverId)
        {
            var fileSystemService = Resolver.Resolve<IMLFileSystemService>();
            var paths = fileSystemService.FindDemoFiles(driverId, ".xml");
            if (paths == null)
            {
                return null;
            }

            // Keeps only the file name so that it can be compared with the exclude list.
            return paths.Select(path =>
            {
                return System.IO.Path.GetFileName(path);
            });
        }

        private IEnumerable<string> GetFilenamesFromWeb(string demoDriverId)
        {
            var communicator = Resolver.Resolve<ICommunicator>("WGlnDemoCommunicator");
            // Any other registered type yields null, which ends as an empty list.
            if (communicator is WGlnDemoCommunicator demoComms)
            {
                // Runs the async download on the thread pool and blocks the caller on Result until
                // the listing arrives or the shared client times out.
                var task = Task.Run(async () =>
                {
                    return await demoComms.GetDemoFilesFromWeb(demoDriverId);
                });
                return task.Result;
            }
            return null;
        }

    }
}
