/*
 * Looks up receipt formats by type or id, and saves raw HTML, final HTML and signatures per stop
 * id; only SaveFinalHTML returns a string.
 */
using Ralbebex.Mobile.Core.Messages;
using System.Collections.Generic;

namespace Ralbebex.Mobile.Core.Interfaces
{
	public interface IFormatReceiptService
	{
		IEnumerable<SyncResponseReceiptFormat> ReceiptFormatOptions(ReceiptFormatType type);
		SyncResponseReceiptFormat ReceiptFormatById(string id);
		bool HasReceiptFormatOptions(ReceiptFormatType type);

		bool HasVueReceipts { get; }
		bool HasStopReceipts { get; }

		void SaveRawHTML(string stopId, string receiptHTML);
		string SaveFinalHTML(string stopId, string generatedHTML);
		void SaveSignature(string stopId, string signature);
	}
}
