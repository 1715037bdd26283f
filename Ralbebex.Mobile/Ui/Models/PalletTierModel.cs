/*
 * Shows a pallet surrogate as one row, with pallet icons, an item count and its own ordering. It
 * expects Item to be a PalletSurrogate, which the factory guarantees by creating this model only
 * for pallet surrogates.
 */
using System;
using System.Linq;
using Ralbebex.Mobile.Core.Util;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Routing.Model.Scripts;
using Resource = Ralbebex.Mobile.Ui.Strings.Resource;

namespace Ralbebex.Mobile.Ui.Models
{
    public class PalletTierModel : T2020ItemTierModel
    {
        #region Constructor

        public PalletTierModel(Item item) : base(item)
        {

        }
        #endregion

        /// <summary>
        /// A set HighlightColorKey overrides the inherited background color key.
        /// </summary>
        protected override string BackgroundColorKey => HighlightColorKey ?? base.BackgroundColorKey;

        public string HighlightColorKey { get; set; }

        #region Icons
        public override string UncheckedImageName
        {
            get
            {
                var uncheckedImageName = "Pallet.png";
                var palletItem = Item as PalletSurrogate;
                // The scan icon is used only when the pallet has items, its stop requires
                // scanning, and the purpose of at least one item requires item scans.
                if (palletItem.Items.Count > 0 && palletItem.ParentStop.ScanRequired)
                {
                    if (palletItem.Items.Any(itm => PurposeMap.GetById(itm.PurposeId).ScanItemsRequired))
                        uncheckedImageName = "Pallet_scan.png";
                }
                return uncheckedImageName;
            }
        }

        public override string CheckedImageName
        {
            get { return "Pallet_checked.png"; }
        }
        #endregion

        #region Info Text

        public override string QuantityInfo
        {
            get
            {
                var palletItem = Item as PalletSurrogate;
                return Localization.Format(Resource.Common_PalletItemCount, palletItem.Items.Count);
            }
        }
        #endregion

        #region IComparable

        /// <summary>
        /// Pallets order among themselves by ItemKey. Against anything else this returns -1, so
        /// pallets sort first.
        /// </summary>
        public override int CompareTo(object obj)
        {
            PalletTierModel palletModel = obj as PalletTierModel;
            if (palletModel != null)
            {
                 return Item.ItemKey.CompareTo(palletModel.Item.ItemKey);
            }

            return -1;
        }
        #endregion
    }
}
