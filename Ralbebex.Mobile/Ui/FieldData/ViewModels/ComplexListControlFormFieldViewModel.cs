/*
 * Backs a scan field that collects a list of barcodes and either verifies them against a
 * validate-on list, adds new ones, or does both, depending on a mode fixed at construction. The
 * constructor also builds an optional prepender map from item or job extensions or field settings,
 * and compiles include and exclude barcode patterns. ProcessBarcode is the entry point for each
 * scan: it applies the selected prepender, validates, then hands off to HandleExistingValue or
 * HandleNonExistingValue depending on whether the barcode is already in Values. Those handlers
 * change piece counts, remove values, show dialogs or call AddScanCommand, and count texts are
 * refreshed through UpdateCountInfo. GetItemsSource lazily splits Values into verify and add
 * collections and, in 2020 mode, keeps them in step with Values through a CollectionChanged
 * handler.
 */
namespace Ralbebex.Mobile.Ui.FieldData.ViewModels;

using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Core.Interfaces.Models;
using Ralbebex.Mobile.FieldData.Entities;
using Ralbebex.Mobile.Persistence.FieldData.Entities;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Ui.Dialogs;
using Ralbebex.Mobile.Ui.Helpers;

using GARVEVEX.Foundation.Core.Extensions;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.Models;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Ui.Controls.Utilities;
using GARVEVEX.Foundation.Ui.Dialogs;
using Unity;
using Xamarin.Forms;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using System.Text.RegularExpressions;

public sealed class ComplexListControlFormFieldViewModel : FormFieldViewModel
{
    /// <summary>
    /// Flags values combine, so Verify | Add (3) means both. The 2020 branches of the scan handlers
    /// compare with ==, so a combined mode skips the pure Add and pure Verify paths and decides per
    /// barcode.
    /// </summary>
    [Flags]
    internal enum OperationModeType
    {
        Verify = 1,
        Add = 2
    }

    /// <summary>
    /// Initializes a new instance of the ComplexListControlFormFieldViewModel class.
    /// </summary>
    public ComplexListControlFormFieldViewModel(IUnityContainer container, IFieldDataField dbField, string ownerId, FieldDataFormViewModel? parentForm = default, object? owner = default)
        : base(container, dbField, ownerId, parentForm, owner)
    {
        // SetOperationMode reads ValidateOnList and Data, which the base constructor sets up.
        // InitPrependerMap needs the owner to reach item and job extensions.
        SetOperationMode();
        InitPrependerMap(owner);
        InitBarcodeFilters(dbField);
    }

    internal OperationModeType OperationMode { get; private set; }

    /// <summary>
    /// SetFocus only acts when the field is editable and the view has assigned SetEntryFocus. If no
    /// callback is assigned, the call does nothing.
    /// </summary>
    public override bool IsFieldFocusable => !ReadOnly;

    public override void SetFocus()
    {
        if (IsFieldFocusable)
        {
            SetEntryFocus?.Invoke();
        }
    }

    #region Prepender methods
    /// <summary>
    /// The inline (?i) makes the match case-insensitive. The pattern matches either prefix followed
    /// by the literal .LIST.PREPENDER, because the dots are escaped.
    /// </summary>
    private const string EXT_PREPENDER_REGEX_PREFIX = "(?i)(2020|FOOD)\\.LIST\\.PREPENDER";
    private string prependerSelectedLabel;

    /// contains prepender labels and values
    internal Dictionary<string, IFieldDataValue> Prepender { get; private set; }

