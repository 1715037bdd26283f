// Stand-in for the Android runtime (Mono.Android): android.nfc; the device has an adapter when device.xml turns NFC on (`Install`), and the host holds it to another phone: the push callbacks of the activity in front give the NDEF message and hear the push complete, and a received message comes to the app as the NDEF_DISCOVERED intent. NDEF messages in their byte form (MIME records).
using System.Collections.Generic;
using System.IO;
using System.Text;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;

namespace Android.Nfc
{
	public sealed class NfcAdapter : Java.Lang.Object
	{
		public const string ActionNdefDiscovered = "android.nfc.action.NDEF_DISCOVERED";
		public const string ExtraNdefMessages = "android.nfc.extra.NDEF_MESSAGES";

		static NfcAdapter installed;
		readonly Dictionary<Activity, ICreateNdefMessageCallback> pushCallbacks = new Dictionary<Activity, ICreateNdefMessageCallback> ();
		readonly Dictionary<Activity, IOnNdefPushCompleteCallback> completeCallbacks = new Dictionary<Activity, IOnNdefPushCompleteCallback> ();

		NfcAdapter ()
		{
		}

		/// <summary>The device has NFC, turned on (the host, from device.xml).</summary>
		public static void Install () => installed = new NfcAdapter ();

		public static NfcAdapter GetDefaultAdapter (Context context) => installed;

		public bool IsEnabled => true;

		public void SetNdefPushMessageCallback (ICreateNdefMessageCallback callback, Activity activity) => pushCallbacks [activity] = callback;

		public void SetOnNdefPushCompleteCallback (IOnNdefPushCompleteCallback callback, Activity activity) => completeCallbacks [activity] = callback;

		/// <summary>Held to another phone: the message the push callback of the activity in front gives (null: nothing to push).</summary>
		public NdefMessage Push (Activity front) => front != null && pushCallbacks.GetValueOrDefault (front) is ICreateNdefMessageCallback callback ? callback.CreateNdefMessage (new NfcEvent ()) : null;

		/// <summary>The other phone has the message: the activity's callback hears that the push is complete.</summary>
		public void PushComplete (Activity front) => completeCallbacks.GetValueOrDefault (front)?.OnNdefPushComplete (new NfcEvent ());

		/// <summary>A message from another phone: the activity that filters NDEF_DISCOVERED for its first record's MIME type gets it as the intent.</summary>
		public void Discover (NdefMessage message)
		{
			var intent = new Intent (ActionNdefDiscovered).SetType (message.GetRecords () [0].ToMimeType ()).PutExtra (ExtraNdefMessages, new IParcelable [] { message });
			ActivityThread.StartActivity (Application.Context, intent);
		}

		public interface ICreateNdefMessageCallback : IJavaObject
		{
			NdefMessage CreateNdefMessage (NfcEvent e);
		}

		public interface IOnNdefPushCompleteCallback : IJavaObject
		{
			void OnNdefPushComplete (NfcEvent e);
		}
	}

	public sealed class NfcEvent : Java.Lang.Object
	{
	}

	public sealed class NdefMessage : Java.Lang.Object, IParcelable
	{
		readonly NdefRecord [] records;

		public NdefMessage (NdefRecord record, params NdefRecord [] records)
		{
			this.records = new [] { record };
			if (records.Length > 0)
				this.records = System.Linq.Enumerable.ToArray (System.Linq.Enumerable.Concat (this.records, records));
		}

		/// <summary>The message in its byte form (as another phone sent it).</summary>
		public NdefMessage (byte [] data)
		{
			var read = new List<NdefRecord> ();
			using (var input = new BinaryReader (new MemoryStream (data))) {
				while (input.BaseStream.Position < data.Length) {
					var header = input.ReadByte ();
					var typeLength = input.ReadByte ();
					var payloadLength = (header & 0x10) != 0 ? input.ReadByte () : System.Buffers.Binary.BinaryPrimitives.ReadInt32BigEndian (input.ReadBytes (4));
					var idLength = (header & 0x08) != 0 ? input.ReadByte () : 0;
					var type = Encoding.ASCII.GetString (input.ReadBytes (typeLength));
					input.ReadBytes (idLength);
					read.Add (new NdefRecord (type, input.ReadBytes (payloadLength)));
				}
			}
			records = read.ToArray ();
		}

		public NdefRecord [] GetRecords () => records;

		/// <summary>Each record as a MIME record (TNF 2; message begin and end flags; a four-byte payload length).</summary>
		public byte [] ToByteArray ()
		{
			var output = new MemoryStream ();
			for (var i = 0; i < records.Length; i++) {
				var type = Encoding.ASCII.GetBytes (records [i].ToMimeType ());
				var payload = records [i].GetPayload ();
				output.WriteByte ((byte) (0x02 | (i == 0 ? 0x80 : 0) | (i == records.Length - 1 ? 0x40 : 0)));
				output.WriteByte ((byte) type.Length);
				var length = new byte [4];
				System.Buffers.Binary.BinaryPrimitives.WriteInt32BigEndian (length, payload.Length);
				output.Write (length);
				output.Write (type);
				output.Write (payload);
			}
			return output.ToArray ();
		}
	}

	public sealed class NdefRecord : Java.Lang.Object
	{
		readonly byte [] payload;

		readonly string mimeType;

		internal NdefRecord (string mimeType, byte [] payload)
		{
			this.mimeType = mimeType;
			this.payload = payload;
		}

		public string ToMimeType () => mimeType;

		public static NdefRecord CreateMime (string mimeType, byte [] mimeData) => new NdefRecord (mimeType, mimeData);

		public byte [] GetPayload () => payload;
	}
}
