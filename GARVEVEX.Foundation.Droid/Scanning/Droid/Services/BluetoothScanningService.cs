using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Bluetooth;
using Android.Content;
using GARVEVEX.Foundation.Core.Attributes;
using GARVEVEX.Foundation.Scanning.Interfaces;
using GARVEVEX.Foundation.Scanning.Models;
using GARVEVEX.Foundation.Scanning.Services;
using Java.Util;

namespace GARVEVEX.Foundation.Scanning.Droid.Services
{
	/// <summary>
	/// A paired Bluetooth scanner in serial (SPP) mode: the selected device is connected over RFCOMM
	/// in the background and each line it sends is a barcode.
	/// </summary>
	public class BluetoothScanningService : AbstractScanningService, IBluetoothScanningService
	{
		private static readonly UUID SerialPortUuid = UUID.FromString("00001101-0000-1000-8000-00805F9B34FB");

		private BluetoothSocket socket;
		private string socketDeviceName;

		public event EventHandler ConnectionEstablished;
		public event EventHandler ConnectionLost;

		[Ignore] public override string ServiceName => "Bluetooth";

		public string SelectedDeviceName { get; set; }

		public IEnumerable<string> PossibleDevices()
		{
			return BluetoothAdapter.DefaultAdapter?.BondedDevices.Select(d => d.Name).ToList() ?? new List<string>();
		}

		public string CurrentStateDescription() => IsDisconnected() ? "Not connected" : "Connected to " + socketDeviceName;

		public bool IsDisconnected() => !(socket?.IsConnected ?? false);

		public override Boolean HasPhysicalScanner() => SelectedDeviceName != null;

		public override Boolean IsEnabled() => socket != null;

		/// <summary>
		/// Connects to the selected device unless already connected or connecting to it; a
		/// connection to another device is closed first.
		/// </summary>
		public override Boolean EnableScanner(Boolean enable)
		{
			if (!enable || SelectedDeviceName == null)
				return false;
			if (socket != null && socketDeviceName == SelectedDeviceName)
				return true;

			Disconnect(false);
			var device = BluetoothAdapter.DefaultAdapter?.BondedDevices.FirstOrDefault(d => d.Name == SelectedDeviceName);
			if (device == null)
				return false;

			var newSocket = device.CreateRfcommSocketToServiceRecord(SerialPortUuid);
			socket = newSocket;
			socketDeviceName = device.Name;
			Task.Run(() => Listen(newSocket));
			return true;
		}

		private void Listen(BluetoothSocket listening)
		{
			try
			{
				listening.Connect();
				ConnectionEstablished?.Invoke(this, EventArgs.Empty);
				var reader = new StreamReader(listening.InputStream);
				string line;
				while ((line = reader.ReadLine()) != null)
				{
					if (line.Length > 0)
						PublishBarcodeScanEvent(new ScanningEventArgs(CreateBarcodeResult(line, Symbology.Undefined, null)));
				}
			}
			catch (Exception e) when (e is IOException || e is Java.IO.IOException)
			{
				Logger?.Warning(e, "Bluetooth scanner connection lost");
			}

			listening.Close();
			if (socket == listening)
				socket = null;
			ConnectionLost?.Invoke(this, EventArgs.Empty);
		}

		public void Disconnect(bool forgetDevice)
		{
			if (forgetDevice)
				SelectedDeviceName = null;
			var closing = socket;
			socket = null;
			closing?.Close();
		}

		public void NavigateToPairingScreen()
		{
			var intent = new Intent(Android.Provider.Settings.ActionBluetoothSettings);
			intent.AddFlags(ActivityFlags.NewTask);
			Application.Context.StartActivity(intent);
		}

		public override void ConnectScanner() => EnableScanner(true);

		public override void DisconnectScanner() => Disconnect(false);

		public override void ShutdownScanner() => Disconnect(false);
	}
}
