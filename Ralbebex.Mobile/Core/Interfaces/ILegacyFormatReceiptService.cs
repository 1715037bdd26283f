/*
 * Older receipt path: it records the last service LUID, stores receipt HTML against a LUID with
 * printed defaulting to false, and formats a receipt for a stop.
 */
using Ralbebex.Mobile.Core.Messages;

namespace Ralbebex.Mobile.Core.Interfaces
{
	public interface ILegacyFormatReceiptService
	{
		void SaveLastServiceLUID(int serviceLuid);
		void SaveReceiptToDB(string receiptHTML, int serviceLuid, SyncResponseReceiptFormat chosenFormat, bool printed = false);
		string FormatReceipt(string stopId, SyncResponseReceiptFormat receipt);
	}
}
