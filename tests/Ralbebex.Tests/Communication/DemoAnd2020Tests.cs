using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.Xml;
using Ralbebex.Mobile.Communication.Enums;
using Ralbebex.Mobile.Communication.Helpers;
using Ralbebex.Mobile.Communication.Interfaces;
using Ralbebex.Mobile.Communication.Messages;
using Ralbebex.Mobile.Communication.Perform.Helpers;
using Ralbebex.Mobile.Communication.Perform.Records;
using Ralbebex.Mobile.Communication.Perform.Sync;
using Ralbebex.Mobile.Core.Enums;
using Ralbebex.Mobile.Core.Messages;
using Ralbebex.Mobile.Persistence.Routing.Services;
using Ralbebex.Mobile.Routing.Messages;
using Unity;
using Xunit;

namespace Ralbebex.Tests.Communication
{
    [Collection("Resolver")]
    public class DemoAnd2020Tests
    {
        [Fact]
        public async Task InDemoModeTheLoginAndRouteAreAnsweredFromTheDriversDemoFiles()
        {
            var server = new StandInServer();
            var config = CommTestContainer.Start(server);
            config.ApplicationInfo.Environment = Mobile.Core.Enums.Environment.Demo;
            config.DeviceInfo.DriverId = "19696919demo";
            var demoFolder = Directory.CreateDirectory(Path.Combine(CommTestContainer.Folder, "Demo", "19696919demo")).FullName;
            foreach (var file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Demo", "19696919demo")))
                File.Copy(file, Path.Combine(demoFolder, Path.GetFileName(file)));
            Resolver.RegisterSingleton(Stub<IPermissionService>.Create(name => name == "HasStoragePermission" ? true : null));
            CommTestContainer.Files.AddPublicDemoFolder();
            var events = Resolver.Resolve<CommEvents>();
            var comm = Resolver.Resolve<ICommunicator>();

            await comm.SendMessage(new LoginRequest { Id = "19696919demo" }, false);
            await comm.SendMessage(new RequestRouteRequest { Id = "19696919demo" }, false);

            Assert.True(await Wait.Until(() => events.Received.Count == 3));
            Assert.Equal(File.ReadAllText(Path.Combine(demoFolder, "AdminConfig.xml")), events.Received[0].ResponseBody);
            Assert.True(comm.ValidateResponse(Serializer.Deserialize<LoginResponse>(events.Received[0].ResponseBody), Commands.Login));
            Assert.Contains("<MLRoute Id=\"R100\"", events.Received[1].ResponseBody);
            Assert.Contains("<FieldData>", events.Received[2].ResponseBody);
            Assert.Empty(server.Posts);
        }

        [Fact]
        public async Task In2020ModeALoginIsAnsweredOnTheDeviceAfterTheAdminSync()
        {
            var server = new StandInServer();
            var config = CommTestContainer.Start(server);
            config.MlConfiguration = Serializer.Deserialize<SyncResponseCfg>("<wGlnResponseCfg t2020serverurl=\"http://127.0.0.1:8085\" />");
            config.ApplicationInfo.ApplicationMode = ApplicationMode.T2020;
            var events = Resolver.Resolve<CommEvents>();

            await Resolver.Resolve<ICommunicator>().SendMessage(new LoginRequest { Id = "D1", SyncRequired = true }, false);

            Assert.True(await Wait.Until(() => events.Reply(Commands.Login) != null));
            var reply = Serializer.Deserialize<LoginResponse>(events.Reply(Commands.Login).ResponseBody);
            Assert.True(WGlnCommHelper.IsValidResponse(reply, Commands.Login));
            Assert.Equal(("http://127.0.0.1:8085/sync/performlink", "admin"), server.Posts[0]);
            Assert.Equal("TRUCK1", reply.Assets.Asset.Single().Key);
            // The center's server time, in the protocol's form.
            Assert.Matches(@"^\d{4}-\d\d-\d\dT\d\d:\d\d:\d\d$", reply.TStamp);
        }

        [Fact]
        public void In2020ModeAMobileFormWithARepeatedListKeyIsLoggedAsAnError()
        {
            CommTestContainer.Start(new StandInServer());
            T2020DatabaseService.GetService().CreateAdminTables();
            MemTableStore.getRecordStore<WorkflowRecord>().UpsertRecord(new WorkflowRecord { workflowId = 7, workflowTypeId = 6 });
            MemTableStore.getRecordStore<PreferenceRecord>().UpsertRecords(new[] { ("ext.7.formList", "F1"), ("ext.7.F1.1", "LIST~L1"), ("ext.7.F1.2", "LIST~L1") }
                .Select((p, i) => new PreferenceRecord { preferenceId = i + 1, name = p.Item1, value = p.Item2 }).ToList());
            PreferenceMap.Reset();
            var errors = 0;
            Resolver.RegisterSingleton(Stub<ILoggerService>.Create(name => { if (name == "Error") errors++; return null; }));

            new MobileFormsBuilder(Resolver.Resolve<IUnityContainer>()).Build();

            Assert.Equal(1, errors);
        }

        [Fact]
        public void In2020ModeAnImageIsKeptWhenItIsTheFirstFormDataSinceTheStart()
        {
            CommTestContainer.Start(new StandInServer());

            FieldDataMap.Update("12", "1#DRAW", "AQID");

            Assert.Contains("AQID", FieldDataMap.GetMobileFormData("12"));
        }

        [Fact]
        public void In2020ModeTheReceiptDataCarriesTheServerAndLocalIdsOfAServiceAndItsReceipt()
        {
            var service = new ServiceRecord { serviceId = 5, luid = 7 }.GetJsonDictionaryForReceipt();
            var receipt = new ServiceReceiptRecord { serviceReceiptId = 8, luid = 9, serviceId = 5, serviceId_LUID = 7 }.GetJsonDictionaryForReceipt();

            Assert.Equal((5, 7), ((int)service["215"], (int)service["216"]));
            Assert.Equal((8, 9, 5, 7), ((int)receipt["222"], (int)receipt["223"], (int)receipt["215"], (int)receipt["216"]));
        }
    }
}
