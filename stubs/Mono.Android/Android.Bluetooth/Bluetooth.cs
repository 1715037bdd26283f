// Stand-in for the Android runtime (Mono.Android): android.bluetooth; the devices device.xml pairs (`Pair`), and RFCOMM sockets whose input is the lines the host's `scan` command sends (`PullTrigger`) to every connected one.
using System.Collections.Generic;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Text;
using Java.Util;

namespace Android.Bluetooth
{
	public sealed class BluetoothAdapter : Java.Lang.Object
	{
		static readonly List<BluetoothDevice> bonded = new List<BluetoothDevice> ();

		BluetoothAdapter ()
		{
		}

		public static BluetoothAdapter DefaultAdapter { get; } = new BluetoothAdapter ();

		public ICollection<BluetoothDevice> BondedDevices {
			get {
				lock (bonded)
					return bonded.ToList ();
			}
		}

		/// <summary>Pairs the device (the user did it in the system settings).</summary>
		public static void Pair (string name)
		{
			lock (bonded)
				bonded.Add (new BluetoothDevice (name));
		}

		/// <summary>The scanner's trigger: each connected socket receives the barcode as a line.</summary>
		public static void PullTrigger (string data) => BluetoothSocket.Send (data + "\r\n");
	}

	public sealed class BluetoothDevice : Java.Lang.Object
	{
		internal BluetoothDevice (string name)
		{
			Name = name;
		}

		public string Name { get; }

		public BluetoothSocket CreateRfcommSocketToServiceRecord (UUID uuid) => new BluetoothSocket ();
	}

	public sealed class BluetoothSocket : Java.Lang.Object
	{
		static readonly List<BluetoothSocket> connected = new List<BluetoothSocket> ();
		AnonymousPipeServerStream remote;
		bool closed;

		internal BluetoothSocket ()
		{
		}

		public Stream InputStream { get; private set; }
		public bool IsConnected { get; private set; }

		public void Connect ()
		{
			lock (connected) {
				if (closed)
					throw new Java.IO.IOException ("socket closed");
				remote = new AnonymousPipeServerStream (PipeDirection.Out);
				InputStream = new AnonymousPipeClientStream (PipeDirection.In, remote.ClientSafePipeHandle);
				IsConnected = true;
				connected.Add (this);
			}
		}

		/// <summary>The remote end goes first, so that a read in progress ends.</summary>
		public void Close ()
		{
			lock (connected) {
				connected.Remove (this);
				closed = true;
				IsConnected = false;
				remote?.Dispose ();
			}
			InputStream?.Dispose ();
		}

		internal static void Send (string text)
		{
			var bytes = Encoding.ASCII.GetBytes (text);
			lock (connected)
				foreach (var socket in connected) {
					socket.remote.Write (bytes, 0, bytes.Length);
					socket.remote.Flush ();
				}
		}
	}
}
