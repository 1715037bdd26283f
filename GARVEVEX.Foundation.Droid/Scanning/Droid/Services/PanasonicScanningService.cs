/*
 * Reads barcodes through the Toughpad API: the constructor initializes it with an APIListener,
 * which picks the first non-null reader on connection and later serves as that reader's barcode
 * listener. EnableScanner enables the reader with a 5000 ms timeout and attaches the listener, or
 * disables and detaches it. Symbology settings are never sent to the reader; ProcessBarcode checks
 * the stored SymConfig and publishes either the decoded data or a DecodeSymDisabled result.
 */
using System;
using Com.Panasonic.Toughpad.Android.Api;
using Com.Panasonic.Toughpad.Android.Api.Barcode;
using GARVEVEX.Foundation.Core.Attributes;
using GARVEVEX.Foundation.Core.Extensions;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Scanning.Droid.Utils;
using GARVEVEX.Foundation.Scanning.Enums;
using GARVEVEX.Foundation.Scanning.Models;
using GARVEVEX.Foundation.Scanning.Services;
using Android.App;

namespace GARVEVEX.Foundation.Scanning.Droid.Services
{
	public class PanasonicScanningService : AbstractScanningService
	{
		// https://pansupport.net/resources/files/DevPlatform/SDK/TLT/Panasonic_SDKAPIReference_Android_v1-6-3.pdf
		// https://pansupport.net/resources/files/DevPlatform/SDK/TLT/Panasonic%20Toughpad%20SDK%20API%20Reference%20for%20Android%201.6.25.pdf

		private IBarcodeReader selectedReader;
		/// <summary>
		/// One object serves as both the API listener and the barcode listener, so the same
		/// instance is added to and removed from the reader.
		/// </summary>
		private APIListener listener;

		[Ignore] public override string ServiceName => "Panasonic";

		private SymbologyConfig SymConfig { get; set; }
		private PanasonicSymbologyMap SymMap { get; } = new PanasonicSymbologyMap();

		public PanasonicScanningService()
		{
			listener = new APIListener(this);
			try
			{
				ToughpadApi.Initialize(Application.Context.ApplicationContext, listener);
			}
			catch (Exception e)
			{
				Logger.Error(e, "ToughpadApi.Initialize exception");
			}
		}

		/// <summary>
		/// Does nothing, and never calls onRead, until a reader has been selected.
		/// </summary>
		public override void Read(Action<BarcodeResult> onRead)
		{
			if (selectedReader != null)
			{
				ReadAsync().ContinueWith(x => onRead(x.Result));
			}
		}

		/// <summary>
		/// Enable is called only when the reader is not already enabled; with no reader selected,
		/// both branches do nothing.
		/// </summary>
		public override Boolean EnableScanner(Boolean enable)
		{
			try
			{
				if (enable)
				{
					if (selectedReader != null && !selectedReader.IsEnabled)
						selectedReader.Enable(5000L);
					selectedReader?.AddBarcodeListener(listener);
				}
				else
				{
					selectedReader?.Disable();
					selectedReader?.RemoveBarcodeListener(listener);
				}
			}
			catch (Exception e)
			{
				// An exception whose message is exactly Barcode reader is not enabled is ignored;
				// other exceptions are logged as warnings.
				if (e.Message != "Barcode reader is not enabled")
					Logger.Warning(e, "ToughpadApi.EnableScanner exception");
			}

			return false;
		}

		/// <summary>
		/// Does this scanning service control a physical handheld barcode scanner?
		/// </summary>
		public override Boolean HasPhysicalScanner() => selectedReader != null;

		/// <summary>
		/// Is auto scanning on (previously set via EnableScanner())?
		/// </summary>
		public override Boolean IsEnabled() => selectedReader?.IsEnabled ?? false;

		public override void ConnectScanner() => EnableScanner(true);

		public override void DisconnectScanner() => EnableScanner(false);

		public override void ShutdownScanner()
		{
		}

		/// <summary>
		/// Barcode is read from Panasonic SDK
		/// </summary>
		internal void ProcessBarcode(BarcodeData p1)
		{
			try
			{
				BarcodeResult barcodeResult = null;
				var sym = SymMap.GetSymbology(p1.Symbology);
				// With no stored config every symbology passes; otherwise a disabled symbology
				// yields a DecodeSymDisabled result with the symbology and library code but no
				// text, and that result is still published.
				if (SymConfig == null || SymConfig.IsEnabled(sym))
				{
					barcodeResult = CreateBarcodeResult(p1.TextData, sym, p1.Symbology);
				}
				else
				{
					barcodeResult = new BarcodeResult(BarcodeStatus.DecodeSymDisabled, sym, p1.Symbology);
					LogInfoOrDebug($"Symbology {sym} (lib-code '{p1.Symbology}') is not enabled");
				}

				PublishBarcodeScanEvent(new ScanningEventArgs(barcodeResult));
			}
			catch (Exception e)
			{
				Logger.Error(e, "ProcessBarcode exception");
			}
		}

		/// <summary>
		/// Before any config is set, the reported config has every symbology enabled, matching
		/// ProcessBarcode letting all reads through; after that, a copy of the stored config is
		/// returned.
		/// </summary>
		public override SymbologyConfig GetSymbologyConfig()
		{
			if (SymConfig == null)
			{
				var symConfig = new SymbologyConfig(SymMap);
				symConfig.SetAll(true);
				AddLastLengthFilters(symConfig);
				return symConfig;
			}

			return new SymbologyConfig(SymConfig);
		}

		/// <summary>
		/// Stores a copy for ProcessBarcode to consult; only the length filters are passed to
		/// UpdateLengthFilters.
		/// </summary>
		public override void SetSymbologyConfig(SymbologyConfig symConfig)
		{
			LogEnabledSymbologies(symConfig);

			SymConfig = new SymbologyConfig(symConfig);
			UpdateLengthFilters(symConfig, SymMap);
		}

		private class APIListener : Java.Lang.Object, IToughpadApiListener, IBarcodeListener
		{
			private PanasonicScanningService parent;

			public APIListener(PanasonicScanningService parent)
			{
				this.parent = parent;
			}

			/// <summary>
			/// Takes the first non-null entry in BarcodeReaders and stops; an exception on one
			/// entry is logged through the resolved logger and the loop moves on.
			/// </summary>
			public void OnApiConnected(int p0)
			{
				foreach (IBarcodeReader reader in BarcodeReaderManager.BarcodeReaders)
				{
					try
					{
						if (reader != null)
						{
							parent.selectedReader = reader;
							break;
						}
					}
					catch (Exception e)
					{
						Resolver.Resolve<ILoggerService>()
							?.Warning(e, "ToughpadApi.OnApiConnected exception");
					}
				}
			}

			/// <summary>
			/// Disables and detaches the selected reader, ignoring any exception; selectedReader
			/// keeps its value.
			/// </summary>
			public void OnApiDisconnected()
			{
				var tempReader = parent.selectedReader;
				try
				{
					tempReader?.Disable();
					tempReader?.RemoveBarcodeListener(this);
				}
				catch (Exception)
				{
				}
			}

			public void OnRead(IBarcodeReader p0, BarcodeData p1)
			{
				parent?.ProcessBarcode(p1);
			}
		}
	}
}
