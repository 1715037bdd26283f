/*
 * Controls a scanner through the AIDC API, whose reader arrives asynchronously: the constructor
 * requests an AidcManager, and its created callback stores the reader, releases it, attaches a
 * listener and sets Initialized. Until then EnableScanner returns false and HasPhysicalScanner
 * reports false. Enabling claims the reader and pushes symbology settings from the stored
 * SymConfig, or a fixed default when none is stored. BarcodeListenerImpl turns decode events into
 * results mapped by code ID and failure events into a Decode-status result, publishing each
 * through the base class.
 */
using System;
using Com.Honeywell.Aidc;
using GARVEVEX.Foundation.Core.Attributes;
using GARVEVEX.Foundation.Core.Extensions;
using GARVEVEX.Foundation.Scanning.Droid.Utils;
using GARVEVEX.Foundation.Scanning.Enums;
using GARVEVEX.Foundation.Scanning.Models;
using GARVEVEX.Foundation.Scanning.Services;
using GARVEVEX.Foundation.Scanning.Utils;
using Application = Android.App.Application;

namespace GARVEVEX.Foundation.Scanning.Droid.Services
{
	// https://honeywell.1dworld.com/hwmon/servlets/client/C/CNET/H/HCNETLER94/AIDC_ANDROID_RELEASE_NOTES
	public class HoneywellScanningService : AbstractScanningService
	{
		[Ignore]
		public override string ServiceName => "Honeywell";

		/// <summary>
		/// Static, so every instance of the service shares one reader; it stays null until the AIDC
		/// callback sets it.
		/// </summary>
		private static BarcodeReader BarcodeReader { get; set; }
		private bool Initialized { get; set; }
		private bool Enabled { get; set; }

		internal HoneywellSymbologyMap SymMap { get; } = new HoneywellSymbologyMap();

		public HoneywellScanningService()
		{
			Initialized = false;
			Enabled = false;
			AidcManager.Create(Application.Context.ApplicationContext, new AidcManagerCreatedCallbackImpl(this));
		}

		/// <summary>
		/// Passes the result of the base class's ReadAsync to onRead once that task completes.
		/// </summary>
		public override void Read(Action<BarcodeResult> onRead)
		{
			ReadAsync().ContinueWith(x => onRead(x.Result));
		}

		/// <summary>
		/// Returns true only when a reader exists and the claim or release succeeded; each claim
		/// also reapplies SetSymbologies to the reader.
		/// </summary>
		public override Boolean EnableScanner(Boolean enable)
		{
			var isSuccess = false;

			if (BarcodeReader != null)
				try
				{
					if (enable)
					{
						BarcodeReader.Claim();
						SetSymbologies();
					}
					else
						BarcodeReader.Release();

					Enabled = enable;
					isSuccess = true;
				}
				catch (ScannerUnavailableException e)
				{
					Logger.Error("ScannerUnavailableException in HoneywellScanningService::EnableScanner(): " + e.Message);
				}
				catch (Exception e)
				{
					Logger.Error(e, "HoneywellScanningService::EnableScanner exception");
					Enabled = false;
				}


			return isSuccess;
		}

		public override Boolean HasPhysicalScanner() => Initialized;

		public override Boolean IsEnabled() => Enabled;

		public override void ConnectScanner() => EnableScanner(true);

		public override void DisconnectScanner() => EnableScanner(false);

		public override void ShutdownScanner()
		{
		}

		// treota api:  https://github.com/Honeywell-AIDC/Tecnico-Connector-Android/blob/main/app/src/main/java/com/example/tecnicoconnector/MainActivity.java
		// used in treota API: https://honeywell.1dworld.com/hwmon/servlets/client/LIFECYCLE/EOLC/EOLC_NOT_3085_UKC_LIC_FI_en?22239839.671195,19616643.31662813,CNETLER94
		// api reference: https://honeywell.1dworld.com/hwmon/servlets/client/C/CNET/H/HCNETLER94/AIDC_MAIN?20241837.14091605,0.14091609,CNETLER94
		// data capture: https://honeywell.1dworld.com/hwmon/servlets/client/C/CNET/H/HCNETLER94/HOWTO_DATACAPTURE?20241875.14091453,0.14091455,CNETLER94
		// source code: https://honeywell.1dworld.com/hwmon/servlets/client/LIFECYCLE/EOLC/EOLC_NOT_3085_UKC_LIC_FI_en?22239839.671195,19616643.31662813,CNETLER94

