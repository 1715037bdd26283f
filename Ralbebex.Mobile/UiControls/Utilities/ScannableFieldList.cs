/*
 * Routes scanned barcodes into registered text inputs, which can be Entry controls or
 * XFormEntryField controls, kept as objects in the order they were added. With one field, every
 * successful scan fills it. With several, the first focused field gets the barcode, and focus
 * moves to the next field when that field is empty. The unfocusOnScan flag records whether this
 * list moved focus itself, so the last field is unfocused only after an automatic advance. A scan
 * that no field takes triggers a platform bad beep.
 */
namespace Ralbebex.Mobile.UiControls.Utilities
{
    using System;
    using System.Collections.Generic;
    using Ralbebex.Mobile.Core.Interfaces;
    using GARVEVEX.Foundation.Core.UnityExt;
    using GARVEVEX.Foundation.Scanning.Models;
    using GARVEVEX.Foundation.Ui.Controls.XamlForms;
    using Xamarin.Forms;

    /// <summary>
    /// List of scannable input fields to enable the scan barcode to auto fill any available field.
    /// </summary>
    public class ScannableFieldList
    {
        /// <summary>
        /// The order of this list decides which field counts as next after a scan.
        /// </summary>
        private List<object> scannableFields = new List<object>();
        public bool unfocusOnScan = false;

        /// <summary>
        /// Add an input field that can recieve a barcode scan.
        /// </summary>
        /// <param name="field">input field</param>
        /// <param name="onFocus">optional event handler for field OnTextfieldFocus</param>
        public void Add(XFormEntryField field, EventHandler<FocusEventArgs> onFocus)
        {
            scannableFields.Add(field);
            field.RegisterOnFocus(onFocus);
        }

        /// <summary>
        /// Add an Xamarin Forms Entry field that can recieve a barcode scan.
        /// </summary>
        /// <param name="entry">input field</param>
        /// <param name="onFocus">optional onfocus handler</param>
        public void Add(Entry entry, EventHandler<FocusEventArgs> onFocus = null)
        {
            scannableFields.Add(entry);
            entry.Focused += onFocus;
        }

        /// <summary>
        /// Call this method on Listview.ScannedBarcodeReceived event handler.
        /// </summary>
        /// <param name="result">the scanned barcode</param>
        public void HandleBarcode(BarcodeResult result)
        {
            // Failed scans are ignored entirely, without a beep.
            if (result.Success)
            {
                if (scannableFields.Count == 1)
                {
                    // A single field is filled whether or not it has focus, and no beep follows.
                    SetFieldText(scannableFields[0], result.Barcode);
                    return;
                }
                else if (scannableFields.Count > 1)
                {
                    for (int i = 0; i < scannableFields.Count; i++)
                    {
                        if (UpdateIfFocused(scannableFields[i], result.Barcode))
                        {
                            UpdateFieldFocus(scannableFields[i], i + 1);
                            return;
                        }
                    }

                    // No field had focus, so the auto-advance state is dropped before the beep. An
                    // empty list skips both branches and also reaches the beep.
                    unfocusOnScan = false;
                }

                Resolver.Resolve<IPlatformSpecificService>().BadBeep();
            }
        }

        /// <summary>
        /// Example with fields A, B and C, where A has focus and B is empty: the scan fills A, B
        /// gets focus and the flag is set. The next scan fills B and moves focus to C if C is
        /// empty. After C is filled, nextIndex 3 equals the count, and because the flag is set, C
        /// is unfocused. If B already had text, the flag is cleared and focus stays on A.
        /// </summary>
        private void UpdateFieldFocus(object field, int nextIndex)
        {
            if (nextIndex < scannableFields.Count)
            {
                object nextField = scannableFields[nextIndex];
                // encourage entering data by focusing next item if empty
                if (string.IsNullOrEmpty(GetFieldText(nextField)))
                {
                    Focus(nextField);
                    unfocusOnScan = true;
                }
                else
                {
                    unfocusOnScan = false;
                }
            }
            else if (unfocusOnScan)
            {
                Unfocus(field);
            }
        }

        private string GetFieldText(object field)
        {
            if (field is XFormEntryField xForm)
            {
                return xForm.FieldText;
            }

            if (field is Entry entry)
            {
                return entry.Text;
            }

            // Any other type reads as empty.
            return "";
        }

        private string SetFieldText(object field, string str)
        {
            if (field is XFormEntryField xForm)
            {
                xForm.FieldText = str;
            }

            if (field is Entry entry)
            {
                entry.Text = str;
            }

            // The return value is always an empty string, and the caller ignores it.
            return "";
        }

        private bool UpdateIfFocused(object field, string barcode)
        {
            if (field is XFormEntryField xForm)
            {
                return xForm.UpdateIfFocused(barcode);
            }

            if (field is Entry entry)
            {
                // An Entry is written only while it has focus, and its focus state is the result,
                // so an unfocused Entry lets the search continue.
                if (entry.IsFocused)
                {
                    entry.Text = barcode;
                }

                return entry.IsFocused;
            }

            return false;
        }

        private void Focus(object field)
        {
            if (field is XFormEntryField xForm)
            {
                xForm.Focus();
            }

            if (field is Entry entry)
            {
                entry.Focus();
            }
        }

        /// <summary>
        /// Dispatches by control type, and any other type is left alone.
        /// </summary>
        private void Unfocus(object field)
        {
            if (field is XFormEntryField xForm)
            {
                xForm.Unfocus();
            }

            if (field is Entry entry)
            {
                entry.Unfocus();
            }
        }
    }
}
