/*
 * Builds the barcode entry row for a form field and wires its focus, tap and button events to the
 * hosting page. On focus the page gets this field and a CreateNewEntry callback chosen by
 * NewEntryDecision. With a physical scanner that callback validates or processes the current value
 * before adding a row; otherwise it only adds a row. On losing focus the text is checked for
 * duplicates, and a duplicate row is deleted from storage and from the list. Without a physical
 * scanner a scan button sits beside the entry, and fields without manual input get a transparent
 * overlay button that takes the taps.
 */
using Ralbebex.Mobile.Core.Constants;
using Ralbebex.Mobile.Ui.Converters;
using Ralbebex.Mobile.Ui.FieldData.ViewModels;
using Ralbebex.Mobile.UiControls;
using GARVEVEX.Foundation.Core.Extensions;
using GARVEVEX.Foundation.Scanning.Interfaces;
using Ralbebex.Mobile.Ui.Dialogs;
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using Unity;
using Xamarin.Forms;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Ui.Dialogs;
using System.Collections.Generic;
using Ralbebex.Mobile.Ui.Extensions;
using ILoggerService = GARVEVEX.Foundation.Core.Interfaces.ILoggerService;
using Ralbebex.Mobile.Core.Enums;
using Ralbebex.Mobile.UiControls.Models;
using Ralbebex.Mobile.Ui.FieldData.ValueConverters;
using Ralbebex.Mobile.FieldData;

namespace Ralbebex.Mobile.Ui.FieldData.Views
{
    public class FieldDataScanView : FieldDataViewBase
    {
        /// <summary>
        /// Filled by Unity property injection because of the Dependency attribute, when the view is
        /// built up through the container.
        /// </summary>
        [Unity.Dependency]
        public ILoggerService Logger { get; set; }

        /// <summary>
        /// Gets form field control.
        /// </summary>
        /// <param name="field">Instance of type <see cref="FormFieldViewModel"/>.</param>
        /// <returns>Instance of type <see cref="View"/>.</returns>
        protected override View GetControl(FormFieldViewModel field)
        {
            field.Values.CollectionChanged -= (s, e) => Values_CollectionChanged(s, e, field);
            field.Values.CollectionChanged += (s, e) => Values_CollectionChanged(s, e, field);

            // Read once here to pick the layout; NewEntryDecision asks the scanning service again
            // each time it runs.
            bool hasPhysicalScanner = Container.Resolve<IScanningService>().HasPhysicalScanner();

            // Example: AllowManual true and ReadOnly false gives KeyboardWedge; AllowManual false,
            // or any read-only field, gives DedicatedScanner.
            var entry = new CustomScanEntry(Container, field)
            {
                KeyboardMode = field.AllowManual && !field.ReadOnly ? KeyboardMode.KeyboardWedge : KeyboardMode.DedicatedScanner
            };

            // Text follows the value row that becomes the binding context. Enabled state is the
            // owning field's ReadOnly flag read through Parent and inverted, so a read-only field
            // disables the entry.
            entry.SetBinding(Entry.TextProperty, "Value");
            entry.SetBinding(VisualElement.IsEnabledProperty, "Parent.ReadOnly", converter: new InverseBoolConverter());
            if (!field.ReadOnly)
            {
                // Only editable fields connect ValueIsFocused to the entry's focus property.
                entry.SetBinding(CustomEntry.CustomEntryIsFocusedProperty, "ValueIsFocused");
            }

            entry.Keyboard = Keyboard.Default;
            // The entry starts input-transparent, so taps fall through to the layout's tap
            // recognizer. The Focused handler lifts this only when manual input is allowed, and
            // Unfocused restores it.
            entry.InputTransparent = true;

            var tgr = new TapGestureRecognizer();
            // A tap makes the tapped row the field's current value, assigning only when it
            // differs, and then asks that row to take focus.
            tgr.Tapped += delegate (object s, EventArgs e)
            {
                var value = (s as View).BindingContext as FieldDataValueViewModel;
                if (field.CurrentValue != value)
                {
                    field.CurrentValue = value;
                }

                value.SetFocus();
            };

            ParentPage.ScanningEnabled = true;

            if (!field.ReadOnly)
            {
                // On focus the page is told that this field is active and may scan, and it gets a
                // fresh CreateNewEntry callback bound to this field and entry. Whichever scan
                // field was focused last therefore owns the callback.
                entry.Focused += delegate (object s, FocusEventArgs e)
                {
                    if (field.AllowManual)
                    {
                        entry.InputTransparent = false;
                    }

                    var value = (s as View).BindingContext;

                    if (ParentPage != null)
                    {
                        ParentPage.ScanAllowed = true;
                        ParentPage.FocusedField = field;
                        NewEntryDecision(field, entry);
                    }
                };

                // Leaving the field blocks direct input again for manual fields and runs the
                // duplicate check on the text the entry now holds.
                entry.Unfocused += delegate
                {
                    if (field.AllowManual)
                    {
                        entry.InputTransparent = true;
                    }

                    ValidateAndHandleDuplicity(field, entry);
                };
            }

            StackLayout layout;

            // Without hardware scanning the row needs its own button that starts GetBarcode.
            if (!hasPhysicalScanner)
            {
                var button = new ScanButton(field.RowHeight);
                // The click installs the CreateNewEntry callback first. It then reaches the value
                // row through two Parent hops, from entry to grid to the StackLayout, whose
                // binding context is expected to be the row. The row is marked as scanned before
                // GetBarcode is awaited; nothing happens if that context is not a value row.
                button.Clicked += async delegate
                {
                    NewEntryDecision(field, entry);

                    var model = entry.Parent.Parent.BindingContext as FieldDataValueViewModel;

                    if (model != null)
                    {
                        model.Data.Scanned = true;
                        if (ParentPage != null)
                        {
                            ParentPage.FocusedField = field;
                        }
                        await GetBarcode(field, model);
                    }
                };
                button.BindingContext = field;
                // The button's binding context is the field itself, not a value row, so ReadOnly
                // is read straight from the field and the button hides for read-only fields.
                button.SetBinding(VisualElement.IsVisibleProperty, "ReadOnly", converter: new InverseBoolConverter());

                // A one-cell grid lets a second control sit on top of the entry in the same cell.
                var grid = new Grid { HeightRequest = field.RowHeight, HorizontalOptions = LayoutOptions.FillAndExpand };
                grid.RowDefinitions.Add(new RowDefinition { Height = field.RowHeight });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                grid.Children.Add(entry, 0, 0);

                // When manual input is not allowed, a transparent button added after the entry
                // covers it in cell 0,0 and receives the taps. For editable fields a click selects
                // the row and focuses the entry, so the Focused handler still runs.
                if (!field.AllowManual)
                {
                    var button2 = new Button
                    {
                        IsVisible = true,
                        HeightRequest = field.RowHeight,
                        BackgroundColor = Color.Transparent
                    };

                    if (!field.ReadOnly)
                    {
                        button2.Clicked += delegate (object s, EventArgs e)
                        {
                            var model = (s as View).BindingContext as FieldDataValueViewModel;
                            if (model != null)
                            {
                                field.CurrentValue = model;
                                entry?.Focus();
                            }
                        };
                    }

                    grid.Children.Add(button2, 0, 0);
                }

                layout = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    HeightRequest = field.RowHeight,
                    Children = { grid, button }
                };
            }
            else
            {
                layout = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    HeightRequest = field.RowHeight,
                    Children = { entry }
                };
            }

