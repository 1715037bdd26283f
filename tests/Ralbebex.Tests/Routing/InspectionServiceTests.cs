using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Ralbebex.Mobile.Communication.Interfaces;
using Ralbebex.Mobile.Core.Enums;
using Ralbebex.Mobile.Core.Messages;
using Ralbebex.Mobile.Dvir.Interfaces;
using Ralbebex.Mobile.Dvir.Messages;
using GARVEVEX.Foundation.Core.UnityExt;
using Unity;
using Xunit;

namespace Ralbebex.Tests.Routing
{
    [Collection("Resolver")]
    public class InspectionServiceTests : IDisposable
    {
        /// <summary>
        /// The DVSC server's side of its channel: keeps each request sent.
        /// </summary>
        class SentToDvsc : IDvscCommunicator
        {
            public readonly List<IRequest> Requests = new List<IRequest>();
            public SyncResponseServerMetaDataBase MetaData => null;
            public Task SendMessage<TReq>(TReq request) where TReq : IRequest => SendMessage(request, CancellationToken.None);
            public Task SendMessage<TReq>(TReq request, CancellationToken cancellationToken) where TReq : IRequest
            {
                lock (Requests) Requests.Add(request);
                return Task.CompletedTask;
            }
        }

        public void Dispose() => RoutingApp.Close();

        [Fact]
        public async Task CompletedInspectionRecordIsSavedAndSent()
        {
            var container = RoutingApp.Build(out _);
            var dvsc = new SentToDvsc();
            container.RegisterInstance<IDvscCommunicator>(dvsc);
            Resolver.RegisterSingleton<GARVEVEX.Foundation.Core.Interfaces.IKeyValueStoreService, GARVEVEX.Foundation.Core.Services.KeyValueStoreService>();
            Resolver.RegisterSingleton<Mobile.Persistence.Dvir.Interfaces.IDvirDatabaseService, Mobile.Persistence.Dvir.Services.DvirDatabaseService>();
            Resolver.RegisterSingleton<Mobile.Persistence.Dvir.Interfaces.IDvirSqlService, Mobile.Persistence.Dvir.Services.DvirSqlService>();
            Resolver.RegisterSingleton<IDvirPollService, Mobile.Dvir.Services.DvirPollService>();
            Resolver.RegisterSingleton<IInspectionService, Mobile.Dvir.Services.InspectionService>();
            Resolver.RegisterSingleton<IAssetStateService, Mobile.Dvir.Services.AssetStateService>();
            var inspections = container.Resolve<IInspectionService>();
            inspections.ResetAllDVSCTables();
            inspections.VehicleSafetyCheckState = VehicleSafetyCheckState.PRETRIP;

            var record = await inspections.CreateSafetyCheckInspectionRecord("RPT-1");
            inspections.AddCustomerSignature(new byte[] { 1, 2, 3 }, record);
            Assert.True(await inspections.CompleteInspection());

            InspectionRecordUploadRequest sent = null;
            for (int i = 0; i < 50 && sent == null; i++, Thread.Sleep(100))
                lock (dvsc.Requests) sent = dvsc.Requests.OfType<InspectionRecordUploadRequest>().FirstOrDefault();
            Assert.NotNull(sent);
            Assert.Equal(record.Id, sent.InspectionRecordID);
            Assert.Equal(VehicleSafetyCheckState.COMPLETE, inspections.VehicleSafetyCheckState);
        }
    }
}
