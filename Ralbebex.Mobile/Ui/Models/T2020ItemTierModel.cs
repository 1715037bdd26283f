/*
 * Item tier model for T2020 that supplies display text, status image names and quantity text for
 * an item. It also decides whether scanned or typed text matches the item. Match either parses a
 * line number or tries a GS1 GTIN, then falls back to exact barcode comparison.
 * MatchesFindCriteria widens this with the base search, substring barcode hits and GTIN matches.
 * CompareTo orders items by sequence and then by item key.
 */
using System;
using System.Linq;
using Ralbebex.Mobile.Core.Util;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Ui.Resx;
using Ralbebex.Mobile.Ui.Util;
using GARVEVEX.Foundation.Core.Utils;
using Unity;
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.Models
{
    public class T2020ItemTierModel : ItemTierModel
    {
        public override string InfoText1
        {
            get
            {
                // Empty items show their key in place of a description, so the description is
                // decrypted only for non-empty items.
                string desc = Item.IsEmpty ? Item.ItemKey : Decrypter.Decrypt(Item.Desc);
                return GetItemProperty(Config.ItemCellLine2, desc);
            }
        }

        public override string InfoText2
        {
            get
            {
                string info = Item.IsEmpty ? String.Empty : Item.ItemKey;
                return GetItemProperty(Config.ItemCellLine3, info);
            }
        }

        public override string Purpose
        {
            get
            {
                return Item.IsEmpty ? String.Empty : PurposeMap.GetName(Item.PurposeId);
            }
        }

        public T2020ItemTierModel(Item item) : base(item)
        {
        }

        public override string UncheckedImageName
        {
            get
            {
                // Items without a non-empty parent job get the box image. Otherwise purpose
                // category "2" picks the pickup images and any other category picks the delivery
                // images, each with a scan variant when ScanRequired is set.
                if (Item.ParentJob != null && !Item.ParentJob.IsEmpty)
                {
                    if (PurposeMap.GetCategoryId(Item.PurposeId) == "2")
                    {
                        return (!Item.ScanRequired) ? "Pickup.png" : "Pickup_scan.png";
                    }
                    else if (PurposeMap.GetCategoryId(Item.PurposeId) == "1")
                    {
                        return (!Item.ScanRequired) ? "Delivery.png" : "Delivery_scan.png";
                    }
                    else
                    {
                        return (!Item.ScanRequired) ? "Delivery.png" : "Delivery_scan.png";
                    }
                }

                return "BoxPlus.png";
            }
        }

        public override string QuantityInfo
        {
            get
            {
                if (Item.IsEmpty)
                    return String.Empty;

                // For example, Pcs 10 with an adjustment total of -2 and ActualPcs 5 formats 5
                // against 8.
                int totalQty = Item.Pcs + Item.GetAdjustmentTotal(false);
                return Localization.Format(Strings.Common_AcceptedVsTotalQty, Item.ActualPcs, totalQty);
            }
        }

        public override bool Match(string matchStr)
        {
            if (Config.ParseLineNumbers)
            {
                // With line-number parsing on, the parsed line number replaces the input and a
                // missing or empty one fails, so GTIN matching is skipped in this mode.
                matchStr = T2020BarcodeParser.ParseLineNumber(matchStr)?.LineNumber;
                if (String.IsNullOrEmpty(matchStr)) return false;
            }
            else if (!String.IsNullOrEmpty(Item.GTIN))
            {
                var (gtinExists, gtinMatch) = MatchGTIN(matchStr);
                // A GTIN found in the scan decides the result on its own; otherwise exact barcode
                // matching runs.
                if (gtinExists) return gtinMatch;
            }

            return MatchBarcode(Item, matchStr);
        }

        public (bool, bool) MatchGTIN(string matchStr)
        {
            var gtinExists = false;
            var gtinMatch = false;

            try
            {
                var gs1Result = GS1BarcodeParser.ParseBarcode(matchStr, out gtinExists);
                if (gs1Result != null)
                {
                    gtinMatch = GS1BarcodeParser.MatchGTIN(gs1Result, Item.GTIN);
                }
            }
            catch { }

            return (gtinExists, gtinMatch);
        }

        public override bool MatchesFindCriteria(string findTextUpperCase)
        {
            if (String.IsNullOrEmpty(findTextUpperCase)) return false;
            if (base.MatchesFindCriteria(findTextUpperCase)) return true;
            if (Match(findTextUpperCase)) return true;

            // Once the exact matches fail, barcode keys that contain the text as a substring, or a
            // GTIN match, still count as found.
            var barcodes = Item.Barcodes?.BarcodeList;
            if (barcodes != null || !String.IsNullOrEmpty(Item.GTIN))
            {
                var (gtinExists, gtinMatch) = MatchGTIN(findTextUpperCase);
                return (barcodes != null ? barcodes.Any(barcode => barcode.Key.ToUpper().Contains(findTextUpperCase)) : false) || (gtinExists && gtinMatch);
            }

            return false;
        }

        public override int CompareTo(object obj)
        {
            if (!(obj is PalletTierModel))
            {
                T2020ItemTierModel otherItemModel = obj as T2020ItemTierModel;
                if (otherItemModel != null)
                {
                    // Sequence decides only when both items have a positive one; otherwise both
                    // keys must be non-null to compare keys. Pallets and all other cases go to the
                    // base comparison.
                    if (Item.Sequence > 0 && otherItemModel.Item.Sequence > 0)
                    {
                        return Item.Sequence.CompareTo(otherItemModel.Item.Sequence);
                    }
                    else if (Item.ItemKey != null && otherItemModel.Item.ItemKey != null)
					{
                        return Item.ItemKey.CompareTo(otherItemModel.Item.ItemKey);
					}
                }
            }
            return base.CompareTo(obj);
        }

        public static bool MatchBarcode(Item item, string matchStr)
        {
            // Input is trimmed and upper-cased, then compared for equality with each trimmed,
            // upper-cased key, so blank input never matches.
            matchStr = matchStr.Trim().ToUpper();
            if (String.IsNullOrEmpty(matchStr)) return false;

            return item.HasBarcodes && item.Barcodes.BarcodeList.Any(barcode => matchStr == barcode.Key.ToUpper().Trim());
        }
    }
}
