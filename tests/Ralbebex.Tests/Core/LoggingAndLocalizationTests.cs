using System;
using System.IO;
using System.Linq;
using GARVEVEX.Foundation.Core;
using GARVEVEX.Foundation.Core.Collections;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.Models;
using GARVEVEX.Foundation.Core.UnityExt;
using Xunit;

namespace Ralbebex.Tests.Core
{
    public class TestDictionary : LocalizationDictionary
    {
        public override string AppResourceId => "Ralbebex.Tests.Core.TestStrings";
    }

    [Collection("Resolver")]
    public class LoggingAndLocalizationTests
    {
        [Fact]
        public void LoggerStartsWithStoragePermissionAndRollsItsFiles()
        {
            var folder = CoreTestContainer.NewFolder();
            CoreTestContainer.Create(folder);
            CoreRegistrar.RegisterServices(new ILocalizationDictionary[] { new TestDictionary() });
            var logger = Resolver.Resolve<ILoggerService>();
            logger.Information("before permission");
            Assert.False(logger.IsActive);

            Resolver.RegisterSingleton<IPermissionService>(new DefaultPermissionService());
            Resolver.Resolve<IPermissionService>().HasRequiredPermissions(null);
            logger.Information("first {0}", 1);
            logger.ForceRollOver();
            var line = new string('x', 1000);
            for (var i = 0; i < 1100; i++)
                logger.Information(line);
            logger.ForceRollOver();

            var dayFolder = Path.Combine(folder, "Log", DateTime.Now.ToString("yyMMdd"));
            var files = Directory.GetFiles(dayFolder, "mylog-*.txt").OrderBy(f => f).ToList();
            Assert.True(logger.IsActive);
            Assert.Equal(3, files.Count);
            Assert.Contains("[INF]", File.ReadAllText(files[0]));
            Assert.Contains("first 1", File.ReadAllText(files[0]));
            Assert.DoesNotContain("before permission", File.ReadAllText(files[0]));
        }

        [Fact]
        public void StringsComeFromTheResxAndServerStringsOverrideThem()
        {
            CoreTestContainer.Create();
            CoreRegistrar.RegisterServices(new ILocalizationDictionary[] { new TestDictionary() });
            var localization = Resolver.Resolve<ILocalizationService>();

            Assert.Equal("Hello Ann", localization.Format("Test_Greeting", "Ann"));
            Assert.Equal("Hello:", localization.PromptString("Hello", true));
            Assert.Equal("Test_Missing", localization.GetString("Test_Missing", false));
            Assert.Equal("Hello Ann", (string)localization.Images.Test_Greeting.Replace("{0}", "Ann"));

            localization.UpdateResources(new ResourceDictionary { TStamp = "2024-03-05T14:30:00", Entries = new() { new ResourceEntry { ID = "Test_Greeting", Value = "Hi {0}" } } });
            Assert.Equal("Hi Ann", localization.Format("Test_Greeting", "Ann"));
            Assert.Equal("2024-03-05T14:30:00", localization.GetLocaleTimeStamp());
            localization.InitDictionary();
            Assert.Equal("Hello Ann", localization.Format("Test_Greeting", "Ann"));
        }
    }
}
