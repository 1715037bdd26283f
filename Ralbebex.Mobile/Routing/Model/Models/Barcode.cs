/*
 * Holds an item's barcodes, serialized as repeated Barcode elements; each barcode has a Key
 * attribute and an optional Type attribute. Typed or scanned text is appended through AddBarcode.
 * Matches tests a code against the stored keys. Cloning copies each barcode under a new owner id.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Xml.Serialization;

using GARVEVEX.Foundation.Core.Models;

namespace Ralbebex.Mobile.Routing.Model.Models
{
    public class Barcodes
    {
        /// <summary>
        /// All barcodes
        /// </summary>
        [XmlElement("Barcode", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public List<Barcode> BarcodeList { get; set; }

        /// <summary>
        /// Save barcode that was typed by user or scanned during delivery...
        /// </summary>
        /// <param name="text"></param>
        public void AddBarcode(string text)
        {
            if (BarcodeList == null)
            {
                BarcodeList = new List<Barcode>();
            }
            // The new barcode carries only the key, with no type and no ids until InitializeDbIds
            // runs.
            BarcodeList.Add(new Barcode(text));
        }

        /// <summary>
        /// Check if this item has barcodes...
        /// </summary>
        public bool HasBarcodes { get { return BarcodeList != null && BarcodeList.Any(); } }

        public void InitializeDbIds(string ownerId)
        {
            if (HasBarcodes)
            {
                BarcodeList.ForEach(obj => obj.InitializeDbIds(ownerId));
            }
        }
        public bool Matches(string barcode)
        {
            // Exact, case-sensitive comparison against Key only; BarcodeType is ignored, and an
            // absent list never matches.
            return BarcodeList != null && BarcodeList.Any(bc => barcode.Equals(bc.Key));
        }

        public static Barcodes CloneBarcodes(Barcodes src, string ownerId)
        {
            Barcodes newBarcodes = null;
            // A null or empty source gives null rather than an empty container.
            if (src != null && src.HasBarcodes)
            {
                newBarcodes = new Barcodes();
                newBarcodes.BarcodeList = new List<Barcode>();
                src.BarcodeList.ForEach(bc =>
                {
                    var newBarcode = bc.CloneBarcode(ownerId);
                    newBarcodes.BarcodeList.Add(newBarcode);
                });
            }
            return newBarcodes;
        }
    }

    /// <summary>
    /// Represent item's barcode object
    /// </summary>
    public class Barcode : OwnedEntityBase, IComparable
    {
        [XmlAttribute("Key")]
        public string Key { get; set; }
        [XmlAttribute("Type")]
        public string BarcodeType { get; set; }

        //Empty ctor for serializer
        public Barcode() { }

        public Barcode(string key)
        {
            Key = key;
        }
        
        public Barcode(string key, string barcodeType)
        {
            Key = key;
            BarcodeType = barcodeType;
        }

        /// <summary>
        /// Keeps key and type but gives the copy ids for the new owner.
        /// </summary>
        public Barcode CloneBarcode(string ownerId)
        {
            var barcode = new Barcode(Key, BarcodeType);
            barcode.InitializeDbIds(ownerId);
            return barcode;
        }

        /// <summary>
        /// Orders by Key, then BarcodeType, using culture-sensitive String.Compare; any argument
        /// that is not a Barcode, null included, throws ArgumentException.
        /// </summary>
        public int CompareTo(object obj)
        {
            Barcode barcode = obj as Barcode;
            if (barcode != null)
            {
                var result = String.Compare(Key, barcode.Key);
                if (result == 0) result = String.Compare(BarcodeType, barcode.BarcodeType);
                return result;
            }
            throw new ArgumentException("Barcode can't be compared to other objects");
        }
    }
}