    private void InitPrependerMap(object? owner)
    {
        IFieldDataValue createNoneOption(string parentId)
        {
            return new FieldDataValue { ParentId = parentId, Label = Resolver.Resolve<ILocalizationService>().GetString("FD_None"), Value = "<none>" };
        }

        // Parses "label:value;label:value". For example, "Pallet:PL;Box:BX" gives None, Box,
        // Pallet: the None entry is prepended after sorting, so it always stays first. An entry
        // without ':' (including an empty string) throws on kp[1], and a repeated label throws in
        // ToDictionary; both are caught, logged as a warning, and null is returned.
        Dictionary<string, IFieldDataValue>? createPrependerFromProperty(string propertyValue)
        {
            try
            {
                var prependerList = propertyValue.Split(';').ToList().Select(kvp =>
                {
                    var kp = kvp.Split(':');
                    return new FieldDataValue { Label = kp[0], Value = kp[1], ParentId = DatabaseId };
                }).OrderBy(fv => fv.Label).Prepend(createNoneOption(DatabaseId)).ToDictionary(p => p.Label, p => (IFieldDataValue)p);
                // A map holding only the None entry is treated as no prepender at all.
                return (prependerList?.Count ?? 0) > 1 ? prependerList : null;
            }
            catch
            {
                Resolver.Resolve<ILoggerService>().Warning($"Incorrect prepender property value, {propertyValue}");
            }
            return null;
        }

        // Prepender sources are tried in order: item extensions, then parent job extensions, then
        // field settings. The first non-null result wins, and outside 2020 mode with MF forms
        // Prepender stays null.
        if (Resolver.Resolve<IConfiguration>().Is2020Mode && Resolver.Resolve<FieldDataUtil>().HasMfForms)
        {
            var item = owner as Item;
            if (item!.HasExtensions)
            {
                // from 2020 extension
                var value = GetDataFromExtension(item.Extensions!, EXT_PREPENDER_REGEX_PREFIX);
                if (!string.IsNullOrEmpty(value))
                {
                    this.Prepender = createPrependerFromProperty(value);
                }
            }
            if (this.Prepender == null && item?.ParentJob?.HasExtensions == true)
            {
                var value = GetDataFromExtension(item.ParentJob.Extensions!, EXT_PREPENDER_REGEX_PREFIX);
                if (!string.IsNullOrEmpty(value))
                {
                    this.Prepender = createPrependerFromProperty(value);
                }
            }
            if (this.Prepender == null && this.Data.FieldSettings?.Any() == true)
            {
                // Field settings are used directly as entries keyed by label, with the None option
                // prepended in the same way.
                this.Prepender = this.Data.FieldSettings.OrderBy(fv => fv.Label).Prepend(createNoneOption(DatabaseId)).ToDictionary(fs => fs.Label, fs => fs);
            }
            if (this.Prepender != null)
            {
                // Selects the first label, which is the None option added first, so scanning
                // starts without a prefix.
                this.PrependerSelectedLabel = this.PrependerLabels[0];
            }
        }
    }

    public List<string> PrependerLabels => Prepender?.Keys.ToList();

    /// <summary>
    /// Setting a different label clears PrependerSuffix and notifies the suffix, its enabled state
    /// and the label itself. Re-selecting the same label changes nothing, so a typed suffix is
    /// kept.
    /// </summary>
    public string PrependerSelectedLabel
    {
        get => prependerSelectedLabel;
        set
        {
            if (value != prependerSelectedLabel)
            {
                prependerSelectedLabel = value;
                this.PrependerSuffix = string.Empty;
                this.OnPropertyChanged(nameof(PrependerSuffix));
                this.OnPropertyChanged(nameof(PrependerSuffixEnabled));
                this.OnPropertyChanged(nameof(PrependerSelectedLabel));
            }
        }
    }

    /// <summary>
    /// Suffix entry is enabled only when a real prefix, not the None sentinel, is selected.
    /// </summary>
    public bool PrependerSuffixEnabled => !string.IsNullOrEmpty(PrependerSelectedLabel) && (Prepender[PrependerSelectedLabel].Value != "<none>");

    /// <summary>
    /// PrependerSuffix has no change notification of its own. The label setter raises its
    /// notification after clearing it.
    /// </summary>
    public string PrependerSuffix { get; set; }

    #endregion

    #region Barcode filter methods

    // include patterns are OR
    public List<BarcodePattern> IncludePatterns = new List<BarcodePattern>();
    // exclude patterns are AND
    public List<BarcodePattern> ExcludePatterns = new List<BarcodePattern>();

    /// <summary>
    /// When any pattern exists, successful adds play a good beep.
    /// </summary>
    private bool HasPatterns => this.IncludePatterns.Any() || this.ExcludePatterns.Any();

