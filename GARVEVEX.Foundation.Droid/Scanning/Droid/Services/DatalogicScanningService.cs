/*
 * Drives a scanner through BarcodeManager, attaching a read listener only while the host is both
 * resumed and enabled, and publishes every non-empty read as a scan event. DatalogicListener
 * receives the native callbacks and passes them to OnRead, which trims the text, maps the barcode
 * ID to a Symbology and publishes the result. EnableScanner, OnResume and OnPause each update one
 * flag under scannerLock and then add or remove the listener, so enable and resume may arrive in
 * either order. The manager is built once and shared by the listener code and the symbology get
 * and set paths.
 */
using System;
using System.Text;
using System.Threading;
using Com.Datalogic.Decode;
using Com.Datalogic.Decode.Configuration;
using Com.Datalogic.Device;
using Com.Datalogic.Device.Configuration;
using GARVEVEX.Foundation.Core.Attributes;
using GARVEVEX.Foundation.Core.Extensions;
using GARVEVEX.Foundation.Scanning.Droid.Utils;
using GARVEVEX.Foundation.Scanning.Enums;
using GARVEVEX.Foundation.Scanning.Models;
using GARVEVEX.Foundation.Scanning.Services;
using GARVEVEX.Foundation.Scanning.Utils;
using GARVEVEX.Foundation.Ui.Core.Utils;
using Object = Java.Lang.Object;
using Symbology = GARVEVEX.Foundation.Scanning.Models.Symbology;

namespace GARVEVEX.Foundation.Scanning.Droid.Services
{
	/// <summary>
	/// Java-side read listener given to BarcodeManager; it passes every decode result straight to
	/// DatalogicScanningService.OnRead.
	/// </summary>
	internal class DatalogicListener : Object, IReadListener
	{
		private DatalogicScanningService scanningService;

		internal DatalogicListener(DatalogicScanningService dss)
		{
			scanningService = dss;
		}

		public void OnRead(IDecodeResult dr)
		{
			scanningService.OnRead(dr);
		}
	}

	// https://techdocs.datalogic.com/US/PD89907295/PD89907295%20R1.0_PowerScanAPI21_EN.htm
	internal class DatalogicScanningService : AbstractScanningService
	{
		private readonly DatalogicListener listener;
		private BarcodeManager manager;
		/// <summary>
		/// A listener is attached only when resumed and enabled are both true; listening records
		/// whether one is attached, so adding or removing is not repeated.
		/// </summary>
		private bool resumed;
		private bool enabled;
		private bool listening;

		[Ignore] public override string ServiceName => "Datalogic";

		private DatalogicSymbologyMap SymMap { get; } = new DatalogicSymbologyMap();

		public DatalogicScanningService()
		{
			listener = new DatalogicListener(this);
		}

		public override void ConnectScanner()
		{
		}

		public override void DisconnectScanner()
		{
		}

		/// <summary>
		/// Returns true even when no listener can be attached yet; the stored flag lets OnResume
		/// attach it later.
		/// </summary>
		public override bool EnableScanner(bool enable)
		{
			lock (scannerLock)
			{
				Logger.Debug($"EnableScanner: {enable}");
				enabled = enable;
				if (enabled)
					AddListener();
				else
					RemoveListener();
			}

			return true;
		}

		public override bool HasPhysicalScanner() => true;

		public override bool IsEnabled() => enabled;

		public override void ShutdownScanner()
		{
		}

		public override void OnResume()
		{
			lock (scannerLock)
			{
				resumed = true;
				AddListener(); // if part of a fragment, could be enabled and not resumed
			}
		}

		public override void OnPause()
		{
			lock (scannerLock)
			{
				resumed = false;
				RemoveListener();
			}
		}

		/// <summary>
		/// Guards the flags and the manager; EnsureManager locks it again while AddListener already
		/// holds it, which works because C# locks are reentrant for the same thread.
		/// </summary>
		private readonly object scannerLock = new object();

		private void AddListener()
		{
			if (resumed && enabled)
			{
				Logger.Debug("AddListener");
				// The manager is built lazily on first use, here or on a symbology config call,
				// and then reused.
				EnsureManager();

				try
				{
					if (!listening)
					{
						// AddReadListener runs on the main thread while this thread waits on the
						// signal for at most 5000 ms; if the wait expires, listening may still be
						// false when the method returns.
						ManualResetEventSlim signal = new ManualResetEventSlim();
						ThreadUtil.BeginInvokeOnMainThread(() =>
						{
							Logger.Debug("AddReadListener (main thread)");
							manager.AddReadListener(listener);
							listening = true;
							signal.Set();
						});
						signal.Wait(5000); // timeout=5s
						signal.Dispose();
					}
				}
				catch (DecodeException e)
				{
					Logger.Error(e, "Error trying to bind a listener to BarcodeManager");
				}
			}
		}

		/// <summary>
		/// Runs once, right after the manager is created: it logs symbology states when debug
		/// logging is on, then edits the live scanner properties to turn off the good-read tone.
		/// </summary>
		private void ConfigureBarcodeManager()
		{
			Logger.Information($"Initializing Datalogic SDK version {65541}");
			LogSymbologySettings();

			ScannerProperties config = ScannerProperties.Edit(manager); // load current manager settings
			config.Dnotification.GoodReadAudioMode.Set(ToneNotificationMode.None); // stop startup beep
			config.Store(manager, false); // save & activate manager settings
		}

		private void EnsureManager()
		{
			lock (scannerLock)
			{
				if (manager == null)
				{
					manager = new BarcodeManager();
					ConfigureBarcodeManager();
				}
			}
		}

