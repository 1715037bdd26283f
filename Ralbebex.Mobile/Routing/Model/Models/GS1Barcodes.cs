/*
 * Keeps an entity's GS1 barcodes as a list, adding each distinct value once and saving it straight
 * away through the database service. It can also copy a set for another owner.
 */
using GARVEVEX.Foundation.Core.Interfaces;
using System.Collections.Generic;
using System.Linq;

namespace Ralbebex.Mobile.Routing.Model.Models
{
    public class GS1Barcodes
    {
        public List<GS1Barcode> GS1BarcodeList { get; set; }

        /// <summary>
        /// Creates the list on first use; a value already present by exact, case-sensitive match is
        /// skipped, so it is neither added nor inserted again.
        /// </summary>
        public void AddGS1Barcode(string barcode, string ownerId)
        {
            if (this.GS1BarcodeList == null)
            {
                this.GS1BarcodeList = new List<GS1Barcode>();
            }

            if (!this.GS1BarcodeList.Any(gs1 => gs1.Value.Equals(barcode)))
            {
                var gs1 = new GS1Barcode()
                {
                    Value = barcode,
                    OwnerId = ownerId
                };
                this.GS1BarcodeList.Add(gs1);
                GARVEVEX.Foundation.Core.UnityExt.Resolver.Resolve<IDatabaseService>().Insert(gs1);
            }
        }

        public bool HasGS1Barcodes => this.GS1BarcodeList?.Any() ?? false;

        /// <summary>
        /// Returns null when the source is null or empty; otherwise each barcode is cloned by
        /// value.
        /// </summary>
        internal static GS1Barcodes CloneBarcodes(GS1Barcodes src, string id)
        {
            GS1Barcodes result = null;
            if (src != null && src.HasGS1Barcodes)
            {
                result = new GS1Barcodes()
                {
                    GS1BarcodeList = src.GS1BarcodeList.Select(gs1 => gs1.Clone()).ToList()
                };
            }
            return result;
        }
    }
}
