/*
 * Maps a Java enum constant of CompositeFlagInternal to the matching managed CompositeFlag value
 * through a chain of comparisons, one for each of six known constants.
 */
using System;
using Android.Runtime;
using Java.Util;
using Evsanix.DataCapture.Barcode.Data;
using Evsanix.DataCapture.Core.Additions;

namespace Evsanix.DataCapture.Barcode.Additions
{
    internal static class CompositeFlagExtensions
    {
        /// <summary>
        /// Converts to the enumaration type.
        /// </summary>
        /// <returns>The enumaration type.</returns>
        public static CompositeFlag GetCompositeFlag(this Java.Lang.Enum value)
        {
            ArgumentValidation.RequireNotNull(value, nameof(value));

            // Each test compares value with one CompositeFlagInternal constant, and the first
            // match returns.
            if (value == CompositeFlagInternal.Gs1TypeA)
            {
                return CompositeFlag.Gs1TypeA;
            }
            if (value == CompositeFlagInternal.Gs1TypeB)
            {
                return CompositeFlag.Gs1TypeB;
            }
            if (value == CompositeFlagInternal.Gs1TypeC)
            {
                return CompositeFlag.Gs1TypeC;
            }
            if (value == CompositeFlagInternal.Linked)
            {
                return CompositeFlag.Linked;
            }
            if (value == CompositeFlagInternal.None)
            {
                return CompositeFlag.None;
            }
            if (value == CompositeFlagInternal.Unknown)
            {
                return CompositeFlag.Unknown;
            }

            // A value matching none of the six constants falls back to None, the same result as
            // CompositeFlagInternal.None, so callers cannot tell the two apart.
            return CompositeFlag.None;
        }
    }
}
