// Stand-in for the Android runtime (Mono.Android): android.nfc; the machine has no NFC chip, so there is no default adapter.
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

		NfcAdapter ()
		{
		}

		public static NfcAdapter GetDefaultAdapter (Context context) => null;

		public bool IsEnabled => false;

		public void SetNdefPushMessageCallback (ICreateNdefMessageCallback callback, Activity activity)
		{
		}

		public void SetOnNdefPushCompleteCallback (IOnNdefPushCompleteCallback callback, Activity activity)
		{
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

		public NdefRecord [] GetRecords () => records;
	}

	public sealed class NdefRecord : Java.Lang.Object
	{
		readonly byte [] payload;

		NdefRecord (string mimeType, byte [] payload)
		{
			MimeType = mimeType;
			this.payload = payload;
		}

		public string MimeType { get; }

		public static NdefRecord CreateMime (string mimeType, byte [] mimeData) => new NdefRecord (mimeType, mimeData);

		public byte [] GetPayload () => payload;
	}
}
