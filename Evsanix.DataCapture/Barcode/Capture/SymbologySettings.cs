using System.Collections.Generic;
using System.Linq;
using Evsanix.DataCapture.Barcode.Additions;
using Evsanix.DataCapture.Barcode.Data;
using Java.Lang;

namespace Evsanix.DataCapture.Barcode.Capture
{
    public sealed partial class SymbologySettings
    {
        /// <summary>
        /// Configure which active symbol count shall be used for the symbology.
        /// </summary>
        public ICollection<short> ActiveSymbolCounts
        {
            // Each read builds a new HashSet from the native set, so adding to the returned
            // collection does not change the settings; assign the property instead.
            get => ActiveSymbolCountsInternal.Select(s => s.ShortValue()).ToHashSet();
            // Each short is boxed into a Java Short so the native set gets Java objects; duplicate
            // counts collapse into one entry.
            set => ActiveSymbolCountsInternal = value.Select(s => new Short(s)).ToHashSet();
        }
        
        /// <summary>
        /// Configure which checksums should be validated when decoding barcodes.
        /// </summary>
        public Checksum Checksums
        {
            // The native EnumSet is turned into the managed Checksum value on every read, so the
            // result is a snapshot.
            get => ChecksumsInternal().GetChecksum();
            // The whole checksum set is replaced, not merged, so checksums absent from value are
            // disabled.
            set => ChecksumsInternal(value.GetEnumSet());
        }
    }
}
