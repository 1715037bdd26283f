using System.Linq;
using GARVEVEX.Foundation.Scanning.Models;
using Ralbebex.Mobile.Core.Enums;
using Ralbebex.Mobile.Core.Messages;
using Ralbebex.Mobile.Core.Util;
using Xunit;

namespace Ralbebex.Tests.CoreModel
{
    [Collection("Resolver")]
    public class ConfigurationTests
    {
        const string AdminConfig =
            "<wGlnResponseCfg cmpop=\"2\" captureJobServiceTime=\"3\" arriveopcust=\"Arrive\" missop=\"9\" " +
            "closebypurpose=\"1\" glyntf=\"1\" logHistoryDays=\"0\" " +
            "ssoServiceUrl=\"ftp://sso.example\" glyurl=\"http://127.0.0.1:8087/glympse\" " +
            "fieldEncryptServiceUrl=\"http://127.0.0.1:8086\" t2020serverurl=\"https://t2020.example\" " +
            "sym_code_128=\"1\" sym_qr_code=\"true\" sym_aztec=\"0\" sym_ean_13=\"yes\" />";

        [Fact]
        public void AdminConfigFileIsParsedIntoTheSettings()
        {
            var config = CoreModelContainer.Start(AdminConfig);

            Assert.Equal(CompleteOperation.CompleteItem, config.RouteCompleteOperation);
            Assert.Equal(CaptureJobServiceTime.RequiredOnJobDone, config.JobServiceTime);
            Assert.Equal(ArriveOperation.CompleteJobs, config.CustomerStopArriveOperation);
            Assert.Equal(MissOption.None, config.ShowMiss);
            Assert.True(config.CloseByPurposeEnabled);
            Assert.Equal(GlympseNotificationType.Sms, config.GlympseNotification & GlympseNotificationType.Sms);
            Assert.NotEqual(GlympseNotificationType.Email, config.GlympseNotification & GlympseNotificationType.Email);
            Assert.Equal(int.MaxValue, config.LogHistoryDays);

            Assert.Equal("", config.SsoServiceUrl);
            Assert.False(config.SsoEnabled);
            Assert.Equal("http://127.0.0.1:8087/glympse", config.GlympseUrl);
            Assert.Equal("http://127.0.0.1:8086/GlnKeyService/FieldCryptoService.ashx", config.FieldEncryptServiceUrl);
            Assert.True(config.FieldEncryptEnabled);
            Assert.Equal("https://t2020.example", config.T2020ServerUrl);

            Assert.Equal(new[] { Symbology.Code128, Symbology.QrCode }, config.Symbologies.List.OrderBy(s => s));
        }

        [Fact]
        public void MissingSettingsTakeTheirDefaults()
        {
            var config = CoreModelContainer.Start("<wGlnResponseCfg />");

            Assert.Equal(CompleteOperation.CompleteJob, config.RouteCompleteOperation);
            Assert.Equal(CaptureJobServiceTime.Disabled, config.JobServiceTime);
            Assert.False(config.CloseByPurposeEnabled);
            Assert.Equal(7, config.LogHistoryDays);
            Assert.Null(config.FieldEncryptServiceUrl);
            Assert.False(config.Symbologies.AnyEnabled);
        }

        [Fact]
        public void PurposesFileFeedsThePurposeLookups()
        {
            CoreModelContainer.Start();
            CoreModelContainer.Files.WritePurposes(new SyncResponsePurposes
            {
                Purpose = new System.Collections.Generic.List<SyncResponsePurpose>
                {
                    new SyncResponsePurpose { PurposeId = "5", Name = "Returns", BarcodeValues = "R1, R2", PurposeCategoryId = "3", AddItemEnabled = true },
                    new SyncResponsePurpose { PurposeId = "6", Name = "Anything", BarcodeValues = "*" },
                }
            });

            var purposes = CoreModelContainer.Files.ReadPurposes();
            PurposeMap.UpdateMap(purposes);

            Assert.True(purposes.HasData);
            Assert.True(purposes.Purpose[0].AddItemEnabled);
            Assert.Equal("5", PurposeMap.GetByBarcode("R2", true).Single().PurposeId);
            Assert.Equal("6", PurposeMap.GetByBarcode("X9", true).Single().PurposeId);
            Assert.Equal("Returns", PurposeMap.GetById("5").Name);
        }
    }
}