		// https://honeywell.1dworld.com/hwmon/servlets/client/C/CNET/H/HCNETLER94/HOW_TO_CODE_FULL?21094164.1888646,0.1888655,CNETLER94
		private GARVEVEX.Foundation.Scanning.Models.SymbologyConfig SymConfig { get; set; }

		/// <summary>
		/// With no stored config, each symbology's enabled flag is read from the reader and the
		/// result is not cached, so later calls query the reader again; once a config is stored, a
		/// copy is returned so callers cannot change it.
		/// </summary>
		public override SymbologyConfig GetSymbologyConfig()
		{
			if (SymConfig == null)
			{
				var symConfig = new SymbologyConfig(SymMap);
				try
				{
					SymMap.GetAllSymbologies().ForEach(sym => SetSymConfig(symConfig, sym));
				}
				catch (Exception e)
				{
					Logger.Error(e, "Exception building SymbologyConfig");
				}

				AddLastLengthFilters(symConfig);
				return symConfig;
			}

			return new SymbologyConfig(SymConfig);
		}

		/// <summary>
		/// If reading a symbology's property throws, this is logged at debug level and symConfig
		/// keeps its default for that symbology.
		/// </summary>
		private void SetSymConfig(SymbologyConfig symConfig, Symbology sym)
		{
			try
			{
				var code = SymMap.GetCode(sym);
				var isEnabled = BarcodeReader.GetBooleanProperty(code);
				symConfig.SetEnabled(sym, isEnabled);
			}
			catch
			{
				Logger.Debug($"Symbology {sym} is probably not supported on this device.");
			}
		}

		/// <summary>
		/// Stores a copy and applies it to the reader at once; EnableScanner applies the same copy
		/// again on each later claim.
		/// </summary>
		public override void SetSymbologyConfig(SymbologyConfig symConfig)
		{
			try
			{
				LogEnabledSymbologies(symConfig);
				SymConfig = new SymbologyConfig(symConfig);
				SetSymbologies();
				UpdateLengthFilters(symConfig, SymMap);
			}
			catch (Exception e)
			{
				LogSetConfigException(e);
			}
		}

		/// <summary>
		/// With a stored config, every mapped symbology's enable property is written, plus a length
		/// range for the enabled ones; without one, only Code93 and QR Code are switched on.
		/// </summary>
		private void SetSymbologies()
		{
			if (SymConfig != null)
			{
				// Once any config carries length filters this stays true, so later configs without
				// filters still write full ranges for enabled symbologies.
				if (SymConfig.HasLengthFilters) lengthFiltersInUse = true;

				SymMap.GetAllSymbologies().ForEach(sym =>
				{
					var code = SymMap.GetCode(sym);
					var enabled = SymConfig.IsEnabled(sym);
					SetProperty(sym, code, enabled);
					if (enabled) SetNativeLengthFilter(sym);
				});
			}
			else
			{
				SetProperty(Symbology.Code93, "DEC_CODE93_ENABLED", true);
				SetProperty(Symbology.QrCode, "DEC_QR_ENABLED", true);
			}
		}

		private bool lengthFiltersInUse;

		/// <summary>
		/// Acts only after length filters have been used and only for symbologies with length
		/// properties: a valid requested filter is written as Min and Max, otherwise the full range
		/// from LengthLimits.GetLimits replaces any range set before.
		/// </summary>
		private void SetNativeLengthFilter(Symbology sym)
		{
			if (lengthFiltersInUse)
			{
				var props = SymMap.GetLengthProps(sym);
				if (props != null)
				{
					var requestedFilter = SymConfig.GetLengthFilter(sym);
					if (requestedFilter?.IsValid == true)
					{
						// Use requested filter (if any)
						LengthLimits.WarnIfOutsideLimits(Logger, sym, requestedFilter);
						SetProperty(sym, props.MinProp, requestedFilter.Min);
						SetProperty(sym, props.MaxProp, requestedFilter.Max);
					}
					else
					{
						// Use unlimited filter
						var limits = LengthLimits.GetLimits(sym);
						SetProperty(sym, props.MinProp, limits.Min);
						SetProperty(sym, props.MaxProp, limits.Max);
					}
				}
			}
		}