		private void LogSymbologySettings()
		{
			if (Logger.IsDebugEnabled)
			{
				try
				{
					var sb = new StringBuilder("Barcode settings");
					SymMap.GetAllSymbologies().ForEach(sym => AddSymbologyStatus(sb, sym));
					Logger.Debug(sb.ToString());
				}
				catch (Exception e)
				{
					Logger.Error(e, "Error logging symbology status");
				}
			}
		}

		private void AddSymbologyStatus(StringBuilder sb, Symbology sym)
		{
			string s = sym.ToString();
			s += ":";
			sb.Append("\n");
			sb.Append(s);
			sb.Append(":");
			sb.Append(s.PadRight(22));
			Com.Datalogic.Decode.Symbology code = SymMap.GetCode(sym);
			sb.Append(manager.IsSymbologyEnabled(code));
		}

		/// <summary>
		/// Does nothing unless listening is set; if removal throws, the error is logged and
		/// listening stays true.
		/// </summary>
		private void RemoveListener()
		{
			try
			{
				if (listening)
				{
					Logger.Debug("RemoveListener");
					manager?.RemoveReadListener(listener);
					listening = false;
				}
			}
			catch (Exception e)
			{
				Logger.Error(e, "Error trying to remove a listener from BarcodeManager");
			}
		}

		/// <summary>
		/// One trailing newline is dropped, so ABC followed by a newline becomes ABC; a null or
		/// empty result, including a lone newline, is logged as a warning and nothing is published.
		/// </summary>
		public void OnRead(IDecodeResult dr)
		{
			string s = dr?.Text;
			if (s?.EndsWith("\n") == true)
				s = s.Substring(0, s.Length - 1); // Remove newline on end of barcode

			if (string.IsNullOrEmpty(s))
			{
				Logger.Warning("Received empty barcode");
			}
			else
			{
				string id = dr.BarcodeID?.ToString();
				if (Logger.IsDebugEnabled)
				{
					Logger.Debug($"OnRead ({id ?? "???"}): {s}");
				}

				Symbology sym = SymMap.GetSymbologyForBarcodeID(dr.BarcodeID);
				BarcodeResult result = CreateBarcodeResult(s, sym, id);
				PublishBarcodeScanEvent(new ScanningEventArgs(result));
			}
		}

		/// <summary>
		/// Reads each mapped symbology's enabled state from the manager, then adds length filters
		/// through AddLastLengthFilters.
		/// </summary>
		public override SymbologyConfig GetSymbologyConfig()
		{
			var symConfig = new SymbologyConfig(SymMap);
			EnsureManager();
			SymMap.GetAllSymbologies().ForEach(sym =>
			{
				Com.Datalogic.Decode.Symbology code = SymMap.GetCode(sym);
				// Needs a manager, which EnsureManager creates if it does not exist yet.
				bool enabled = manager.IsSymbologyEnabled(code);
				Logger.Debug($"Get symbology -- sym: {sym}  enabled: {enabled}  type: {enabled.GetType().FullName}");
				symConfig.SetEnabled(sym, enabled);
			});
			AddLastLengthFilters(symConfig);
			return symConfig;
		}

		/// <summary>
		/// Writes each symbology's enabled flag to the manager one at a time; native length ranges
		/// are rewritten only when UpdateLengthFilters returns true, and any exception is logged,
		/// not thrown.
		/// </summary>
		public override void SetSymbologyConfig(SymbologyConfig symConfig)
		{
			try
			{
				LogEnabledSymbologies(symConfig);
				EnsureManager();

				SymMap.GetAllSymbologies().ForEach(sym =>
				{
					bool enabled = symConfig.IsEnabled(sym);
					Com.Datalogic.Decode.Symbology code = SymMap.GetCode(sym);
					manager.EnableSymbology(code, enabled);
				});

				if (UpdateLengthFilters(symConfig, SymMap))
				{
					UpdateDatalogicSpans(symConfig);
				}
			}
			catch (Exception e)
			{
				LogSetConfigException(e);
			}
		}

		/// <summary>
		/// Collects all length settings in one ScannerProperties edit: no filter sets mode None,
		/// otherwise Length1 and Length2 get Min and Max and the mode becomes Range, so a 4 to 12
		/// filter writes 4, 12, Range; symbologies without length properties are skipped.
		/// </summary>
		private void UpdateDatalogicSpans(SymbologyConfig symConfig)
		{
			ScannerProperties config = ScannerProperties.Edit(manager);

			SymMap.GetAllSymbologies().ForEach(sym =>
			{
				SymbologyLengths props = SymMap.GetLengthsProp(sym, config);
				if (props != null)
				{
					LengthSpan filter = symConfig.GetLengthFilter(sym);

					if (filter == null)
					{
						Logger.Debug($"Set {sym} LengthControlMode to NONE");
						props.LengthMode.Set(LengthControlMode.None);
						return;
					}

					LengthLimits.WarnIfOutsideLimits(Logger, sym, filter);

					Logger.Debug($"Set {sym} LengthControlMode to RANGE -- {filter}");
					props.Length1.Set(filter.Min);
					props.Length2.Set(filter.Max);
					props.LengthMode.Set(LengthControlMode.Range);
				}
			});

			// With exceptions off, Store reports failure as a non-zero code, which is logged with
			// LastError; the previous exception setting is restored afterwards.
			bool useExceptions = ErrorManager.AreExceptionsEnabled();
			ErrorManager.EnableExceptions(false);

			Logger.Debug("Save native length filter config");
			if (config.Store(manager, false) != 0)
			{
				Logger.Error($"Error updating native config -- last error: {ErrorManager.LastError}");
			}

			ErrorManager.EnableExceptions(useExceptions);
		}
	}
}
