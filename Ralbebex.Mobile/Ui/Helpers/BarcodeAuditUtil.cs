/*
 * Records scan audit entries for one stop in the database. Each recorded scan becomes a
 * BarcodeAuditEntity owned by the stop id, stamped with local time and holding the scan text made
 * serializable by the GS1 parser. The database service and the unexpected-item setting are
 * resolved once at construction, so later configuration changes do not affect an existing
 * instance. Duplicate barcodes are always stored, while wrong barcodes are stored only when
 * unexpected-item capture is enabled.
 */
using System;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.Utils;
using GARVEVEX.Foundation.Core.UnityExt;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Persistence.Entities;

namespace Ralbebex.Mobile.Ui.Helpers
{
    public class BarcodeAuditUtil
    {
        /// <summary>
        /// The db service.
        /// </summary>
        protected IDatabaseService DbService { get; set; }

        /// <summary>
        /// The stop identifier.
        /// </summary>
        protected string StopId { get; set; }

        /// <summary>
        /// This is read once in the constructor and decides whether AddBadBarcode writes anything.
        /// </summary>
        public bool CaptureUnexpectedItems { get; private set; }

        public BarcodeAuditUtil(string stopId)
        {
            StopId = stopId;
            DbService = Resolver.Resolve<IDatabaseService>();
            CaptureUnexpectedItems = Resolver.Resolve<IConfiguration>().CaptureUnexpectedItems;
        }

        public void AddDuplicateBarcode(string scanText, bool scanned = true)
        {
            AddScan(scanText, ScanAuditReason.DuplicateBarcode, scanned);
        }

        public void AddBadBarcode(string scanText, bool scanned = true)
        {
            if(CaptureUnexpectedItems)
            {
                AddScan(scanText, ScanAuditReason.WrongBarcode, scanned);
            }
        }

        private string PrepareTextForSerialization(string scanText)
        {
            return GS1BarcodeParser.MakeGS1BarcodeSerializable(scanText);
        }

        protected void AddScan(string scanText, ScanAuditReason reason, bool scanned = true)
        {
            // Each call inserts a new row with no duplicate check, so repeated calls produce
            // repeated entries.
            DbService.Insert(new BarcodeAuditEntity
            {
                OwnerId = StopId,
                Reason = reason,
                Value = PrepareTextForSerialization(scanText),
                TStamp = DateTime.Now,
                Scanned = scanned
            });
        }
    }
}