    private void InitBarcodeFilters(IFieldDataField field)
    {
        // Splits on ';', drops empty or invalid entries, and turns a null list into an empty one.
        // For example, "AB??;X-1;9Z" keeps "AB??" as ^AB.{1}.{1}$ and "9Z" as ^9Z$, and drops
        // "X-1".
        List<BarcodePattern> processPatterns(string patternList) => patternList?.Split(';').Where(p => isValid(p)).Select(p => new BarcodePattern { Pattern = p, PatternRegex = transform(p) }).ToList() ?? new List<BarcodePattern>();

        this.IncludePatterns = processPatterns(field.IncludePattern);
        this.ExcludePatterns = processPatterns(field.ExcludePattern);
    }

    /// <summary>
    /// Each '?' becomes a single-character wildcard, and the result is anchored at both ends. Every
    /// other character is taken literally, since isValid admits only letters, digits and '?'. For
    /// example, "12?4" becomes ^12.{1}4$.
    /// </summary>
    internal static string transform(string pattern) => $"^{pattern.Replace("?", ".{1}")}$";

    /// <summary>
    /// Accepts only non-empty strings made entirely of ASCII letters, digits and '?'.
    /// </summary>
    internal static bool isValid(string pattern) => !string.IsNullOrEmpty(pattern) && Regex.IsMatch(pattern, "^(?>[a-zA-Z0-9]|\\?)*$");

    /// <summary>
    /// Holds a raw pattern together with the anchored regex built from it by transform.
    /// </summary>
    public class BarcodePattern
    {
        public string Pattern { get; set; }

        public string PatternRegex { get; set; }
    }
    #endregion

    /// <summary>
    /// In 2020 mode, a non-empty validate-on list gives Verify, plus Add when AllowAddOnVerify is
    /// set, giving 3; an empty list gives Add. Outside 2020 mode, the mode is Add when ValidateOn
    /// is empty and Verify otherwise. The |= steps start from the default value 0.
    /// </summary>
    private void SetOperationMode()
    {
        if (Resolver.Resolve<IConfiguration>().Is2020Mode)
        {
            if (this.ValidateOnList.Any())
            {
                this.OperationMode |= OperationModeType.Verify;
                if (this.Data.AllowAddOnVerify)
                {
                    this.OperationMode |= OperationModeType.Add;
                }
            }
            else
            {
                this.OperationMode |= OperationModeType.Add;
            }
        }
        else
        {
            this.OperationMode = string.IsNullOrEmpty(this.ValidateOn) ? OperationModeType.Add : OperationModeType.Verify;
        }
    }

    /// <summary>
    /// Assigning clears the highlight on the previous item before marking the new one. Assigning
    /// null clears all selection.
    /// </summary>
    internal FieldDataValueViewModel SelectedItem
    {
        get => this.selectedItem;
        private set
        {
            this.selectedItem?.SetSelected(false);
            this.selectedItem = value;
            this.selectedItem?.SetSelected(true);
            this.OnPropertyChanged(nameof(SelectedItem));
        }
    }

    public bool AllowContinueOnValidationError { get; set; }

    FieldDataValueViewModel? selectedItem;

    /// <summary>
    /// Both lists are created on the first GetItemsSource call. Outside 2020 mode, both refer to
    /// Values itself.
    /// </summary>
    ObservableCollection<FieldDataValueViewModel> verifyList, addList;

