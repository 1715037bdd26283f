/*
 * Holds a barcode audit record owned by another entity: the value, the reason, the time and
 * whether it was scanned.
 */
using System;
using GARVEVEX.Foundation.Core.Models;

namespace Ralbebex.Mobile.Persistence.Entities
{
    public class BarcodeAuditEntity : OwnedEntityBase
    {
        #region Properties
        public string Value { get; set; }
        public ScanAuditReason Reason { get; set; }
        public DateTime TStamp { get; set; }
        public bool Scanned { get; set; }
        #endregion
    }

    public enum ScanAuditReason
    {
        None,
        Bad,
        /// <summary>
        /// These aliases share values, so WrongBarcode equals Bad and DuplicateBarcode equals
        /// Duplicate.
        /// </summary>
        WrongBarcode = Bad,
        Duplicate,
        DuplicateBarcode = Duplicate,
    }

}
