/*
 * Checks that a summary field's type string names one of four supported control types and returns
 * it in upper case, throwing for anything else. SummaryFieldType exposes the same four values
 * under the names the view models use, plus a separate "MISC" name.
 */
using System;
using Ralbebex.Mobile.SummaryForms.Entities;

namespace Ralbebex.Mobile.Ui.SummaryForms.Constants
{
    public class ControlTypes
    {
        public const string MLRoute = "MLROUTE";
        public const string FieldData = "FIELD DATA";
        public const string Expressions = "EXPRESSIONS";
        public const string LiteralsMisc = "LITERALS MISC";

        /// <summary>
        /// The field types as SummaryFieldViewModel switches on them; literals and miscellaneous
        /// values share the one "LITERALS MISC" type, so Miscellaneous only names it apart.
        /// </summary>
        public static class SummaryFieldType
        {
            public const string MLXRoute = MLRoute;
            public const string DataItem = FieldData;
            public const string Expression = Expressions;
            public const string Literal = LiteralsMisc;
            public const string Miscellaneous = "MISC";
        }

        public static String GetFieldType(ISummaryField field)
        {
            return GetFieldType(field.Type);
        }

        /// <summary>
        /// The input is upper-cased before matching, so "field data" returns "FIELD DATA". A null
        /// type throws from ToUpper. Any other value, including "MISC", throws
        /// NotSupportedException.
        /// </summary>
        private static String GetFieldType(String type)
        {
            switch (type.ToUpper())
            {
                case MLRoute:
                case FieldData:
                case Expressions:
                case LiteralsMisc:
                    return type.ToUpper();
                default:
                    throw new NotSupportedException("Summary field control type not supported: " + type.ToUpper());
            }
        }
    }
}
