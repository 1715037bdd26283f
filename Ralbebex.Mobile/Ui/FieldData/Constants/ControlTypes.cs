/*
 * Converts a form field's type string into one of the upper-case control type codes below, or
 * rejects it. ToControlType does the mapping: it upper-cases the input, passes known codes through
 * and may turn SCAN into COMPLEXLISTCONTROL. GetControlType wraps it and throws for unknown types.
 * ValidControlType, IsEntryType and IsScanControl build their answers on these two.
 */
namespace Ralbebex.Mobile.Ui.FieldData.Constants
{
    using System;
    using Mobile.Ui.FieldData.ViewModels;

    public class ControlTypes
    {
        public const string Label = "LABEL";
        public const string Text = "TEXT";
        public const string Numeric = "NUMERIC";
        public const string Decimal = "DECIMAL";
        public const string YesNo = "YESNO";
        public const string Memo = "MEMO";
        public const string Scan = "SCAN";
        public const string ComplexListControl = "COMPLEXLISTCONTROL";
        public const string Image = "IMAGE";
        public const string Combo = "COMBO";
        public const string Signature = "SIGNATURE";
        public const string DateTime = "DATETIME";

        public static string GetControlType(FormFieldViewModel field)
        {
            return GetControlType(field.Type, field);
        }

        /// <summary>
        /// Turns a null result from ToControlType into a NotSupportedException naming the raw type,
        /// so public callers get a known code or an exception.
        /// </summary>
        private static string GetControlType(string type, FormFieldViewModel field)
        {
            var controlType = ToControlType(type, field);
            if (controlType == null)
                throw new NotSupportedException("Field data control type not supported: " + type);

            return controlType;

        }

        public static string ToControlType(string type, FormFieldViewModel field)
        {
            // Matching ignores case because the switch tests the upper-cased type, and the
            // returned code is upper-cased too, so "text" yields "TEXT".
            switch (type.ToUpper())
            {
                case Label:
                case Text:
                case Numeric:
                case Decimal:
                case YesNo:
                case Memo:
                case Image:
                case Combo:
                case Signature:
                case DateTime:
                    return type.ToUpper();

                // SCAN becomes COMPLEXLISTCONTROL only when a field is supplied and its Data and
                // Owner pass the complex-list check; with a null field it stays SCAN.
                case Scan:
                    if (field != null)
                    {
                        if (ComplexListControlFormFieldViewModel.IsComplexListControl(field.Data,  field.Owner))
                        {
                            return ComplexListControl.ToUpper();
                        }
                    }

                    return type.ToUpper();
            }
            return null;
        }

        /// <summary>
        /// Passes no field, so "scan" counts as valid without the complex-list check.
        /// </summary>
        public static bool ValidControlType(string type)
        {
            return ToControlType(type, null) != null;
        }
    
        public static bool IsEntryType(FormFieldViewModel field)
        {
            var controlType = GetControlType(field);

            // A scan field that resolves to COMPLEXLISTCONTROL no longer equals Scan, so it is not
            // counted as an entry type.
            return controlType == Text || controlType == Decimal || controlType == Numeric || controlType == Scan;
        }

        public static bool IsScanControl(FormFieldViewModel field)
        {
            var controlType = GetControlType(field);

            return controlType == Scan;
        }

    }
}