            // The recognizer sits on the whole row layout, so taps on the input-transparent entry
            // still reach it.
            layout.GestureRecognizers.Add(tgr);

            if (field.Data.UseExplicitLayout)
            {
                layout.VerticalOptions = LayoutOptions.End;
            }

            return layout;
        }

        /// <summary>
        /// Duplicates are rejected only when the field does not allow duplicate scans and is not a
        /// complex list field. IsDuplicate is asked about the entry's current text.
        /// </summary>
        private void ValidateAndHandleDuplicity(FormFieldViewModel field, Entry entry)
        {
            if (!field.Data.SupportDuplicateScan && !(field is ComplexListControlFormFieldViewModel) &&
                field.IsDuplicate(entry.Text))
            {
                DeleteEntry(field, entry);
                new DuplicateBarcodeDialog(entry.Text).Show();
            }
        }

        /// <summary>
        /// Of all rows whose stored value equals the entry text, the last one is removed, first
        /// from the database and then from Values. Example: rows A, B, A with text A lose the third
        /// row and keep the first. The height is recalculated here because Values_CollectionChanged
        /// only reacts to additions.
        /// </summary>
        private void DeleteEntry(FormFieldViewModel field, Entry entry)
        {
            var scannedWithDuplicates = field.Values.Where(x => x.Data.Value == entry.Text);
            field.DatabaseService.DeleteFieldDataValue(scannedWithDuplicates.Last().Data);
            field.Values.Remove(scannedWithDuplicates.Last());
            UpdateValueListViewHeight(field);
        }

        /// <summary>
        /// Only additions recalculate the list height; removals rely on callers such as
        /// DeleteEntry.
        /// </summary>
        private void Values_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e, FormFieldViewModel field)
        {
            if (e.Action == NotifyCollectionChangedAction.Add && field != null)
            {
                UpdateValueListViewHeight(field);
            }
        }

        /// <summary>
        /// Serves as the physical-scanner CreateNewEntry callback and does nothing when there is no
        /// current value. A repeatable field validates that value and adds a row only when it
        /// passes. A single-value field hands the value to ProcessBarcode and adds no row.
        /// </summary>
        private async Task ProcessBarcodeAndCreateNewEntry(FormFieldViewModel field, Entry entry)
        {
            var viewModel = field.CurrentValue;
            var barcode = viewModel?.Value;

            if (viewModel != null)
            {
                if (field.Repeatable)
                {
                    var barcodeValid = await IsBarcodeValid(field, viewModel, barcode);
                    if (barcodeValid)
                    {
                        CreateNewEntryIfPossible(field, entry);
                    }
                }
                else
                {
                    await ProcessBarcode(field, viewModel, viewModel.Value);
                }
            }
        }

        /// <summary>
        /// A row is appended only when the entry belongs to the last row, so scanning into an
        /// earlier row does not append; the new row is created on that row's Parent.
        /// </summary>
        private void CreateNewEntryIfPossible(FormFieldViewModel field, Entry entry)
        {
            var viewModel = entry.BindingContext as FieldDataValueViewModel;
            if (viewModel != null && viewModel.IsLast)
            {
                CreateNewEntry(viewModel.Parent);
            }
        }

        /// <summary>
        /// Runs on every focus or scan-button click. The installed callback captures this field and
        /// entry, replacing any callback installed earlier on the page.
        /// </summary>
        private void NewEntryDecision(FormFieldViewModel field, Entry entry)
        {
            var hasScanner = Container.Resolve<IScanningService>().HasPhysicalScanner();

            if (hasScanner)
            {
                ParentPage.CreateNewEntry = async () =>
                {
                    await ProcessBarcodeAndCreateNewEntry(field, entry);
                };
            }
            else
            {
                ParentPage.CreateNewEntry = () =>
                {
                    CreateNewEntryIfPossible(field, entry);
                };
            }
        }
    }
}