    /// <summary>
    /// Lists are built once, and later calls return the cached collections for either mode. In 2020
    /// mode, a value goes to verifyList when its barcode is in ValidateOnList and to addList
    /// otherwise. The CollectionChanged handler is attached only on that first build, so it is
    /// never attached twice.
    /// </summary>
    internal ObservableCollection<FieldDataValueViewModel>? GetItemsSource(OperationModeType mode)
    {
        if (verifyList == null || addList == null)
        {
            if (this.Config.Is2020Mode)
            {
                verifyList = new ObservableCollection<FieldDataValueViewModel>(this.Values.Where(v => this.ValidateOnList.GetByBarcode(ValidateOnItem.ToValidateOnItem(v.Value).Barcode) != null));
                addList = new ObservableCollection<FieldDataValueViewModel>(this.Values.Where(v => this.ValidateOnList.GetByBarcode(ValidateOnItem.ToValidateOnItem(v.Value).Barcode) == null));
                Values.CollectionChanged += (s, e) =>
                {
                    // Changes are marshalled to the main thread because these collections feed the
                    // UI. Replace and Move actions fall through the switch unchanged; only the
                    // counts refresh.
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        switch (e.Action)
                        {
                            case NotifyCollectionChangedAction.Add:
                                foreach (var val in e.NewItems.Cast<FieldDataValueViewModel>())
                                {
                                    var barcode = ValidateOnItem.ToValidateOnItem(val.Value).Barcode;
                                    if (this.ValidateOnList.GetByBarcode(barcode) != null)
                                    {
                                        verifyList.Add(val);
                                    }
                                    else
                                    {
                                        addList.Add(val);
                                    }
                                }
                                break;

                            case NotifyCollectionChangedAction.Remove:
                                foreach (var val in e.OldItems.Cast<FieldDataValueViewModel>())
                                {
                                    var barcode = ValidateOnItem.ToValidateOnItem(val.Value).Barcode;
                                    if (this.ValidateOnList.GetByBarcode(barcode) != null)
                                    {
                                        verifyList.Remove(val);
                                    }
                                    else
                                    {
                                        addList.Remove(val);
                                    }
                                }
                                break;

                            // Reset carries no OldItems, so both derived lists are emptied
                            // outright.
                            case NotifyCollectionChangedAction.Reset:
                                verifyList.Clear();
                                addList.Clear();
                                break;
                        }
                        UpdateCountInfo();
                    });
                };
            }
            else
            {
                verifyList = this.Values;
                addList = this.Values;
                UpdateCountInfo();
            }
        }
        // Any mode other than exactly Verify, including Verify | Add, returns addList.
        return mode == OperationModeType.Verify ? verifyList : addList;
    }

    /// <summary>
    /// Requires the platform check to pass and the field type to be SCAN in any letter case.
    /// Outside delivery mode with MF forms, only 2020 mode with an Item owner qualifies, and other
    /// cases fall through to false. In any other case, the field needs ValidateOn or Repeatable,
    /// must not verify a single item, and must have no follow-up fields.
    /// </summary>
    public static bool IsComplexListControl(IFieldDataField field, object owner)
    {
        if (ExtDevice.OnPlatform(true, Resolver.Resolve<ISystemInfo>().OSSdkInt > 19)
            && field.Type.ToUpper() == "SCAN")
        {
            if (!Resolver.Resolve<IConfiguration>().IsDeliveryMode && Resolver.Resolve<FieldDataUtil>().HasMfForms)
            {
                if (Resolver.Resolve<IConfiguration>().Is2020Mode)
                {
                    return owner is Item;
                }
            }
            else
            {
                return (!string.IsNullOrEmpty(field.ValidateOn) || field.Repeatable)
                             && !field.VerifySingleItem && (field.FollowUpFields?.Count ?? 0) == 0;
            }
        }
        return false;
    }

    #region Methods

    /// <summary>
    /// Values hold what is still unverified, so accepted equals list size minus remaining. For
    /// example, 10 expected and 3 left formats as 7 accepted of 10.
    /// </summary>
    private string CountItemsProcess(IList<FieldDataValueViewModel> values) =>
            Resolver.Resolve<ILocalizationService>().Format("Common_AcceptedVsTotalQty", ValidateOnList.Count - values.Count, ValidateOnList.Count);

    public string CountInfoText
    {
        get
        {
            // In delivery mode with duplicate scanning, the text is the total pieces. For example,
            // values with Pcs 2 and 3 give "5".
            if (this.Config.IsDeliveryMode && this.Data.SupportDuplicateScan && !this.Data.VerifySingleItem)
            {
                return this.Values.Sum(x => ValidateOnItem.ToValidateOnItem(x.Value).Pcs).ToString();
            }
            var totalCount = this.Values?.Count ?? 0;
            return this.ValidateOnList.Any() ? CountItemsProcess(this.Values) : totalCount.ToString();
        }
    }

    public string VerifyListCountText => CountItemsProcess(verifyList);

    /// <summary>
    /// Shows "0" until GetItemsSource has created the lists.
    /// </summary>
    public string AddListCountText => addList?.Count().ToString() ?? "0";

    /// <summary>
    /// Rebuilds Values as the outstanding set. This set is made of initial items never held, held
    /// items no longer available, and held items whose piece count differs from the available one,
    /// rewritten to the difference. For example, 5 available with 2 held becomes 3 outstanding. Old
    /// database values are deleted first, new ones are created in parallel, Values is swapped on
    /// the main thread, and then everything is saved.
    /// </summary>
    internal async Task CorrectValues()
    {
        // allow the user to build a final list of items and quantities
        if (this.ValidateOnList.Any())
        {
            var tempList = this.Values.Select(v => ValidateOnItem.ToValidateOnItem(v.Value)).ToList();
            var remainingItems = new HashSet<string>(tempList.Select(v => v.Barcode));
            var outstanding = this.ValidateOnList.InitialListValues.Where(v => !remainingItems.Contains(v.Barcode))
                .Union(tempList.Where(v => this.ValidateOnList.GetByBarcodeFromAvailable(v.Barcode) == null))
                .Union(tempList.Where(v => this.ValidateOnList.GetByBarcodeFromAvailable(v.Barcode) != null
                                        && this.ValidateOnList.GetByBarcodeFromAvailable(v.Barcode).Pcs != v.Pcs).Select(v => new { v, av = this.ValidateOnList.GetByBarcodeFromAvailable(v.Barcode) })
                                .Select(t => { t.v.Pcs = t.av.Pcs - t.v.Pcs; return t.v; }).ToList());

            // we're now done with the values - destroy them to clean up the reserved barcodes
            this.Values.ForEach(v => this.DatabaseService.DeleteFieldDataValue(v.Data));

            // create new values to represent the new list
            object valuesLock = new object();
            // The values are built in parallel, so the order they are added to Values is not
            // fixed; the lock is needed because List is not thread-safe. Values is bound to the
            // UI and this runs on a worker thread, so Values is changed on the main thread.
            var created = new List<FieldDataValueViewModel>();
            Parallel.ForEach(outstanding, v =>
            {
                var valueData = CreateFieldDataValue(this.Config.Is2020Mode ? v.ToFDValue() : v.Barcode, true, v.Scanned);
                var valueViewModel = GetFieldDataValueInstance(base.Container, this.OwnerId, valueData);
                lock (valuesLock) { created.Add(valueViewModel); }
            });
            // Awaiting ensures SaveFieldDataValues runs only after Values holds the rebuilt list.
            await Device.InvokeOnMainThreadAsync(() =>
            {
                this.Values.Clear();
                created.ForEach(valueViewModel => this.Values.Add(valueViewModel));
            });

            this.SaveFieldDataValues();
        }
    }

    /// <summary>
    /// Every count text depends on Values and the derived lists, so all three are re-raised
    /// together.
    /// </summary>
    void UpdateCountInfo()
    {
        OnPropertyChanged(nameof(CountInfoText));
        OnPropertyChanged(nameof(VerifyListCountText));
        OnPropertyChanged(nameof(AddListCountText));
    }

    /// <summary>
    /// Decodes the stored value, shifts its Pcs, and re-encodes it. For example, Pcs 2 with -1
    /// becomes 1. It then highlights the item and refreshes the counts.
    /// </summary>
    internal void UpdateValueAmount(FieldDataValueViewModel fdValue, int diffAmount)
    {
        var valObj = ValidateOnItem.ToValidateOnItem(fdValue.Value);
        valObj.Pcs += diffAmount;
        fdValue.Value = valObj.ToFDValue();
        SelectedItem = fdValue;
        UpdateCountInfo();
    }

    /// <summary>
    /// Removes the value through the base command by database id and drops any pending value.
    /// </summary>
    internal void RemoveFDValue(string dbId)
    {
        RemoveValueCommand.Execute(dbId);
        PendingValue = null;
        UpdateCountInfo();
    }

    /// <summary>
    /// Callbacks supplied by the view: set the entry text, focus the entry, and signal that an
    /// entry is complete.
    /// </summary>
    public System.Action<string> SetEntryText;
    public System.Action SetEntryFocus;
    public System.Action SendCompletedEntry;

    /// <summary>
    /// Handles a scan whose barcode already matches a value in Values.
    /// </summary>
    void HandleExistingValue(string barcode, FieldDataValueViewModel fdValue)
    {
        void addValue(FieldDataValueViewModel value)
        {
            var valObj = ValidateOnItem.ToValidateOnItem(value.Value);
            // With duplicates allowed, a repeat scan adds one piece. Otherwise the user is offered
            // removal of the value, with a bad beep.
            if (Data.AllowDuplicates)
            {
                if (HasPatterns) { this.Container.Resolve<IPlatformSpecificService>().GoodBeep(false); }

                UpdateValueAmount(value, 1);
                UpdateCountInfo();
            }
            else
            {
                new YesNoDialog
                {
                    Message = "FD_ItemAlreadyAddedRemove",
                    MessageData = valObj.Barcode,
                    OnOk = () => RemoveFDValue(value.DatabaseId),
                    PlayBadBeep = true
                }.Show();
            }
        }
        // Outside 2020 mode, a repeat scan only increments when duplicate scanning is supported
        // and no ValidateOn is set. Otherwise a duplicate dialog is shown.
        void addDuplicateValue(string duplicateBarcode, FieldDataValueViewModel value)
        {
            if (Data.SupportDuplicateScan && string.IsNullOrEmpty(Data.ValidateOn))
            {
                UpdateValueAmount(value, 1);
                value.OnPropertyChanged("value.Data");
                UpdateCountInfo();
            }
            else
            {
                new DuplicateBarcodeDialog(duplicateBarcode).Show();
            }
        }
        // Verifying consumes one piece per scan. At Pcs 1 the value is removed, with selection set
        // around the removal and cleared afterwards.
        void removeValue(FieldDataValueViewModel value)
        {
            this.Container.Resolve<IPlatformSpecificService>().GoodBeep(false);
            var valObj = ValidateOnItem.ToValidateOnItem(value.Value);
            if (valObj.Pcs == 1)
            {
                SelectedItem = value;
                this.RemoveFDValue(value.DatabaseId);
                SelectedItem = null;
            }
            else
            {
                UpdateValueAmount(fdValue, -1);
            }
        }

        // 2020 mode: pure Add adds, pure Verify removes, and the combined mode removes when the
        // barcode is on the validate-on list and adds otherwise.
        if (this.Config.Is2020Mode)
        {
            if (this.OperationMode == OperationModeType.Add)
            {
                addValue(fdValue);
                return;
            }
            if (this.OperationMode == OperationModeType.Verify)
            {
                removeValue(fdValue);
                return;
            }
            if (this.ValidateOnList.GetByBarcode(barcode) != null)
            {
                removeValue(fdValue);
            }
            else
            {
                addValue(fdValue);
            }
        }
        else
        {
            // Outside 2020 mode, verifying copies the scan data onto the matching initial list
            // entry and removes the held value, marking that barcode as verified.
            if (((this.OperationMode & OperationModeType.Verify) != 0))
            {
                this.ValidateOnList.InitialListValues.FirstOrDefault(v => v.Barcode.Equals(barcode)).Scanned = fdValue.Data.Scanned;
                this.RemoveFDValue(fdValue.DatabaseId);
            }
            else
            {
                addDuplicateValue(barcode, fdValue);
            }
        }
    }

    /// <summary>
    /// Handles a scan whose barcode is not yet in Values.
    /// </summary>
    void HandleNonExistingValue(string barcode, FieldDataValueViewModel fdValue)
    {
        void addValue()
        {
            if (HasPatterns) { this.Container.Resolve<IPlatformSpecificService>().GoodBeep(false); }

            this.AddScanCommand(barcode, fdValue);
        }
        // Reports "already verified" when the barcode is on the validate-on list, and "invalid
        // barcode" when it is not.
        void alreadyVerified(string scannedBarcode)
        {
            this.Alert(this.ValidateOnList.GetByBarcode(scannedBarcode) != null ?
                        this.Localization.Format("FD_ItemAlreadyVerified", scannedBarcode) :
                            this.Localization.GetString("FD_InvalidBarcode"), null, null, null);
        }
        // When the barcode is still available, offers to re-add it with the available quantity.
        // The message variant depends on whether Pcs is 1. Otherwise it falls back to
        // alreadyVerified.
        void restoreVerified(string scannedBarcode)
        {
            var val = this.ValidateOnList.GetByBarcodeFromAvailable(scannedBarcode);
            if (val != null)
            {
                new YesNoDialog
                {
                    Message = val.Pcs == 1 ? "FD_ItemAlreadyVerifiedRestore" : "FD_ItemAlreadyVerifiedRestoreQuantity",
                    MessageData = barcode,
                    OnOk = () =>
                    {
                        fdValue.Value = val.ToFDValue();
                        this.AddScanCommand(fdValue.Value, fdValue);
                    }
                }.Show();
            }
            else
            {
                alreadyVerified(scannedBarcode);
            }
        }

        // 2020 mode: pure Add adds and pure Verify tries a restore. The combined mode restores
        // available items, rejects known items at job level, and asks before adding anything else.
        if (this.Config.Is2020Mode)
        {
            if (this.OperationMode == OperationModeType.Add)
            {
                addValue();
                return;
            }
            if (this.OperationMode == OperationModeType.Verify)
            {
                restoreVerified(barcode);
                return;
            }
            // if on an item in the validate on list list that has been previously verified within the current stop
            var validateItem = this.ValidateOnList.GetByBarcodeFromAvailable(barcode);
            if (validateItem != null)
            {
                // display quantity if multiple
                restoreVerified(barcode);
                return;
            }
            if (ValidateOnList.ValidateOnListJobLevel && ValidateOnList.GetByBarcode(barcode) != null)
            {
                alreadyVerified(barcode);
                return;
            }
            // confirm adding items not in the original (filtered) list
            new YesNoDialog { Message = "FD_ItemAddWarn", MessageData = barcode, OnOk = () => this.AddScanCommand(barcode, fdValue) }.Show();
        }
        else
        {
            // Outside 2020 mode, an unknown barcode is added only when Add is part of the mode;
            // otherwise the user is alerted.
            if (((this.OperationMode & OperationModeType.Add) != 0))
            {
                this.AddScanCommand(barcode, fdValue);
            }
            else
            {
                alreadyVerified(barcode);
            }
        }
    }

    /// <summary>
    /// When set, ProcessBarcode writes the final barcode into it before validation. RemoveFDValue
    /// clears it.
    /// </summary>
    public FieldDataValueViewModel PendingValue;

    /// <summary>
    /// Returns false only when validation fails; a scan that opens a dialog still returns true. For
    /// example, prepender BX with suffix 01 and scan 123 yields BX01123.
    /// </summary>
    public bool ProcessBarcode(FieldDataValueViewModel value, string barcode)
    {
        this.SelectedItem = null; // clear any changed value state

        // process prepender
        if (this.Prepender != null)
        {
            var prepender = Prepender[this.PrependerSelectedLabel].Value;
            if (prepender != "<none>")
            {
                barcode = prepender + this.PrependerSuffix + barcode;
            }
        }

        if (this.PendingValue != null)
        {
            this.PendingValue.Value = barcode;
        }

        // The message is cleared after alerting, so the next scan starts without a stale error.
        if (!this.Validate())
        {
            this.Alert(this.ValidationMessage);
            this.ClearValidationMessage();
            return false;
        }

        // Matches on the decoded barcode of each value, using the prefixed barcode.
        var oldValue = this.Values.FirstOrDefault(v => ValidateOnItem.ToValidateOnItem(v.Value).Barcode == barcode);
        if (oldValue != null)
        {
            // Carries the new scan data onto the existing value before the handler acts on it.
            oldValue.Data.Scanned = value.Data.Scanned;
            this.HandleExistingValue(barcode, oldValue);
        }
        else
        {
            this.HandleNonExistingValue(barcode, value);
        }

        value.OnPropertyChanged("Value");
        return true;
    }

    #endregion

    /// <summary>
    /// In 2020 mode, the code is normalised into the stored value format before the base add, and
    /// counts are refreshed afterwards.
    /// </summary>
    public override void AddScanCommand(string code, FieldDataValueViewModel fdValue)
    {
        if (this.Config.Is2020Mode)
        {
            code = ValidateOnItem.ToValidateOnItem(code).ToFDValue();
        }

        base.AddScanCommand(code, fdValue);
        UpdateCountInfo();
    }
}