		/// <summary>
		/// An unsupported property triggers a warning only when enabling; disabling one the device
		/// lacks is silent, and other failures are logged as errors.
		/// </summary>
		private void SetProperty(Symbology sym, string code, bool enabled)
		{
			try
			{
				BarcodeReader.SetProperty(code, enabled);
			}
			catch (UnsupportedPropertyException)
			{
				// prop probably not supported on this device
				if (enabled)
					Logger.Warning($"Symbology {sym} ({code}) is not supported on this device.");
			}
			catch (Exception e)
			{
				Logger.Error(e, $"Exception enabling symbology {sym} ({code})");
			}
		}

		/// <summary>
		/// A failure is logged and the caller goes on to write the remaining properties.
		/// </summary>
		private void SetProperty(Symbology sym, string code, int ival)
		{
			try
			{
				BarcodeReader.SetProperty(code, ival);
			}
			catch (Exception e)
			{
				Logger.Error(e, $"Exception setting symbology {sym} prop {code}");
			}
		}

		private void LogPrevIntValue(string code)
		{
			if (Logger.IsDebugEnabled)
			{
				var anInt = BarcodeReader.GetIntProperty(code);
				Logger.Debug($"Previous {code} value: {anInt}");
			}
		}

		private class AidcManagerCreatedCallbackImpl : Java.Lang.Object, AidcManager.ICreatedCallback
		{
			private HoneywellScanningService OuterThis { get; set; }

			public AidcManagerCreatedCallbackImpl(HoneywellScanningService outerThis)
			{
				OuterThis = outerThis;
			}

			/// <summary>
			/// The new reader is released through EnableScanner(false) before the listener is
			/// attached and Initialized is set; if no reader is created, Initialized stays false.
			/// </summary>
			public void OnCreated(AidcManager aidcManager)
			{
				BarcodeReader = aidcManager.CreateBarcodeReader();
				if (BarcodeReader != null)
				{
					OuterThis.EnableScanner(false);
					BarcodeReader.AddBarcodeListener(new BarcodeListenerImpl(OuterThis));
					OuterThis.Initialized = true;
				}
				else
				{
					OuterThis.Logger.Error("AidcManagerCreatedCallbackImpl.OnCreated(): BarcodeReader is null");
				}
			}
		}

		private class BarcodeListenerImpl : Java.Lang.Object, BarcodeReader.IBarcodeListener
		{
			private HoneywellScanningService OuterThis { get; set; }

			public BarcodeListenerImpl(HoneywellScanningService outerThis)
			{
				OuterThis = outerThis;
			}

			/// <summary>
			/// Maps the code ID to a Symbology and publishes a result built from the raw data;
			/// exceptions are caught here, so they do not reach the API callback.
			/// </summary>
			public void OnBarcodeEvent(BarcodeReadEvent barcodeReadEvent)
			{
				try
				{
					string codeId = barcodeReadEvent.CodeId;
					Symbology sym = OuterThis.SymMap.GetFormatForCodeId(codeId);
					OuterThis.Logger.Debug($"Code: '{codeId}  Symbology: {sym}");
					var result = OuterThis.CreateBarcodeResult(barcodeReadEvent.BarcodeData, sym, codeId);
					OuterThis.PublishBarcodeScanEvent(new ScanningEventArgs(result));
				}
				catch (Exception e)
				{
					OuterThis.Logger.Error(e, "OnBarcodeEvent exception");
				}
			}

			/// <summary>
			/// Each decode failure publishes a result with Decode status, Symbology.None and no
			/// code ID, so subscribers also see failed reads.
			/// </summary>
			public void OnFailureEvent(BarcodeFailureEvent barcodeFailureEvent)
			{
				OuterThis.Logger.Error("BarcodeFailureEvent!");
				var result = new BarcodeResult(BarcodeStatus.Decode, Symbology.None, null);
				OuterThis.PublishBarcodeScanEvent(new ScanningEventArgs(result));
			}
		}
	}
}
