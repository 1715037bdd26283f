/*
 * Builds the Xamarin.Forms view for one form field and keeps it in step with the field's view
 * model. The standard layout stacks a header (name, validation text, add/camera/signature
 * buttons), a value list and a follow-up area. The explicit layout returns only the bound control.
 * Subclasses supply the per-value control through GetControl, and the static GetControlView
 * resolves the subclass registered under the field's control type name. ValueListView is the state
 * shared by the methods: PrepareView creates it, and after values are added, removed, scanned,
 * photographed or signed, UpdateValueListViewHeight is usually called to rebuild stack-layout rows
 * and resize it. Barcodes pass from GetBarcode through ProcessBarcode to IsBarcodeValid, which
 * clears the value when it is rejected.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Acr.XamForms.SignaturePad;
using Ralbebex.Mobile.FieldData.Entities;
using Ralbebex.Mobile.Ui.Core.Extensions;
using Ralbebex.Mobile.Ui.Dialogs;
using Ralbebex.Mobile.Ui.FieldData.ViewModels;
using Ralbebex.Mobile.Ui.FieldData.Constants;
using Ralbebex.Mobile.Ui.Helpers;
using Ralbebex.Mobile.Ui.Interfaces;
using Ralbebex.Mobile.Ui.UiElements;
using Ralbebex.Mobile.UiControls;
using GARVEVEX.Foundation.Core.Extensions;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.Utils;
using GARVEVEX.Foundation.Scanning.Interfaces;
using GARVEVEX.Foundation.Ui.Controls;
using GARVEVEX.Foundation.Ui.Controls.Utilities;
using GARVEVEX.Foundation.Ui.Dialogs;
using Unity;
using Xamarin.Forms;
using Ralbebex.Mobile.Core.Extensions;
using Ralbebex.Mobile.Core.Interfaces;

namespace Ralbebex.Mobile.Ui.FieldData.Views
{
    /// <summary>
    /// Base for the per-control-type field views. GetControlView resolves instances of this type
    /// from the resolver by control type name, so each subclass is registered under such a name.
    /// </summary>
    public abstract class FieldDataViewBase
    {
        /// <summary>
        /// Evaluated once, when the type is initialised, and shared by every header label.
        /// </summary>
        protected static double MediumFontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label));
        /// <summary>
        /// Height request for the "show all" button that GetLabel creates.
        /// </summary>
        private readonly int showAllButtonHeight = 50;

        protected FieldDataViewBase()
        {
        }

        /// <summary>
        /// Returns the editor or display control for a single value. BuildControl adds a focus
        /// handler to it, and in list rows its BindingContext is a FieldDataValueViewModel.
        /// </summary>
        protected abstract View GetControl(FormFieldViewModel field);

        public Application App => Application.Current;

        /// <summary>
        /// These four properties are filled by Unity property injection, so they are only set on
        /// instances built up by the container.
        /// </summary>
        [Unity.Dependency] public IUnityContainer Container { get; set; }
        [Unity.Dependency] public ILocalizationService Localization { get; set; }
        [Unity.Dependency] public IConfiguration Config { get; set; }
        [Unity.Dependency] public IFormatService Formatter { get; set; }

        /// <summary>
        /// Holds the value container created by the most recent PrepareView call: a
        /// VerticalStackLayout, a FieldDataListView or a plain ListView. Height updates and row
        /// rebuilds work on this view, so building another field with the same instance replaces
        /// it.
        /// </summary>
        protected View ValueListView { get; set; }

        /// <summary>
        /// Set by GetView through a cast, so it is null when the page is not a FieldDataFormView.
        /// </summary>
        public FieldDataFormView ParentPage { get; set; }

        public View GetView(Page page, FormFieldViewModel field, bool readOnly = false,
            bool explicitLayout = false)
        {
            ParentPage = page as FieldDataFormView;

            // The readOnly argument can only switch read-only on; a field that is already
            // read-only stays read-only when false is passed. ReadOnlyFieldData copies the updated
            // value.
            field.ReadOnly = readOnly || field.ReadOnly;
            field.ReadOnlyFieldData = readOnly || field.ReadOnly;

            // An explicit layout gets no header, no value list and no follow-up area, only the
            // control bound to the first value.
            if (explicitLayout)
            {
                return GetExplicitLayoutDataView(page, field, readOnly);
            }

            return GetStandardFieldDataView(page, field, readOnly);
        }

        public View GetStandardFieldDataView(Page page, FormFieldViewModel field, bool readOnly = false)
        {
            // The children are added in a fixed order: header, value list, then follow-up content.
            var layout = new VerticalStackLayout
            {
                Padding = new Thickness(1, 0, 1, 3),
                Spacing = 0
            };

            // Add Header Layout
            if (field.IsNameVisible || field.Repeatable)
            {
                layout.Children.Add(GetControlHeader(field, readOnly));
            }

            // Add Field Layout
            PrepareView(field);

            // Only a ListView uses an item template. Stack-layout rows are built by
            // MapBindingsForStackLayout instead.
            if (ValueListView is ListView view)
            {
                view.ItemTemplate = new DataTemplate(() => GetListViewTemplate(page, field));
            }

            layout.Children.Add(ValueListView);

            // Add FollowUp Layout
            var followUpContentView = new ContentView();
            // The follow-up area's content is bound to FollowUpLayout, so it changes whenever the
            // view model raises that property.
            followUpContentView.SetBinding(ContentView.ContentProperty, new
            Binding(nameof(FormFieldViewModel.FollowUpLayout)));
            layout.Children.Add(followUpContentView);

            // Set on the outer layout so the value list and follow-up area resolve their bindings
            // against the field. The header sets its own context to the same field.
            layout.BindingContext = field;

            return layout;
        }

        public View GetExplicitLayoutDataView(Page page, FormFieldViewModel field, bool readOnly = false)
        {
            var control = BuildControl(field);

            var controlType = ControlTypes.ToControlType(field.Type, field);

            // Complex list controls keep their own binding context. Every other control tree is
            // bound to the first value, and nothing is bound when Values is null or empty.
            if (controlType != "COMPLEXLISTCONTROL")
            {
                if (field.Values != null && field.Values.Count > 0)
                    SetBindingRecursive(control, field.Values[0]);
            }

            return control;
        }

        protected virtual View GetControlHeader(FormFieldViewModel field, bool readOnly = false)
        {
            var lblName = new Label
            {
                FontAttributes = FontAttributes.Bold,
                FontSize = MediumFontSize,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Start
            };

            lblName.SetBinding(Label.TextProperty, new Binding(nameof(FormFieldViewModel.Name)));
            lblName.SetDynamicResource(Label.TextColorProperty, "TextColor");

            // The order matters here. The value is added, then the list is resized so the new row
            // shows, and only then does the page get a CreateNewEntry callback and permission to
            // scan.
            var addValueButton = GetImageButton("FD_Add.png", nameof(FormFieldViewModel.AddValueButtonVisible),
                () =>
                {
                    field.AddValueCommand.Execute(null);
                    UpdateValueListViewHeight(field);

                    ParentPage.CreateNewEntry = () => CreateNewEntry(field);
                    ParentPage.ScanAllowed = true;
                });


            var addImageButton = GetImageButton("FD_Camera.png", nameof(FormFieldViewModel.AddImageButtonVisible),
                async () =>
                {
                    // The button is disabled at once and re-enabled by a one-shot timer, so
                    // repeated taps while the camera is opening do not start a second capture.
                    field.AddImageButtonEnabled = false;
                    new ActionTimer(1000).OneShot(() => field.AddImageButtonEnabled = true);
                    await GetImageFromCamera(field);
                }, nameof(FormFieldViewModel.AddImageButtonEnabled));

            var addSignatureButton = GetImageButton("FD_Sign.png", nameof(FormFieldViewModel.AddSignatureButtonVisible),
                () => GetSignature(field));

            var lblValidationMessages = GetErrorLabel();

            // Required fields start with the localized required message in the error label, which
            // is bound to ValidationMessage.
            if (field.Required)
            {
                field.ValidationMessage = Localization.GetString("FD_RequiredValue");
            }

            var headerLayout = new StackLayout()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = 2,
                Orientation = StackOrientation.Horizontal,
                BindingContext = field
            };

            headerLayout.Children.Add(lblName);

            // A read-only header contains only the name label.
            if (!readOnly)
                headerLayout.Children.Add(lblValidationMessages);

            if (!readOnly)
            {
                headerLayout.Children.Add(addSignatureButton);
                headerLayout.Children.Add(addImageButton);
                headerLayout.Children.Add(addValueButton);
            }

            return headerLayout;
        }

        /// <summary>
        /// Adds a scanned barcode to the field and returns whether it was accepted. Outside
        /// delivery mode both flags stay true, so every scan is added. In delivery mode a scan
        /// passes when the barcode is not yet among the values, or when the field supports
        /// duplicate scans and has no ValidateOn. For example, if "A" is already stored and
        /// duplicates are not supported, both flags are false and the duplicate dialog is shown.
        /// </summary>
        protected virtual async Task<bool> ProcessBarcode(FormFieldViewModel field, FieldDataValueViewModel value,
            string barcode)
        {
            var scanIsValid = true;
            var allowedWhenEmpty = true;

            if (Config.IsDeliveryMode)
            {
                allowedWhenEmpty = !field.Values.Any(x => x.Data.Value.Equals(barcode));
                scanIsValid = field.Data.SupportDuplicateScan && string.IsNullOrEmpty(field.Data.ValidateOn);
            }

            if (scanIsValid || allowedWhenEmpty)
            {
                // The scan is stored before validation. IsBarcodeValid then clears the value if it
                // fails, so a rejected scan leaves an empty value behind.
                field.AddScanCommand(barcode, value);
                value.OnPropertyChanged(nameof(FieldDataValueViewModel.Value));

                if (!await IsBarcodeValid(field, value, barcode))
                    return false;
                
                // Repeatable fields pass the barcode to the page for its scannable-field check.
                // Single-value fields only need a resize.
                if (field.Repeatable)
                    ParentPage?.CheckFieldDataScannableFields(barcode, true);
                else
                    UpdateValueListViewHeight(field);
                return true;
            }

            // On the rejection path the last value is refocused if it is empty, so the user can
            // scan straight into it. Complex list fields are skipped.
            new DuplicateBarcodeDialog(barcode).Show();

            if (!(field is ComplexListControlFormFieldViewModel) && string.IsNullOrEmpty(field.Values.Last().Data.Value))
            {
                field.Values.Last().SetFocus();
            }
            return false;
        }

        protected virtual async Task<bool> IsBarcodeValid(FormFieldViewModel field, FieldDataValueViewModel value,
            string barcode)
        {
            // A MaxSize of null or 0 turns off the length check. For example, with MaxSize 10 a
            // 12-character barcode clears the value, plays the bad beep and returns false without
            // a dialog.
            if (field.MaxSize != null && field.MaxSize > 0 && barcode.Length > field.MaxSize)
            {
                value.Value = string.Empty;
                Container.Resolve<IPlatformSpecificService>().BadBeep();
                return false;
            }

            // Validate is only called when ValidateOn is set. On failure the stored data is
            // cleared, and Value is raised by hand so bound controls show the empty value before
            // the alert.
            if (!string.IsNullOrEmpty(field.ValidateOn) && !field.Validate())
            {
                value.Data.Value = string.Empty;
                value.OnPropertyChanged(nameof(FieldDataValueViewModel.Value));
                await InvalidBarcodeAlert();
                return false;
            }

            return true;
        }

        public async Task GetBarcode(FormFieldViewModel field, FieldDataValueViewModel value)
        {
            var service = Resolver.Resolve<IScanningService>();
            // Scanning is continuous unless the field verifies a single item and the configuration
            // does not force continuous scanning.
            service.ContinuousScanning = !field.Data.VerifySingleItem || Config.EnableContinuousScanning;
            var result = await service.ReadAsync();
            // A read that did not succeed is ignored. A successful one is processed after
            // RemoveFNC1 is applied.
            if (result.Success)
            {
                await ProcessBarcode(field, value, result.RemoveFNC1().Barcode);
            }
        }

        /// <summary>
        /// Registered on the page by the header's add button. For non-repeatable fields it does
        /// nothing.
        /// </summary>
        public virtual void CreateNewEntry(FormFieldViewModel field)
        {
            if (field.Repeatable)
            {
                field.AddValueCommand.Execute(null);
                UpdateValueListViewHeight(field);
            }
        }

        /// <summary>
        /// msg is a localization key, not the text itself. Show runs on a pool thread, so awaiting
        /// the returned task waits until Show returns there.
        /// </summary>
        protected Task InvalidBarcodeAlert(string msg = "FD_InvalidBarcode")
        {
            var alert = new AlertDialog
            {
                Message = Localization.GetString(msg),
                PlayBadBeep = true
            };

            return Task.Run(() => alert.Show());
        }

        /// <summary>
        /// Gives a whole control tree the same binding context. The parameter is a BindableObject
        /// because a ViewCell is not a View. Other view types only have their own context set, and
        /// their children are not visited.
        /// </summary>
        private void SetBindingRecursive(BindableObject view, object bindValue)
        {
            if (view == null)
                return;

            view.BindingContext = bindValue;
            switch (view)
            {
                case ContentView contentView:
                    SetBindingRecursive(contentView.Content, bindValue);
                    break;

                case ViewCell cell:
                    SetBindingRecursive(cell.View, bindValue);
                    break;

                case Layout<View> layout:
                    foreach (View child in layout.Children)
                    {
                        SetBindingRecursive(child, bindValue);
                    }

                    break;
            }
        }

        /// <summary>
        /// Brings the stack-layout rows in line with Values. It keeps the leading rows whose
        /// BindingContext is the same value object at the same index, removes every row after them
        /// and appends new ones. Example: rows bound to [a, b, c] and Values [a, c] keep one row,
        /// remove two and add a row bound to c.
        /// </summary>
        public void MapBindingsForStackLayout(FormFieldViewModel field)
        {
            if (field.Values != null)
            {
                // The cast requires ValueListView to be a StackLayout. UpdateValueListViewHeight
                // checks this before calling.
                var children = ((StackLayout)ValueListView).Children;

                var startIndex = 0;
                for (int i = 0; i < Math.Min(children.Count, field.Values.Count); i++)
                {
                    if (children[i].BindingContext != field.Values[i])
                        break;
                    else
                        startIndex++;
                }

                var diff = children.Count - startIndex;

                for (int i = 0; i < diff; i++)
                    children.RemoveAt(startIndex);

                var isComplexList = ControlTypes.GetControlType(field) == "COMPLEXLISTCONTROL";
                // A complex list always has exactly one row, and that row is not bound to a value.
                var endIndex = isComplexList ? 1 : field.Values.Count;

                for (int i = startIndex; i < endIndex; i++)
                {
                    var viewCell = GetListViewTemplate(ParentPage, field);
                    children.Add(viewCell.View);
                    if (!isComplexList)
                        SetBindingRecursive(viewCell, field.Values[i]);
                }

                // Raising Value on every value also refreshes the rows that were kept, not only
                // the new ones.
                if (!isComplexList)
                    foreach (var value in field.Values)
                        value.OnPropertyChanged(nameof(FieldDataValueViewModel.Value));
            }
        }

        /// <summary>
        /// Resizes ValueListView to fit its rows. For a stack layout it first rebuilds the rows and
        /// adds Spacing + 1 (truncated) to each row's height; a ListView adds nothing. Example:
        /// RowHeight 40, Spacing 5 and 3 values give (40 + 6) * 3 = 138. A memo with NumRows -1 is
        /// left to size itself, and a memo with NumRows &gt; 0 uses GetMemoHeight. A complex list
        /// counts as one row.
        /// </summary>
        public void UpdateValueListViewHeight(FormFieldViewModel field)
        {
            if (ValueListView != null)
            {
                int spacing = 0;

                if (ValueListView is StackLayout stacklayout)
                {
                    MapBindingsForStackLayout(field);
                    spacing = (int)(((StackLayout)ValueListView).Spacing + 1.0);
                }

                var numRows = field.Data?.NumRows ?? 0;
                var isMemo = ControlTypes.ToControlType(field.Type, field) == "MEMO";
                if (!(numRows == -1 && isMemo))
                {
                    if (numRows > 0 && isMemo)
                    {
                        ValueListView.HeightRequest = field.GetMemoHeight;
                    }
                    else
                    {
                        ValueListView.HeightRequest = (field.RowHeight + spacing) * (field is ComplexListControlFormFieldViewModel ? 1 : field.Values.Count);
                    }
                }
            }
        }

        /// <summary>
        /// Chooses between a stack layout and a list view. ExtDevice.OnPlatform picks the stack
        /// layout for the text-like types only on the platform its first argument applies to, and
        /// for complex lists on both.
        /// </summary>
        private bool ShouldBeStackLayout(FormFieldViewModel field)
        {
            var controlType = ControlTypes.ToControlType(field.Type, field);

            switch (controlType)
            {
                case "TEXT":
                case "SCAN":
                case "NUMERIC":
                case "DECIMAL":
                case "YESNO":
                    return ExtDevice.OnPlatform<bool>(true, false);

                case "COMPLEXLISTCONTROL":
                    return ExtDevice.OnPlatform<bool>(true, true);
            }

            return false;
        }

        protected void PrepareView(FormFieldViewModel field)
        {
            if (ShouldBeStackLayout(field))
            {
                ValueListView = new VerticalStackLayout();
                ValueListView.IsEnabled = true;
            }
            else
            {
                // The list view is chosen per platform through ExtDevice.OnPlatform: a
                // FieldDataListView on one, a plain ListView on the other. Repeatable fields of
                // the listed types recycle row elements, and everything else retains them.
                ExtDevice.OnPlatform(null, () => 
                {
                    var controlType = ControlTypes.GetControlType(field);

                    var cacheStrategy = field.Repeatable && (controlType == "YESNO" ||
                                                   controlType == "SIGNATURE" ||
                                                   controlType == "IMAGE" ||
                                                   ControlTypes.IsEntryType(field))
                                                    ? ListViewCachingStrategy.RecycleElement 
                                                    : ListViewCachingStrategy.RetainElement;

                    ValueListView = new FieldDataListView(cacheStrategy);
                }, 
                () => ValueListView = new ListView ());

                ValueListView.IsEnabled = true;
                // The TwoWay binding to Values makes the list add and drop rows as the collection
                // changes, and GetFieldRow sets the fixed row height.
                ValueListView.SetBinding(ListView.ItemsSourceProperty, new Binding(nameof(FormFieldViewModel.Values), BindingMode.TwoWay));
                ((ListView)ValueListView).RowHeight = GetFieldRow(field);
            }

            App.BindDefaultBackgroundColor(ValueListView);

            // The initial height is set only when there is something to show (values, or a complex
            // list) and the field is not full height (NumRows -1).
            if (!field.IsEmpty || ControlTypes.GetControlType(field) == "COMPLEXLISTCONTROL" )
            {
                if (field.Data?.NumRows != -1)
                    UpdateValueListViewHeight(field);
            }
        }

        /// <summary>
        /// NumRows -1 selects the full height and NumRows &gt; 0 the memo height. In every other
        /// case, including a null Data, where both comparisons are false, the normal row height is
        /// used.
        /// </summary>
        private int GetFieldRow(FormFieldViewModel field)
        {
            if (field.Data?.NumRows == -1)
                return (int)field.GetFullHeight;

            if (field.Data?.NumRows > 0)
                return (int)field.GetMemoHeight;

            return (int)field.RowHeight;
        }

        /// <summary>
        /// Builds one value row as a grid with columns for the follow-up button, the control and,
        /// for repeatable fields, the remove button. The bindings inside resolve against the row's
        /// binding context.
        /// </summary>
        private ViewCell GetListViewTemplate(Page page, FormFieldViewModel field)
        {
            var viewCell = new ViewCell();
            var rowHeight = field.RowHeight;

            if(field.Data?.NumRows > 0)
                rowHeight = field.GetMemoHeight;

            var grid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                ColumnSpacing = 0
            };

            // Full-height fields get no fixed row definition, so the row sizes to its content.
            if(field.Data?.NumRows != -1)
                grid.RowDefinitions.Add(new RowDefinition { Height = rowHeight });

            var control = BuildControl(field);

            var btnFollowUp = new Button
            {
                BackgroundColor = Color.Transparent,
                BorderColor = Color.Transparent,
                HorizontalOptions = LayoutOptions.Start
            };

            btnFollowUp.SetBinding(Button.CommandProperty, new Binding(nameof(FormFieldViewModel.ShowFollowUpFormCommand)));
            btnFollowUp.SetBinding(Button.ImageProperty, new Binding(nameof(FieldDataValueViewModel.FollowUpImage)));
            btnFollowUp.SetBinding(Button.IsVisibleProperty, new Binding(nameof(FieldDataValueViewModel.FollowUpButtonVisible)));

            if (field.Repeatable && ControlTypes.GetControlType(field) != "COMPLEXLISTCONTROL")
            {
                var btnRemove = new Button
                {
                    BackgroundColor = Color.Transparent,
                    BorderColor = Color.Transparent,
                    ImageSource = "FD_Remove.png",
                    HorizontalOptions = LayoutOptions.End
                };

                // Removes the value shown in this row, falling back to the first value when the
                // row has no value context, and removes it by DatabaseId. Afterwards the list is
                // resized and scanning is turned off on the page.
                btnRemove.Clicked += (s, e) =>
                {
                    var scannedItem = viewCell.BindingContext as FieldDataValueViewModel;
                    if (scannedItem == null && field.Values.Count > 0) 
                        scannedItem = field.Values.First();

                    if(scannedItem != null)
                        field.RemoveValueCommand.Execute(scannedItem.DatabaseId);

                    UpdateValueListViewHeight(field);
                    ParentPage.ScanAllowed = false;
                };

                // Bound to the field instead of the row value, so every remove button follows the
                // field-level RemoveValueButtonVisible.
                btnRemove.BindingContext = field;
                btnRemove.SetBinding(Button.IsVisibleProperty, new Binding(nameof(FormFieldViewModel.RemoveValueButtonVisible)));

                grid.ColumnDefinitions = new ColumnDefinitionCollection
                {
                    new ColumnDefinition {Width = new GridLength(1, GridUnitType.Star)},
                    new ColumnDefinition {Width = new GridLength(1, GridUnitType.Auto)},
                    new ColumnDefinition {Width = (double) field.RemoveButtonWidth}
                };

                grid.Children.Add(btnFollowUp, 0, 0);
                grid.Children.Add(control, 1, 0);

                // For read-only data the third column is still reserved at RemoveButtonWidth, so
                // controls line up with editable rows.
                if (!field.ReadOnlyFieldData)
                {
                    grid.Children.Add(btnRemove, 2, 0);
                }
            }
            else
            {
                grid.ColumnDefinitions = new ColumnDefinitionCollection
                {
                    new ColumnDefinition {Width = new GridLength(1, GridUnitType.Star)},
                    new ColumnDefinition {Width = new GridLength(1, GridUnitType.Auto)}
                };
                
                // Complex list rows get neither a follow-up button nor a remove button.
                if(ControlTypes.GetControlType(field) != "COMPLEXLISTCONTROL")
                    grid.Children.Add(btnFollowUp, 0, 0);
                
                grid.Children.Add(control, 1, 0);
            }

            viewCell.View = grid;

            return viewCell;
        }

        /// <summary>
        /// Wraps GetControl so that focusing a control records its value as the field's
        /// CurrentValue. A control whose context is not a FieldDataValueViewModel is ignored.
        /// </summary>
        private View BuildControl(FormFieldViewModel field)
        {
            var control = GetControl(field);
            control.Focused += (sender, args) =>
            {
                if (!(((View) sender).BindingContext is FieldDataValueViewModel value))
                    return;
                field.CurrentValue = value;
            };
            return control;
        }

        private async Task GetImageFromCamera(FormFieldViewModel field)
        {
            var util = Container.Resolve<FieldDataUtil>();
            // The busy state wraps the whole capture. A null media file, such as a cancelled
            // capture, only clears it again.
            field.SetBusy(true, null, false, null);

            var mediafile = await util.GetImageFileFromCamera();

            if (mediafile != null)
            {
                util.GetImageAndThumbFromFile(mediafile.Path, out var imgBytes, out var thumbBytes);

                // The last argument reduces to Repeatable || Values.Count == 0: repeatable fields
                // always pass true, and single-value fields pass true only while they are still
                // empty.
                field.AddImageCommand(ref imgBytes, ref thumbBytes, field.Repeatable || !field.Repeatable && field.Values.Count == 0);
                UpdateValueListViewHeight(field);
            }

            field.SetBusy(false, null, false, null);
        }

        private void Alert(string rscId)
        {
            new AlertDialog
            {
                RawMessage = Localization.GetString(rscId)
            }.Show();
        }

        /// <summary>
        /// Being async void, this cannot be awaited; the header button starts it and returns at
        /// once.
        /// </summary>
        protected async void GetSignature(FormFieldViewModel field)
        {
            var result = await Resolver.Resolve<ISignatureService>().Request(App.CreateDefaultSignaturePadConfiguration("SignaturePage_Promt"));
            if (!result.Cancelled)
            {
                using (MemoryStream ms = new MemoryStream())
                using (Stream stream = result.GetStream())
                {
                    // The stream is rewound before copying so the whole image is read. The flag
                    // passed below follows the same rule as for camera images.
                    stream.Position = 0;
                    stream.CopyTo(ms);
                    var bytesFromResizeImage = ms.ToArray();
                    field.AddSignatureCommand(bytesFromResizeImage, field.Repeatable || (!field.Repeatable && field.Values.Count == 0));

                    // With an explicit layout, only an Image held in ValueListView is rebound to
                    // the first value, and nothing is resized.
                    if (field.Data.UseExplicitLayout)
                    {
                        if (ValueListView is Image portrait)
                        {
                            portrait.BindingContext = field.Values[0];
                        }
                    }
                    else
                    {
                        UpdateValueListViewHeight(field);
                    }
                } 
            }
        }

        /// <summary>
        /// Returns the button wrapped in a horizontal stack. Visibility is bound on the wrapper,
        /// which hides the padding too; the enabled state is bound on the button only when a
        /// property name is given. Both bindings resolve against the context the wrapper inherits,
        /// which in the header is the field.
        /// </summary>
        public StackLayout GetImageButton(string imgSource, string visibleProperty, Action onClick, string enabledProperty = "")
        {
            var button = new Button()
            {
                ImageSource = imgSource,
                BackgroundColor = Color.Transparent,
                BorderColor = Color.Transparent,
                HorizontalOptions = LayoutOptions.EndAndExpand
            };

            var buttonLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(5, 0, 5, 0),
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.EndAndExpand
            };

            buttonLayout.Children.Add(button);

            if (!string.IsNullOrEmpty(enabledProperty))
            {
                button.SetBinding(Button.IsEnabledProperty, new Binding(enabledProperty));
            }

            buttonLayout.SetBinding(Button.IsVisibleProperty, new Binding(visibleProperty));

            button.Clicked += (s, e) => onClick();

            return buttonLayout;
        }

        /// <summary>
        /// Creates a word-wrapped label with the medium font and the themed "TextColor" resource.
        /// Bold is optional.
        /// </summary>
        public static Label BuildStandardLabel(bool isBold)
        {
            var label = new Label
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                LineBreakMode = LineBreakMode.WordWrap,
                FontAttributes = isBold ? FontAttributes.Bold : FontAttributes.None
            };

            label.FontSize = Device.GetNamedSize(NamedSize.Medium, label);

            label.SetDynamicResource(Label.TextColorProperty, "TextColor");

            return label;
        }

        /// <summary>
        /// Builds a label for the text property. With an explicit layout it is a bare aligned
        /// label; otherwise it sits in a row with a "show all" button.
        /// </summary>
        public View GetLabel(FormFieldViewModel field, string textPropertyName, bool isBold, string isVisiblePropertyName = null)
        {
            // Bold is kept only when the field has no name.
            if (isBold && field.Name != null)
            {
                isBold = false;
            }

            // This sets ShowFullHeight on the model itself, and the size handler below reads that
            // flag.
            if (field?.Data?.NumRows == -1)
            {
                field.Data.ShowFullHeight = true;
            }

            var label = BuildStandardLabel(isBold);

            // The text goes through DecryptionValueConverter, so encrypted stored values show as
            // plain text.
            label.SetBinding(Label.TextProperty, textPropertyName, converter: new DecryptionValueConverter());

            if (field.Data.UseExplicitLayout)
            {
                // An unknown or missing Alignment falls back to start alignment, the same as
                // "LEFT".
                switch (field.Data.Alignment)
                {
                    case "LEFT":
                        label.HorizontalTextAlignment = TextAlignment.Start;
                        break;
                    case "RIGHT":
                        label.HorizontalTextAlignment = TextAlignment.End;
                        break;
                    case "CENTER":
                        label.HorizontalTextAlignment = TextAlignment.Center;
                        break;
                    default:
                        label.HorizontalTextAlignment = TextAlignment.Start;
                        break;
                }

                return label;
            }

            var showAll = new Button
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.End,
                Text = Localization.GetString("View_Title"),
                HeightRequest = showAllButtonHeight
            };

            showAll.Clicked += (s, e) => ShowAllText(field);

            #region Layout anpassen

            var padding = 2;

            var stacklayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(padding, 2, 2, 2),
                Children =
                {
                    label,
                    showAll
                }
            };

            // Runs on every size change. The button shows for fields limited to NumRows lines, or,
            // when not full height, when the label has no height yet or nearly fills the row.
            // Example: a row height of 44 with top and bottom padding of 2 leaves 44 - 1.01 * 4 =
            // 39.96, so a 39-high label (39 + 1.1 = 40.1) shows the button.
            label.SizeChanged += (sender, e) =>
            {
                showAll.IsVisible = field?.Data?.NumRows > 0 ||
                                    (!field.Data.ShowFullHeight && (label.Height <= 0 || (label.Height + 1.1) >= AvailableHeight(stacklayout)));
            };

            if (!string.IsNullOrWhiteSpace(isVisiblePropertyName))
            {
                stacklayout.SetBinding(StackLayout.IsVisibleProperty, isVisiblePropertyName );
            }

            // Caps the label at NumRows lines, which is why such fields always show the button.
            if (field?.Data?.NumRows > 0)
            {
                label.LineBreakMode = LineBreakMode.WordWrap;
                label.MaxLines = (int)field.Data.NumRows;
            }

            return stacklayout;

            #endregion
        }

        double AvailableHeight(StackLayout layout)
        {
            // The padding is scaled by 1.01, so the result is a little below the true inner
            // height.
            return layout.Height - 1.01 * (layout.Padding.Top + layout.Padding.Bottom);
        }

        /// <summary>
        /// A read-only memo shows its first non-empty value. Any other field, or a memo without
        /// such a value, shows the resolved Default expression, or LabelValue when Default is null.
        /// </summary>
        protected void ShowAllText(FormFieldViewModel field)
        {
            var showValue = field.ReadOnly && ControlTypes.GetControlType(field) == "MEMO"
                ? field.Values.FirstOrDefault(v => !string.IsNullOrEmpty(v.Value))
                : null;

            var value = showValue != null ? showValue.Value : field.ResolveExpression(field.Default ?? field.LabelValue);

            var decryptedValue = Resolver.Resolve<IFieldEncryptionService>().Decrypt(value);

            var alert = new AlertDialog
            {
                ObscureLogMessage = Config.FieldEncryptEnabled && (value?.StartsWith("^0") ?? false),
                Message = decryptedValue,
                Title = field.Name
            };

            alert.Show();
        }

        /// <summary>
        /// The error label takes its color from the formatter key and its text from the field's
        /// ValidationMessage.
        /// </summary>
        protected Label GetErrorLabel()
        {
            var label = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                TextColor = Formatter.GetColor("FD_ErrorLabel_TextColor"),
                IsEnabled = false
            };

            label.SetBinding(Label.TextProperty, new Binding(nameof(FormFieldViewModel.ValidationMessage)));

            return label;
        }

        public static StackLayout CreateFollowUpLayout(FollowUpFieldViewModel fup, IUnityContainer container, string value, bool readOnly = false)
        {
            Page parentPage = null;
            var pages = container.Resolve<INavigation>().NavigationStack;
            if (pages != null && pages.Count > 0)
            {
                // The top page is preferred. Otherwise the most recent FieldDataFormView is used,
                // but only if its view model reports it as the current page.
                parentPage = pages.Last() as FieldDataFormView;
                if(parentPage == null)
                {
                    var page = (FieldDataFormView)pages.LastOrDefault(p => p is FieldDataFormView);
                    if (page?.MlxViewModel?.IsCurrentPage == true)
                    {
                        parentPage = page;
                    }
                }
            }

            StackLayout stackLayout = new StackLayout { Orientation = StackOrientation.Vertical };
            if (parentPage == null || fup == null || value == "<none>")
            {
                return stackLayout;
            }

             
            var followUpsLayout = new VerticalStackLayout
            {
                HorizontalOptions = LayoutOptions.Fill
            };

            foreach (var field in fup.Fields)
            {
                // Each follow-up field goes through GetControlView with the standard layout, so it
                // gets its own header and value list.
                followUpsLayout.Children.Add(GetControlView(parentPage, field, out var _, readOnly));
            }

            var followUpsFrame = new Frame
            {                
                Content = followUpsLayout
            };

            // The frame takes the first follow-up field's FramePadding, and keeps the default
            // padding when there are no fields.
            if (fup.Fields.Any())
            {
                followUpsFrame.Padding = fup.Fields[0].FramePadding;
            }

            stackLayout.Children.Add(followUpsFrame);            

            return stackLayout;
        }

        /// <summary>
        /// Resolves the view subclass registered under the field's control type name and builds the
        /// field with it. viewEntry is the control when the control is an Entry, the complex list
        /// view's ValueEntry for complex lists, and null otherwise.
        /// </summary>
        public static View GetControlView(Page page, FormFieldViewModel field, out Entry viewEntry, bool readOnly, bool explicitLayout = false)
        {
            var controlType = ControlTypes.GetControlType(field);

            var fieldDataView = Resolver.Resolve<FieldDataViewBase>(controlType);

            var control = fieldDataView.GetView(page, field, readOnly, explicitLayout);

            switch (control)
            {
                case Entry entry:
                    viewEntry = entry;
                    return control;

                default:
                    switch (controlType)
                    {
                        case "COMPLEXLISTCONTROL":
                            viewEntry = ((FieldDataComplexListControlView)fieldDataView).ValueEntry;
                            return control;
                        default:
                            viewEntry = null;
                            return control;
                    }
            }
        }
    }
}
