/*
 * Translates checksum selections in both directions between a Java EnumSet of ChecksumInternal
 * constants and the managed Checksum flags enum. GetChecksum starts from None and ORs in one flag
 * for each internal constant the set contains. GetEnumSet does the reverse: it collects one
 * internal constant for each flag that is set, then builds an EnumSet from that list. Both methods
 * check the same eight members in the same order, so a new checksum member has to be added to both
 * to survive a round trip.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Util;
using Evsanix.DataCapture.Barcode.Data;
using Evsanix.DataCapture.Core.Additions;

namespace Evsanix.DataCapture.Barcode.Additions
{
    internal static class ChecksumExtensions
    {
        /// <summary>
        /// Converts to the enumeration.
        /// </summary>
        /// <returns>The enumeration.</returns>
        /// <param name="value">This value.</param>
        public static Checksum GetChecksum(this EnumSet value)
        {
            ArgumentValidation.RequireNotNull(value, nameof(value));

            // Because the result starts at None, an empty set, or one holding none of the eight
            // checked constants, yields Checksum.None.
            Checksum retValue = Checksum.None;
            if (value.Contains(ChecksumInternal.Mod10))
            {
                // Flags accumulate with |=, so a set holding Mod10 and Mod43 returns Mod10 | Mod43
                // rather than only the last match.
                retValue |= Checksum.Mod10;
            }
            if (value.Contains(ChecksumInternal.Mod11))
            {
                retValue |= Checksum.Mod11;
            }
            if (value.Contains(ChecksumInternal.Mod47))
            {
                retValue |= Checksum.Mod47;
            }
            if (value.Contains(ChecksumInternal.Mod103))
            {
                retValue |= Checksum.Mod103;
            }
            if (value.Contains(ChecksumInternal.Mod10AndMod10))
            {
                retValue |= Checksum.Mod10AndMod10;
            }
            if (value.Contains(ChecksumInternal.Mod10AndMod11))
            {
                retValue |= Checksum.Mod10AndMod11;
            }
            if (value.Contains(ChecksumInternal.Mod43))
            {
                retValue |= Checksum.Mod43;
            }
            if (value.Contains(ChecksumInternal.Mod16))
            {
                retValue |= Checksum.Mod16;
            }
            return retValue;
        }
        
        /// <summary>
        /// Gets an Enum Set for this value.
        /// </summary>
        /// <returns>The enum set.</returns>
        /// <param name="value">Value.</param>
        public static EnumSet GetEnumSet(this Checksum value)
        {
            ArgumentValidation.RequireNotNull(value, nameof(value));

            var list = new List<Java.Lang.Object>();
            // HasFlag is true only when every bit of the tested member is also set in value. Each
            // matching member adds its internal counterpart once, in this fixed order.
            if (value.HasFlag(Checksum.Mod10))
            {
                list.Add(ChecksumInternal.Mod10);
            }
            if (value.HasFlag(Checksum.Mod11))
            {
                list.Add(ChecksumInternal.Mod11);
            }
            if (value.HasFlag(Checksum.Mod47))
            {
                list.Add(ChecksumInternal.Mod47);
            }
            if (value.HasFlag(Checksum.Mod103))
            {
                list.Add(ChecksumInternal.Mod103);
            }
            if (value.HasFlag(Checksum.Mod10AndMod10))
            {
                list.Add(ChecksumInternal.Mod10AndMod10);
            }
            if (value.HasFlag(Checksum.Mod10AndMod11))
            {
                list.Add(ChecksumInternal.Mod10AndMod11);
            }
            if (value.HasFlag(Checksum.Mod43))
            {
                list.Add(ChecksumInternal.Mod43);
            }
            if (value.HasFlag(Checksum.Mod16))
            {
                list.Add(ChecksumInternal.Mod16);
            }

            // EnumSet.Of has fixed overloads for one to five elements, so the list count picks the
            // overload. For example, Mod10 | Mod11 collects two items and calls
            // EnumSet.Of(list[0], list[1]).
            switch (list.Count)
            {
                case 1:
                    return EnumSet.Of(list[0]);
                case 2:
                    return EnumSet.Of(list[0], list[1]);
                case 3:
                    return EnumSet.Of(list[0], list[1], list[2]);
                case 4:
                    return EnumSet.Of(list[0], list[1], list[2], list[3]);
                case 5:
                    return EnumSet.Of(list[0], list[1], list[2], list[3], list[4]);
                // Two kinds of input land here. A count of 0 (Checksum.None) gets an empty set,
                // because the loop adds nothing and EnumSet.Of cannot be called without an
                // element. Counts of 6 to 8 are added one at a time to the same empty set.
                default:
                    // NoneOf needs the Java class of ChecksumInternal to build an empty set, to
                    // which any collected elements are then added.
                    var set = EnumSet.NoneOf(Java.Lang.Class.FromType(typeof(ChecksumInternal)));
                    foreach (var item in list)
                    {
                        set.Add(item);
                    }
                    return set;
            }
        }
    }
}
