/*
 * Formats an enum name with an upper-case first letter and the rest in lower case, so TRUCK
 * becomes "Truck".
 */
using Ralbebex.Mobile.Dvir.Model.Enums;
using System;

namespace Ralbebex.Mobile.Dvir.Model.Utils
{
    public static class DVSCStringExtension
    {
        public static string FormatAssetEnum(this ModelEnums.AssetTypeEnum type)
        {
            string assetType = type.ToString();
            return Char.ToUpper(assetType[0]) + assetType.Substring(1).ToLower();
        }

    }
}
