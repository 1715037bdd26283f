using GARVEVEX.Foundation.Scanning.Enums;
using GARVEVEX.Foundation.Scanning.Models;
using GARVEVEX.Foundation.Scanning.Services;
using GARVEVEX.Foundation.Scanning.Utils;
using Xunit;

namespace Ralbebex.Tests.Foundation
{
    [Collection("Resolver")]
    public class ScanningTests
    {
        class Map : SymbologyMap<string>
        {
            public Map()
            {
                AddToMap("a", Symbology.Aztec);
                AddToMap("q", Symbology.QrCode);
            }

            public override bool HasNativeLengthFilter(Symbology symbology) => symbology == Symbology.QrCode;
        }

        /// <summary>A scanner whose trigger is Scan; it applies the configuration like the device ones.</summary>
        class Scanner : AbstractScanningService
        {
            public Map Map { get; } = new Map();
            SymbologyConfig config;
            public override string ServiceName => "Test";
            public override void ConnectScanner() { }
            public override void DisconnectScanner() { }
            public override bool EnableScanner(bool enable) => true;
            public override bool HasPhysicalScanner() => true;
            public override bool IsEnabled() => true;
            public override void ShutdownScanner() { }

            public override SymbologyConfig GetSymbologyConfig()
            {
                var result = new SymbologyConfig(config ?? new SymbologyConfig(Map));
                AddLastLengthFilters(result);
                return result;
            }

            public override void SetSymbologyConfig(SymbologyConfig symbologyConfig)
            {
                config = new SymbologyConfig(symbologyConfig);
                UpdateLengthFilters(symbologyConfig, Map);
            }

            public BarcodeResult Scan(string data, string code)
            {
                BarcodeResult published = null;
                BarcodeScanEvent += (s, e) => published = e.BarcodeResult;
                PublishBarcodeScanEvent(new ScanningEventArgs(CreateBarcodeResult(data, Map.GetSymbology(code), code)));
                return published;
            }
        }

        [Fact]
        public void MapTranslatesCodesBothWays()
        {
            var map = new Map();
            Assert.Equal(Symbology.QrCode, map.GetSymbology("q"));
            Assert.Equal("a", map.GetCode(Symbology.Aztec));
            Assert.Equal(Symbology.Undefined, map.GetSymbology("x"));
            Assert.Equal(new[] { Symbology.Aztec, Symbology.QrCode }, map.GetAllSymbologies());
        }

        [Fact]
        public void LengthFilterRejectsBarcodesOutsideItsSpanUnlessTheScannerFiltersNatively()
        {
            FormsTestPlatform.Init();
            var scanner = new Scanner();
            var config = scanner.GetSymbologyConfig();
            config.SetAll(true);
            config.SetLengthFilter(Symbology.Aztec, new LengthSpan(3, 5));
            config.SetLengthFilter(Symbology.QrCode, new LengthSpan(1, 2));
            scanner.SetSymbologyConfig(config);

            Assert.Equal(BarcodeStatus.DecodeSymDisabled, scanner.Scan("AB", "a").Status);
            Assert.True(scanner.Scan("ABCD", "a").Success);
            Assert.True(scanner.Scan("ABCD", "q").Success);
            Assert.Equal(3, scanner.GetSymbologyConfig().GetLengthFilter(Symbology.Aztec).Min);

            var read = scanner.ReadAsync();
            Assert.Null(scanner.Scan("ABC", "a"));
            Assert.Equal("ABC", read.Result.Barcode);
        }
    }
}
