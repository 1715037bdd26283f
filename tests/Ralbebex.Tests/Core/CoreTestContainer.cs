using System.Collections.Generic;
using System.IO;
using GARVEVEX.Foundation.Core;
using GARVEVEX.Foundation.Core.Enums;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.UnityExt.EventBrokerExtension;
using Unity;

namespace Ralbebex.Tests.Core
{
    /// <summary>
    /// A container as AppContainer builds it (with the event broker), handed to the Resolver as
    /// BaseAppContainer does, with the platform's file and platform services on a temp folder.
    /// </summary>
    static class CoreTestContainer
    {
        public static IUnityContainer Create(string folder = null)
        {
            var container = new UnityContainer().AddNewExtension<SimpleEventBrokerExtension>();
            Resolver.SetResolver(container);
            if (folder != null)
            {
                Resolver.RegisterSingleton<IFileService>(new TempFileService(folder));
                Resolver.RegisterSingleton<IPlatformService>(new TestPlatformService());
                CoreRegistrar.RegisterServices(new ILocalizationDictionary[0]);
            }
            return container;
        }

        public static string NewFolder()
        {
            var folder = Path.Combine(Path.GetTempPath(), "ralbebex-core-" + Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            return folder;
        }

        internal class TempFileService : IFileService
        {
            readonly string _root;
            public TempFileService(string root) { _root = root; }
            public string GetPrivatePath() => _root;
            public string GetPublicPath() => _root;
            public string GetPublicPath(string dirName, bool create)
            {
                var path = Path.Combine(_root, dirName);
                if (create) Directory.CreateDirectory(path);
                return path;
            }
            public void CreateAbsPath(string absPath) => Directory.CreateDirectory(absPath);
            public string ReadAllText(string path) => File.ReadAllText(path);
            public void WriteAllText(string path, string contents) => File.WriteAllText(path, contents);
            public bool FileExists(string path) => File.Exists(path);
            public byte[] ReadFileContent(string path) => File.ReadAllBytes(path);
            public string ReadAllTextFromAsset(string path) => null;
            public void DeleteDirectoryFiles(string dirPath) { }
            public void PackFiles(string zipFile, List<string> dirs, string filePattern, int maxZipFileSize) { }
            public void PackFiles(string zipFile, List<string> files, int maxZipFileSize, bool isFileList) { }
        }

        internal class TestPlatformService : IPlatformService
        {
            public string AppName => "CoreTests";
            public string PackageName => null;
            public string DeviceInfo => null;
            public string OSInfo => null;
            public int ActiveThreadCount => 1;
            public DeviceOrientation DeviceOrientation => DeviceOrientation.Portrait;
            public bool IsGpsEnabled => false;
            public bool IsNetworkConnected => false;
            public bool IsTelephonyAvailable => false;
            public bool IsAndroid => false;
            public bool IsIOS => false;
            public double AvailableMemory => 0;
            public double AppConsumedMemory => 0;
            public IBatteryMonitor BatteryMonitor => null;
            public void CallNumber(string number) { }
            public bool OpenAppByLink(string url) => false;
            public void CloseApp() { }
            public void OpenGpsSettings() { }
            public void OpenNFCSettings() { }
            public void OpenTimeSettings() { }
        }
    }
}
