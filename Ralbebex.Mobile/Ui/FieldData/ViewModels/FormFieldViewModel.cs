/*
 * Presents one stored form field (IFieldDataField) to the UI and keeps its rows of entered values
 * in step with the database. The constructor wraps each stored value and follow-up in child view
 * models, builds the option list (Settings) from route files, item or job extensions or the stored
 * field settings, and adds a default row when needed. Every add, scan, image, signature or remove
 * writes the whole value list back through DatabaseService and raises property-change events so
 * that bindings such as FollowUpLayout and button visibility are re-read. The nested
 * ValidateOnListMap holds the expected barcodes and piece counts for the field. It is built
 * lazily, the first time ValidateOnList is read.
 */
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Routing.Helpers;
using Ralbebex.Mobile.Routing.Model.Models;
using GARVEVEX.Foundation.Core.Extensions;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.Models;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Ui.Controls.Utilities;
using GARVEVEX.Foundation.Ui.Dialogs.Interfaces;
using Unity;
using Unity.Resolution;

using Ralbebex.Mobile.Persistence.FieldData.Entities;
using Ralbebex.Mobile.Routing.Model.Scripts;
using Acr.UserDialogs;
using GARVEVEX.Foundation.Core;
using System.Collections.Generic;
using Ralbebex.Mobile.FieldData.Entities;
using Ralbebex.Mobile.FieldData.Interfaces;
using Ralbebex.Mobile.Ui.FieldData.Constants;
using Ralbebex.Mobile.Ui.FieldData.Interfaces;
using Ralbebex.Mobile.Ui.FieldData.Views;
using System.ComponentModel;
using System.Text.RegularExpressions;
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using Ralbebex.Mobile.UiControls.Interfaces;
using Ralbebex.Mobile.UiControls.Models;
using Ralbebex.Mobile.UiControls.Utilities;
using Xamarin.Forms;
using Device = Xamarin.Forms.Device;
using IPictureService = GARVEVEX.Foundation.Core.Interfaces.IPictureService;
using Color = Xamarin.Forms.Color;
using Ralbebex.Mobile.Ui.Extensions;
using Ralbebex.Mobile.Routing.Model.Interfaces;

#nullable enable

namespace Ralbebex.Mobile.Ui.FieldData.ViewModels
{
    /// <summary>
    /// Data is the stored record, and most properties below read or write it directly. Values holds
    /// one view model per entered row, and Settings holds the selectable options. Setting
    /// CurrentValue chooses which row's follow-up layout is shown.
    /// </summary>
    [DebuggerDisplay("Name={Name}, Values={Values.Count}, DB={Data.Id}")]
    public class FormFieldViewModel : FieldDataBaseViewModel
    {
        /// <summary>
        /// One expected entry of a verify list: a barcode and a piece count that defaults to 1 when
        /// no count is given.
        /// </summary>
        internal class ValidateOnItem
        {
            public string Barcode { get; set; }
            public int Pcs { get; set; } = 1;
            public bool Scanned { get; set; }
            /// <summary>
            /// Serialises the entry in the "barcode;pcs" form used for stored values. For example,
            /// Barcode "A1" with Pcs 3 gives "A1;3". ToValidateOnItem reads the same form back.
            /// </summary>
            public string ToFDValue()
            {
                return $"{Barcode};{Pcs}";
            }

            /// <summary>
            /// Splits on ';'. "A1;3" gives Barcode "A1" and Pcs 3. A string without exactly two
            /// parts, such as "A1" or "A;B;C", or one whose second part is not an integer, such as
            /// "A1;x", becomes the barcode as a whole with Pcs 1.
            /// </summary>
            internal static ValidateOnItem ToValidateOnItem(string valuePair, bool scanned = false)
            {
                var a = valuePair.Split(';');
                if (a.Count() == 2 && int.TryParse(a[1], out int result))
                    return new ValidateOnItem { Barcode = a[0], Pcs = result, Scanned = scanned };
                else
                    return new ValidateOnItem { Barcode = valuePair, Scanned = scanned };
            }
        }

        /// <summary>
        /// The list of expected items plus lookup dictionaries keyed by barcode. Add and AddRange
        /// are hidden with 'new', not overridden, so they keep the maps filled only when called
        /// through this type. A call made through a List&lt;ValidateOnItem&gt; reference goes to
        /// the base method and leaves the maps untouched.
        /// </summary>
        internal class ValidateOnListMap : List<ValidateOnItem>
        {
            /// <summary>
            /// Barcode to item for this list. When a barcode repeats, the first item added is kept.
            /// </summary>
            private Dictionary<string, ValidateOnItem> map = new Dictionary<string, ValidateOnItem>();
            /// <summary>
            /// Barcode to remaining item, built from AvailableJobLevelValues by InitJobLevelValues.
            /// </summary>
            private Dictionary<string, ValidateOnItem> mapAtJobLevel = new Dictionary<string, ValidateOnItem>();
            /// <summary>
            /// Barcode to the database ids of values already saved on the other items of the job.
            /// It is filled only by InitJobLevelValues.
            /// </summary>
            private Dictionary<string, List<string>> dbIds = new Dictionary<string, List<string>>();
            /// <summary>
            /// Set by Init when the expected list comes from the parent job rather than from the
            /// item itself. In that case lookups and initial values use the remaining job-level
            /// counts.
            /// </summary>
            public bool ValidateOnListJobLevel = false;

            internal List<ValidateOnItem>? AvailableJobLevelValues { get; private set; }
            /// <summary>
            /// AvailableJobLevelValues stays null until InitJobLevelValues has run. It is assigned
            /// only on the job-level paths of Init.
            /// </summary>
            internal List<ValidateOnItem> InitialListValues => ValidateOnListJobLevel ? AvailableJobLevelValues : this;

            /// <summary>
            /// Works out how much of the job's expected list is still open. Pieces already saved
            /// for this field on the other items are subtracted from it. For example, with A1
            /// expected 5 times and other items holding "A1;2" and "A1;1", 3 pieces are used and A1
            /// stays available with Pcs 2. If 5 or more were saved, A1 is dropped.
            /// </summary>
            private void InitJobLevelValues(FieldDataFormViewModel parentForm, List<Item> items, string? listDbId)
            {
                var FdSqlService = Resolver.Resolve<IFieldDataSqlService>();
                var tLock = new object();

                var savedValues = new List<IFieldDataValue>();

                // The database reads run in parallel, so additions to the shared savedValues list
                // are guarded by tLock. The order of savedValues, and so of each id list in dbIds,
                // can differ from one run to the next.
                Parallel.ForEach(items, item =>
                {
                    var v = FdSqlService.GetFieldDataValues(listDbId, item.Id);
                    lock (tLock)
                    {
                        savedValues.AddRange(v);
                    }
                });

                var valuesMap = new Dictionary<string, ValidateOnItem>();

                savedValues.ForEach(v =>
                {
                    // Saved values are parsed in the same "barcode;pcs" form, so a value without a
                    // count adds 1 piece. The items are fresh objects, so summing into them with
                    // += changes nothing outside this method.
                    var item = ValidateOnItem.ToValidateOnItem(v.Value);
                    if (!dbIds.ContainsKey(item.Barcode))
                        dbIds.Add(item.Barcode, new List<string>());

                    dbIds[item.Barcode].Add(v.Id);

                    if (!valuesMap.ContainsKey(item.Barcode))
                        valuesMap.Add(item.Barcode, item);
                    else
                        valuesMap[item.Barcode].Pcs += item.Pcs;
                });

                // Builds new items, so the items held in this list keep their full expected
                // counts. Barcodes with no pieces left (Pcs of 0 or less) are left out.
                AvailableJobLevelValues = this.Select(vi => new ValidateOnItem
                {
                    Barcode = vi.Barcode,
                    Pcs = vi.Pcs - (valuesMap.ContainsKey(vi.Barcode) ? valuesMap[vi.Barcode].Pcs : 0)
                }).Where(vi => vi.Pcs > 0).ToList();

                // The expected list may repeat a barcode, for example from workflow verify items;
                // the first occurrence of each barcode wins in the map.
                mapAtJobLevel = AvailableJobLevelValues.GroupBy(k => k.Barcode).ToDictionary(g => g.Key, g => g.First());
            }

            /// <summary>
            /// Fills the list once, from a single source chosen by configuration. In delivery mode
            /// the source is the ValidateOn expression, read first as a list and then as a string.
            /// Otherwise, only in Is2020Mode and only when the form owner is exactly an Item, the
            /// source is the item's workflow verify items or VERIFY extension. The job's are used
            /// when the item has none, and in that case InitJobLevelValues then runs against the
            /// sibling items.
            /// </summary>
            internal void Init(FormFieldViewModel formFieldViewModel)
            {
                // Reads alternating value and quantity fields: "A1;2;B7;1" gives A1 with 2 and B7
                // with 1. Empty fields are dropped first, so "A1;;2" reads as "A1;2". An odd
                // number of fields, such as "A1;2;B7", gives an empty result.
                IEnumerable<ValidateOnItem> ParseValueQtyList(string list)
                {
                    try
                    {
                        string[] fields = list.Split(new[] { ';' }, System.StringSplitOptions.RemoveEmptyEntries);
                        var valuesList = fields.Where((_, indexDo) => indexDo % 2 == 0);
                        var qtyList = fields.Where((_, indexEi) => indexEi % 2 == 1);

                        if (valuesList.Count() != qtyList.Count())
                        {
                            return Enumerable.Empty<ValidateOnItem>();
                        }
                        var zipped = valuesList.Zip(qtyList, (el, ep) => new ValidateOnItem() { Barcode = el, Pcs = int.Parse(ep) });
                        // GroupBy enumerates the whole zipped sequence here. Any int.Parse failure
                        // on a quantity therefore surfaces inside this try and is logged as wrong
                        // data.
                        var duplicates = zipped.GroupBy(fo => fo.Barcode)
                            .Where(fs => fs.Count() > 1)
                            .Select(fv => fv.Key);
                        if (duplicates.Any())
                        {
                            Resolver.Resolve<ILoggerService>().Warning("The verify list contains duplicate items: " + string.Join(",", duplicates));
                            // Repeated barcodes are logged, and only the first occurrence of each
                            // is kept. For example, "A1;2;A1;5" keeps A1 with 2.
                            return zipped.DistinctBy(v => v.Barcode);
                        }
                        return zipped;
                    }
                    catch
                    {
                        Resolver.Resolve<ILoggerService>().Warning("The verify value/qty list contains a wrong data");
                        return Enumerable.Empty<ValidateOnItem>();
                    }
                }

                // Splits a plain list of barcodes, each with the default count of 1. Repeated
                // barcodes are dropped: "A;B;A" gives A and B.
                IEnumerable<ValidateOnItem> ParseValueList(string list)
                {
                    try
                    {
                        return list.Split(';').Distinct().Select(v => new ValidateOnItem() { Barcode = v });
                    }
                    catch
                    {
                        Resolver.Resolve<ILoggerService>().Warning("The verify list contains a wrong data");
                        return Enumerable.Empty<ValidateOnItem>();
                    }
                }

                // Keeps only the verify entries whose Key equals this field's FieldId, ignoring
                // case. It returns null when verifyItems or its list is null; AddRange ignores a
                // null argument.
                IEnumerable<ValidateOnItem>? CastVerifyItemsEntries(VerifyItems? verifyItems)
                {
                    return verifyItems?.VerifyItemList?
                        .Where(vi => string.Compare(vi.Key, formFieldViewModel.FieldId, StringComparison.InvariantCultureIgnoreCase) == 0)
                        .Select(vi => new ValidateOnItem { Barcode = vi.Value, Pcs = vi.Pcs });
                }

                // True for an item with no verify entries for this field. On the workflow
                // job-level path, only such items count against the job's list, because items with
                // their own list are checked separately.
                bool HasNoFieldVerifyItems(Item i)
                {
                    return !i.HasVerifyItems || (CastVerifyItemsEntries(i.VerifyItems)?.Count() ?? 0) == 0;
                }

                // Items whose saved values count against a job-level list: every item of the
                // parent job, plus items that have a final status in jobs with the same JobId on
                // any stop of the trip. Union removes items that appear twice, and the item being
                // serviced is excluded.
                IEnumerable<Item> ItemsToService(Item itemToService)
                {
                    return itemToService.ParentJob.Items
                        .Union(itemToService.ParentTrip.Stops.SelectMany(s => s.Jobs)
                            .Where(j => j.JobId == itemToService.ParentJob.JobId)
                            .SelectMany(s => s.Items)
                            .Where(i => i.HasFinalStatus))
                        .Except(new List<Item> { itemToService });
                }

                var config = Resolver.Resolve<IConfiguration>();
                if (config.IsDeliveryMode)
                {
                    // In delivery mode a field without a ValidateOn expression keeps an empty
                    // expected list.
                    if (string.IsNullOrEmpty(formFieldViewModel.ValidateOn))
                    {
                        return;
                    }

                    var extractor = Resolver.Resolve<PropertyExtractor>();
                    var rvList = extractor.SafeEvaluateExpression<List<object>>(formFieldViewModel.ValidateOn, formFieldViewModel.OwnerId);
                    var l = rvList?.Cast<string>().Select(v => new ValidateOnItem { Barcode = v });
                    if (l != null)
                    {
                        // When the field verifies a single item, only the first value of the
                        // evaluated list is kept.
                        if (formFieldViewModel.Data.VerifySingleItem && l.Any())
                            Add(l.First());
                        else
                            AddRange(l);
                    }
                    else
                    {
                        // When the expression does not give a list, it is evaluated again as a
                        // string. A result equal to the localized "not applicable" text is
                        // ignored.
                        string rv = extractor.SafeEvaluateExpression<string>(formFieldViewModel.ValidateOn, formFieldViewModel.OwnerId);
                        if (!string.IsNullOrEmpty(rv) && rv != Resolver.Resolve<ILocalizationService>().GetString("Common_NotApplicable"))
                        {
                            var lw = ParseValueList(rv);
                            if (lw.Any())
                                AddRange(lw);
                            else
                                Add(new ValidateOnItem { Barcode = rv });
                        }
                    }
                }
                else
                {
                    if (config.Is2020Mode)
                    {
                        var parentFormOwner = formFieldViewModel.ParentForm.Owner;

                        // The exact type check excludes every subclass of Item.
                        if (parentFormOwner is Item item && item.GetType() == typeof(Item))
                        {
                            if (formFieldViewModel.Data.UseWorkflowItems)
                            {
                                if (item.HasVerifyItems)
                                {
                                    // The item's own verify list is used, and the job's list is
                                    // ignored.
                                    AddRange(CastVerifyItemsEntries(item.VerifyItems));
                                }
                                else if (item.ParentJob.HasVerifyItems)
                                {
                                    AddRange(CastVerifyItemsEntries(item.ParentJob.VerifyItems));

                                    // The job's list is shared, so the counts already used by
                                    // sibling items are subtracted. The remainder is then what
                                    // InitialListValues and GetByBarcodeFromAvailable return.
                                    ValidateOnListJobLevel = true;
                                    var itemsToService = ItemsToService(item)
                                        .Where(HasNoFieldVerifyItems)
                                        .ToList();

                                    InitJobLevelValues(formFieldViewModel.ParentForm, itemsToService, formFieldViewModel.DatabaseId);
                                }
                            }
                            else if (item.HasExtensions || item.ParentJob.HasExtensions)
                            {
                                // The item's VERIFY extension comes first. Only a non-empty value
                                // from the job's extension makes the list job-level.
                                string rv = formFieldViewModel.GetDataFromExtension(item.Extensions, EXT_VERIFY_REGEX_PREFIX);
                                if (rv == null)
                                {
                                    rv = formFieldViewModel.GetDataFromExtension(item.ParentJob.Extensions, EXT_VERIFY_REGEX_PREFIX);
                                    if (!string.IsNullOrEmpty(rv))
                                    {
                                        ValidateOnListJobLevel = true;
                                    }
                                }

                                if (rv != null)
                                {
                                    AddRange(ParseValueQtyList(rv));
                                }

                                // Unlike the workflow branch, all sibling items count here,
                                // whether or not they have their own verify entries.
                                if (ValidateOnListJobLevel)
                                {
                                    var itemsToService = ItemsToService(item);
                                    InitJobLevelValues(formFieldViewModel.ParentForm, itemsToService.ToList(), formFieldViewModel.DatabaseId);
                                }
                            }
                        }
                    }
                }
            }

            public ValidateOnListMap() : base()
            {
            }

            /// <summary>
            /// Goes through this type's AddRange, so the barcode map is filled as well.
            /// </summary>
            public ValidateOnListMap(IEnumerable<ValidateOnItem> collection) : base()
            {
                AddRange(collection);
            }

            /// <summary>
            /// Routed through AddRange so that the barcode map stays in step with the list.
            /// </summary>
            new public void Add(ValidateOnItem item)
            {
                AddRange(new List<ValidateOnItem> { item });
            }

            /// <summary>
            /// A null collection is ignored. The list keeps every entry, including repeats, while
            /// the map keeps the first entry for each barcode. For example, adding A1 with 2 and
            /// then A1 with 5 leaves both in the list but A1 with 2 in the map.
            /// </summary>
            new public void AddRange(IEnumerable<ValidateOnItem> collection)
            {
                if (collection != null)
                {
                    collection.ForEach(ci =>
                    {
                        if (!map.ContainsKey(ci.Barcode))
                        {
                            map.Add(ci.Barcode, ci);
                        }
                    });
                    base.AddRange(collection);
                }
            }

            /// <summary>
            /// Looks up the remaining job-level entry when the list is job-level, and the full
            /// expected entry otherwise. It returns null when the barcode is not expected.
            /// </summary>
            public ValidateOnItem GetByBarcodeFromAvailable(string barcode)
            {
                if (!ValidateOnListJobLevel)
                {
                    return GetByBarcode(barcode);                    
                }
                else
                {
                    return GetByBarcodeAtJob(barcode);
                }                
            }

            /// <summary>
            /// Returns null when the barcode is not in the expected list.
            /// </summary>
            public ValidateOnItem GetByBarcode(string barcode)
            {
                map.TryGetValue(barcode, out ValidateOnItem ret);
                return ret;
            }
            /// <summary>
            /// Returns null when the barcode has no remaining pieces at job level, or when
            /// InitJobLevelValues has not run.
            /// </summary>
            public ValidateOnItem GetByBarcodeAtJob(string barcode)
            {
                mapAtJobLevel.TryGetValue(barcode, out ValidateOnItem ret);
                return ret;
            }

            /// <summary>
            /// Returns null when no other item has a saved value for the barcode, or when the list
            /// is not job-level.
            /// </summary>
            public List<string> GetValueDbIds(string barcode)
            {
                dbIds.TryGetValue(barcode, out List<string> ret);
                return ret;
            }
        }

        /// <summary>
        /// Passed on when the follow-up layout is built for the current value.
        /// </summary>
        public bool ReadOnlyFieldData;

        public IFieldDataField Data { get; private set; }
        public ObservableCollection<FieldDataValueViewModel> Settings { get; set; }
        public ObservableCollection<FieldDataValueViewModel>? Values { get; set; }
        public List<FollowUpFieldViewModel>? FupFields { get; set; }
        public FollowUpFieldViewModel? ParentFollowUp { get; set; }
        public FieldDataFormViewModel ParentForm { get; set; }

        /// <summary>
        /// Uses the parent form first, then the parent follow-up, and falls back to the base value
        /// only when the field has neither.
        /// </summary>
        public override bool IsCurrentPage
        {
            get
            {
                return ParentForm?.IsCurrentPage ?? ParentFollowUp?.IsCurrentPage ?? base.IsCurrentPage;
            }
        }

        public int RemoveButtonWidth { get { return ExtDevice.OnPlatform(40, 40); } }

        public int ActionButtonWidth { get { return ExtDevice.OnPlatform(145, 145); } }

        public double NormalRowHeight { get { return ExtDevice.OnPlatform(80.0, 40.0); } }

        /// <summary>
        /// Only a read-only field with more than one row is scaled. For a read-only Memo, RowHeight
        /// is NormalRowHeight + 10, so with NormalRowHeight 40 and NumRows 4 the height is 50 × 4 /
        /// 2 = 100.
        /// </summary>
        public double GetMemoHeight
        {
            get
            {
                if (Data?.NumRows > 1 && Data.ReadOnly)
                    return RowHeight * Data.NumRows.Value / 2d;

                return RowHeight;
            }
        }

        public double GetFullHeight
        {
            get
            {
                return CalculateTextHeight();
            }
        }

        public double JumboRowHeight { get { return ExtDevice.OnPlatform(200.0, 200.0); } }

        private ValidateOnListMap? validateOnList;
        /// <summary>
        /// Built on first read from the configuration and owner as they are at that moment. Later
        /// changes to ValidateOn or to extensions do not rebuild it.
        /// </summary>
        internal ValidateOnListMap ValidateOnList
        {
            get
            {
                if (validateOnList == null)
                {
                    validateOnList = new ValidateOnListMap();
                    validateOnList.Init(this);
                }
                return validateOnList;
            }
        }
        internal List<FieldDataValueViewModel>? GetFieldNonEmptySettings()
        {
            if (Settings == null)
            {
                return null;
            }
            else
            {
                return Settings.Where(v => string.IsNullOrWhiteSpace(v.Data.OwnerId) && v.Value != "<none>").ToList();
            }
        }

        /// <summary>
        /// Like the properties below it, the setter writes straight into Data and raises a change
        /// only when the value actually differs.
        /// </summary>
        public string FieldId
        {
            get { return Data.FieldId; }
            set
            {
                if (value != Data.FieldId)
                {
                    Data.FieldId = value;
                    OnPropertyChanged();
                }
            }
        }

        public string? Name
        {
            get { return Data.Name; }
            set
            {
                if (value != Data.Name)
                {
                    Data.Name = value;
                    OnPropertyChanged();
                }
            }
        }

        public string? Description { get { return Data.Description; } }

        public string? Validation
        {
            get { return Data.Validation; }
            set
            {
                if (value != Data.Validation)
                {
                    Data.Validation = value;
                    OnPropertyChanged();
                }
            }
        }

        public string? ValidateOn
        {
            get { return Data.ValidateOn; }
            set
            {
                if (value != Data.ValidateOn)
                {
                    Data.ValidateOn = value;
                    OnPropertyChanged();
                }
            }
        }

        public string Type
        {
            get { return Data.Type; }
            set
            {
                if (value != Data.Type)
                {
                    Data.Type = value;
                    OnPropertyChanged();
                }
            }
        }

        public int Sequence
        {
            get { return Data.Sequence; }
            set
            {
                if (value != Data.Sequence)
                {
                    Data.Sequence = value;
                    OnPropertyChanged();
                }
            }
        }

        public string? RequiredValue
        {
            get { return Data.RequiredValue; }
            set
            {
                if (value != Data.RequiredValue)
                {
                    Data.RequiredValue = value;
                    OnPropertyChanged();
                }
            }
        }

        public string? Default
        {
            get { return Data.Default; }
            set
            {
                if (value != Data.Default)
                {
                    Data.Default = value;
                    OnPropertyChanged();
                }
            }
        }

        public string? Text
        {
            get { return Data.Text; }
            set
            {
                if (value != Data.Text)
                {
                    Data.Text = value;
                    OnPropertyChanged();
                }
            }
        }

        public bool Repeatable
        {
            get { return Data.Repeatable; }
            set
            {
                if (value != Data.Repeatable)
                {
                    Data.Repeatable = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Raises IsEnabled rather than ReadOnly, because IsEnabled is the property derived from
        /// this flag that the view binds.
        /// </summary>
        public bool ReadOnly
        {
            get { return Data.ReadOnly; }
            set
            {
                if (value != Data.ReadOnly)
                {
                    Data.ReadOnly = value;
                    OnPropertyChanged("IsEnabled");
                }
            }
        }

        public int? MinSize { get { return Data.MinSize; } }
        public int? MaxSize { get { return Data.MaxSize; } }
        public string? ValidChars { get { return Data.ValidChars; } }

        public bool AllowManual
        {
            get { return Data.AllowManual; }
            set
            {
                if (value != Data.AllowManual)
                {
                    Data.AllowManual = value;
                    OnPropertyChanged();
                }
            }
        }


        public int? MinVal
        {
            get { return Data.MinVal; }
            set
            {
                if (value != Data.MinVal)
                {
                    Data.MinVal = value;
                    OnPropertyChanged();
                }
            }
        }

        public int? MaxVal
        {
            get { return Data.MaxVal; }
            set
            {
                if (value != Data.MaxVal)
                {
                    Data.MaxVal = value;
                    OnPropertyChanged();
                }
            }
        }

        public string? MinValText
        {
            get { return Data.MinValText; }
            set
            {
                if (value != Data.MinValText)
                {
                    Data.MinValText = value;
                    OnPropertyChanged();
                }
            }
        }

        public string? MaxValText
        {
            get { return Data.MaxValText; }
            set
            {
                if (value != Data.MaxValText)
                {
                    Data.MaxValText = value;
                    OnPropertyChanged();
                }
            }
        }

        private bool AreAllValuesEmpty()
        {
            var controlType = ControlTypes.GetControlType(this);
            if (controlType == ControlTypes.Combo || controlType == ControlTypes.DateTime)
            {
                return Values.All(i => string.IsNullOrEmpty(i.Value) || i.Value == "<none>");
            }
            return Values.All(i => string.IsNullOrEmpty(i.Value));
        }
        public bool HasNoValues => Values == null || !Values.Any() || AreAllValuesEmpty();

        /// <summary>
        /// Case-insensitive prefixes for extension names. GetDataFromExtension appends "\." and the
        /// FieldId, so for field F1 a name such as "FOOD.VERIFY.F1" or "2020.verify.F1" matches.
        /// </summary>
        private const string EXT_POPUP_REGEX_PREFIX = "(?i)(2020|FOOD)\\.POPUP";
        private const string EXT_VERIFY_REGEX_PREFIX = "(?i)(2020|FOOD)\\.VERIFY";

        bool overlayIsVisible = true;

        /// <summary>
        /// Data must be assigned before GetSettings is called, because Type and FieldId read it.
        /// The default row is added last, once Settings exists, since Combo defaults are chosen
        /// from it.
        /// </summary>
        public FormFieldViewModel(IUnityContainer container, IFieldDataField dbField, string ownerId, FieldDataFormViewModel parentForm = null, object owner = null)
        {
            OwnerId = ownerId;
            Owner = owner;
            DatabaseId = dbField.Id;
            ParentForm = parentForm;

            Data = dbField;
            Values = new ObservableCollection<FieldDataValueViewModel>(
                dbField.FieldValues.Select(o =>
                {
                    FieldDataValueViewModel v = container.Resolve<FieldDataValueViewModel>();
                    v.Parent = this;
                    v.Data = o;
                    v.OwnerId = ownerId;
                    if (v.Data.FollowUpField != null)
                    {
                        v.FollowUp = container.Resolve<FollowUpFieldViewModel>(new ParameterOverride("dbField", v.Data.FollowUpField), new ParameterOverride("ownerId", ownerId));
                    }

                    return v;
                }));

            Settings = GetSettings(container, dbField, ownerId, owner);
            
            FupFields = dbField.FollowUpFields.Select(o => container.Resolve<FollowUpFieldViewModel>(new ParameterOverride("dbField", o), new ParameterOverride("ownerId", ownerId))).ToList();

            // Non-repeatable fields, and complex list fields, always get one initial row when
            // nothing is stored. Repeatable fields start empty until the user adds a row.
            if (!Repeatable || this is ComplexListControlFormFieldViewModel)
            {
                if (IsEmpty)
                {
                    AddDefaultValue();
                }
            }

            // Appends a default row and makes it current. For repeatable entry-type fields, focus
            // moves to the new row so typing or scanning lands in it.
            AddValueCommand =
                new Command(() =>
                {
                    AddDefaultValue();
                    ClearValidationMessage();

                    var lastValue = Values.LastOrDefault();
                    if (lastValue != null && CurrentValue != lastValue)
                    {
                        CurrentValue = lastValue;
                    }
                    if (Repeatable && ControlTypes.IsEntryType(this))
                    {
                        Values.LastOrDefault()?.SetFocus();
                    }
                });

            // The parameter is the DatabaseId of the row to remove. The stored value is deleted
            // before the row leaves the collection, and CurrentValue is cleared when it was the
            // removed row or when no rows remain.
            RemoveValueCommand =
                new Command(param =>
                {
                    var id = (string)param;
                    var current = Values.FirstOrDefault(o => o.DatabaseId == id);
                    if (current != null)
                    {
                        DatabaseService.DeleteFieldDataValue(current.Data);
                        Values.Remove(current);
                        ClearValidationMessage();
                        OnValuesPropertyChanged();
                        OnPropertyChanged(nameof(AddImageButtonVisible));
                        OnPropertyChanged(nameof(AddSignatureButtonVisible));
                        OnPropertyChanged(nameof(AddScanButtonVisible));
                        OnPropertyChanged(nameof(AddValueButtonVisible));
                        var controlType = ControlTypes.GetControlType(this);
                        if (CurrentValue == current || (current.Parent?.Values != null && current.Parent.Values.Count == 0))
                        {
                            CurrentValue = null;
                        }
                        OnPropertyChanged(nameof(FollowUpLayout));
                    }
                });

            ShowFollowUpFormCommand = new Command(() => ShowFollowUpForm());
        }

        /// <summary>
        /// Deletes every stored value of this field but leaves the Values collection as it is.
        /// </summary>
        public void DiscardValues()
        {
            if (Values != null && Values.Any())
            {
                Values.ForEach(v => DatabaseService.DeleteFieldDataValue(v.Data));
            }
        }

        /// <summary>
        /// Non-entry fields also rebuild the follow-up layout. The "Value" and "Values.Value" names
        /// are raised as strings so that bindings on those paths refresh.
        /// </summary>
        protected void OnValuesPropertyChanged()
        {
            if (!ControlTypes.IsEntryType(this))
                OnPropertyChanged(nameof(FollowUpLayout));
            OnPropertyChanged(nameof(Values));
            OnPropertyChanged("Value");
            OnPropertyChanged("Values.Value");
        }

        /// <summary>
        /// Only scan fields can take focus, and only when at least one row reports that it is
        /// focusable.
        /// </summary>
        public virtual bool IsFieldFocusable
        {
            get
            {
                if (ControlTypes.IsScanControl(this))
                {
                    return Values.Any(v => v.IsValueFocusable);
                }
                return false;
            }
        }

        /// <summary>
        /// True for repeatable scan fields whose rows all hold a value, that is, when no empty row
        /// is waiting for input.
        /// </summary>
        public virtual bool IsFocusableWithNoEmptyValues
        {
            get
            {
                if (ControlTypes.IsScanControl(this) && Repeatable)
                {
                    return Values.All(v => !string.IsNullOrEmpty(v.Value));
                }
                return false;
            }
        }
        /// <summary>
        /// Only scan and Text fields give a row to focus; all other types give null.
        /// </summary>
        public FieldDataValueViewModel? FocusableValue
        {
            get
            {
                if (!ControlTypes.IsScanControl(this) && ControlTypes.GetControlType(this) != ControlTypes.Text)
                    return null;
                return Values.FirstOrDefault(v => v.IsValueFocusable);
            }
        }

        public virtual void SetFocus()
        {
            if (ControlTypes.IsScanControl(this))
            {
                var currentValue = Values.FirstOrDefault(v => v.IsValueFocusable);
                currentValue?.SetFocus();
            }
        }

        private object ShowFollowUpForm()
        {
            return null;
        }

        public FollowUpFieldViewModel? CurrentFollowUpField { get; private set; }
        /// <summary>
        /// The getter has side effects. It can replace CurrentFollowUpField and it refreshes every
        /// row's icon. It returns the follow-up layout of the current row, an empty layout when
        /// there is none, or null after a logged exception. It is re-read whenever CurrentValue is
        /// set.
        /// </summary>
        public StackLayout FollowUpLayout
        {
            get
            {
                try
                {
                    if (CurrentValue != null)
                    {
                        var fu = CurrentValue.SetCorrectModel();
                        if (fu != null)
                        {
                            if (fu != CurrentFollowUpField)
                            {
                                CurrentFollowUpField = fu;
                            }
                            Values.ForEach(v => v.RefreshIcon());
                            return FieldDataViewBase.CreateFollowUpLayout(fu, Container, CurrentValue.Value, ReadOnlyFieldData);
                        }
                    }
                    if (Values.Any())
                    {
                        Values.ForEach(v => v.RefreshIcon());
                    }
                    CurrentFollowUpField = null;
                    return new StackLayout();
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, "FD - FollowUpLayout exception:");
                }
                return null;
            }
        }

        private FieldDataValueViewModel? _current;
        /// <summary>
        /// The setter raises the FollowUpLayout change even when the same row is assigned again,
        /// which forces the follow-up area to be rebuilt.
        /// </summary>
        public FieldDataValueViewModel CurrentValue
        {
            get
            {
                return _current;
            }
            set
            {
                _current = value;
                OnPropertyChanged(nameof(FollowUpLayout));
            }
        }

        /// <summary>
        /// Clears the selection and refreshes the value bindings and button visibility without
        /// touching stored data.
        /// </summary>
        public void ResetFieldDataView()
        {
            CurrentValue = null; 
            OnValuesPropertyChanged();
            OnPropertyChanged(nameof(AddImageButtonVisible));
            OnPropertyChanged(nameof(AddSignatureButtonVisible));
            OnPropertyChanged(nameof(AddScanButtonVisible));
            OnPropertyChanged(nameof(AddValueButtonVisible));
        }

        /// <summary>
        /// Adds one row whose starting value depends on the control type. Each AddValue saves the
        /// whole list at once. Types not listed here get no default row.
        /// </summary>
        public void AddDefaultValue()
        {
            var type = ControlTypes.ToControlType(Type, this);
            switch (type)
            {
                case ControlTypes.Text:
                case ControlTypes.Numeric:
                case ControlTypes.Decimal:
                case ControlTypes.Scan:
                    // The "" fallback matters because AddValue ignores null, so an empty row is
                    // still created when the default resolves to null.
                    AddValue(ResolveExpression(Default) ?? "");
                    break;
                case ControlTypes.ComplexListControl:
                    // One row per expected item in "barcode;pcs" form. On a job-level list only
                    // the remaining pieces are used, so A1 expected 5 with 3 used elsewhere gives
                    // the row "A1;2".
                    AddValues(ValidateOnList.InitialListValues.Select(v => v.ToFDValue()));
                    break;
                case ControlTypes.YesNo:
                    // Stored as bool.TrueString or bool.FalseString, that is, "True" or "False".
                    bool value = Default.BoolParser();
                    AddValue(value ? bool.TrueString : bool.FalseString);
                    break;
                case ControlTypes.Memo:
                    AddValue(ResolveExpression(Default ?? Text ?? ""));
                    break;
                case ControlTypes.Combo:
                    //added so users can have an empty pick list
                    if (!Settings.Any() || (Resolver.Resolve<IConfiguration>().Is2020Mode && string.IsNullOrEmpty(Default)))
                    {
                        var none = Container.Resolve<IFieldDataValue>();
                        none.ParentId = DatabaseId;
                        none.Value = "<none>";
                        none.Label = "<none>";
                        Settings.Insert(0, GetFieldDataValueInstance(Container, OwnerId, none));
                    }
                    // When every option has a label, Default is matched against labels, trimmed
                    // and ignoring case, and the first option is used when nothing matches. The
                    // row stores the option's value and keeps its label.
                    if (Settings.All(v => !string.IsNullOrEmpty(v.Data.Label))) //combo with label
                    {
                        var defaultSetting = string.IsNullOrEmpty(Default) ? Settings.First() : Settings.FirstOrDefault(s => s.Data.Label.ToLower().Trim() == Default.ToLower().Trim()) ?? Settings.First();
                        var setting = defaultSetting;
                        IFieldDataValue val = CreateFieldDataValue(setting.Data.Value, false);

                        val.Label = setting.Data.Label;

                        var newVal = GetFieldDataValueInstance(Container, OwnerId, val);

                        Values.Add(newVal);
                        SaveFieldDataValues();
                        OnValuesPropertyChanged();
                        OnPropertyChanged(nameof(AddValueButtonVisible));
                    }
                    else
                    {
                        // Without labels the row takes Default, or the first option's value. When
                        // that is the placeholder and no Default is set, the row is still added
                        // but the selection is cleared.
                        AddValue(Default ?? Settings.First().Value);
                        if (string.IsNullOrWhiteSpace(Default) && Settings.First().Value == "<none>")
                        {
                            ResetFieldDataView();
                            break;
                        }
                    }
                    break;
                case ControlTypes.Label:
                    AddValue(ResolveExpression(Default ?? LabelValue));
                    break;
                case ControlTypes.DateTime:
                    // Date fields start with today in the current culture's short date format
                    // ("d"), and time fields with the long time format ("T"). Blank fields start
                    // with "" for a date and "0:0:0" for a time.
                    if (Data.IsDateControl)
                        AddValue(Data.IsBlank ? "" : DateTime.Now.ToString("d"));
                    else
                        AddValue(Data.IsBlank ? "0:0:0" : DateTime.Now.ToString("T"));
                    break;
            }
        }

        /// <summary>
        /// Hyperlink markdown is stripped first. Text that is not a condition expression is
        /// returned as it is, possibly null. An expression is evaluated against OwnerId and Owner,
        /// and a null result becomes an empty string.
        /// </summary>
        public string? ResolveExpression(string? value)
        {
            string? rovalue = null;
            PropertyExtractor resolver = Container.Resolve<PropertyExtractor>();
            var route = Container.Resolve<IRoute>();
            value = PropExtHyperlinkMarkdownParser.ExtractProperty(value);
            if (resolver.IsConditionExpression(value))
            {
                if (!string.IsNullOrEmpty(value))
                    rovalue = resolver.GetPropertyValue(OwnerId, value, null, Owner);
            }
            else
            {
                return value;
            }
            return rovalue ?? string.Empty;
        }

        /// <summary>
        /// A null value is ignored, and any other value is stored through ToString with the field's
        /// link id. Image and signature rows pass defaultValue false, which also calls
        /// SetParentValToThis on the new row.
        /// </summary>
        public void AddValue<T>(T value, bool defaultValue = true)
        {
            if (value == null)
                return;
            var val = CreateFieldDataValue(value.ToString(), addLinkId: true);
            var newVal = GetFieldDataValueInstance(Container, OwnerId, val);
            Values.Add(newVal);
            SaveFieldDataValues();
            OnValuesPropertyChanged();
            OnPropertyChanged(nameof(AddValueButtonVisible));
            if (!defaultValue)
            {
                newVal.SetParentValToThis();
            }
        }

        /// <summary>
        /// Rows are built in parallel and added under a lock. They are then sorted by their Value
        /// text, so the final order does not depend on thread timing. The list is saved once, after
        /// all rows are added.
        /// </summary>
        public void AddValues<T>(IEnumerable<T> values)
        {
            if (values == null || !values.Any())
                return;

            var listLock = new object();
            Parallel.ForEach(values, value =>
            {
                var val = CreateFieldDataValue(value.ToString(), addLinkId: true);
                var newVal = GetFieldDataValueInstance(Container, OwnerId, val);
                lock (listLock)
                {
                    Values.Add(newVal);
                }
            });
            Values.Sort(v => v.Value);
            SaveFieldDataValues();
            OnPropertyChanged(nameof(AddValueButtonVisible));
            OnValuesPropertyChanged();
        }

        /// <summary>
        /// dbId must belong to one of the rows, because First throws otherwise. When the picked
        /// option has an empty Value its Label is stored instead. Validating with submit also
        /// refreshes the message and the outline colour.
        /// </summary>
        public void SaveMfComboValue(string dbId, IFieldDataValue value, List<string> extraValues = null)
        {
            if (value == null)
                return;
            var val = Values.First(o => o.DatabaseId == dbId);
            val.Data.Value = string.IsNullOrEmpty(value.Value) ? value.Label : value.Value;
            val.Data.Label = value.Label;
            val.Data.ExtValues = extraValues;
            SaveFieldDataValues();
            Validate(submit: true);
            CurrentValue = val;
            OnValuesPropertyChanged();
            OnPropertyChanged(nameof(AddValueButtonVisible));
        }

        /// <summary>
        /// A Combo or Signature field that is currently invalid has its row replaced. The stored
        /// value is deleted and a new one is put on the same view model. dbId is then read again
        /// from that view model, so the update that follows looks up the id the row now reports.
        /// </summary>
        public void SaveValue<T>(string dbId, T value, bool scanEntry = false)
        {
            if (value == null)
                return;
            var type = ControlTypes.GetControlType(this);
            if (IsNotValid && (type == ControlTypes.Combo || type == ControlTypes.Signature))
            {
                //Delete the value with no value and save the new one in its place
                var v = Values.First(o => o.DatabaseId == dbId);
                DatabaseService.DeleteFieldDataValue(v.Data);
                IFieldDataValue val = CreateFieldDataValue(value.ToString(), scanned: scanEntry);
                Values.First(o => o.DatabaseId == dbId).Data = val;
                dbId = v.DatabaseId;
            }

            UpdateCurrentValue(dbId, value.ToString(), scanEntry);
        }
                
        /// <summary>
        /// Finds the row by id. Complex list fields also fall back to the first row with the same
        /// text, so scanning an expected barcode updates its row. Returns false when no row is
        /// found, and callers such as AddScanCommand then append a new row.
        /// </summary>
        private bool UpdateCurrentValue(string dbId, string value, bool scan = false)
        {
            var current = Values.FirstOrDefault(o => o.DatabaseId == dbId);
            //In case of the pallet and the container qty fields
            var controlType = ControlTypes.GetControlType(this);

            //ValidateOn is empty. Allow user to scan for changing quantities.
            if (controlType == ControlTypes.ComplexListControl && current == null)
            {
                //If value doesnt exists it will be placed as a new value
                current = Values.FirstOrDefault(o => o.Value == value);
            }

            if (current != null)
            {
                if (current.Value != value)
                {
                    current.Value = value;
                }
                if (current.FollowUp == null)
                {
                    current.SetCorrectModel();
                }
                // The updated row becomes current only in Is2020Mode or for Combo fields.
                // Otherwise the current selection is left as it was.
                if (Config.Is2020Mode || controlType == ControlTypes.Combo)
                {
                    CurrentValue = current;
                }
                current.Data.Scanned = scan;
                current.Data.TStamp = DateTime.Now;
                // Raised even when the value text did not change, because the scanned flag and
                // timestamp were still updated.
                current.ForceOnPropertyChanged("Value");
                OnValuesPropertyChanged();
                OnPropertyChanged(nameof(AddValueButtonVisible));
                SaveFieldDataValues();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Nothing is written for a read-only field or when no database service is set. Otherwise
        /// every row is saved, together with the follow-up field data of every row, except for
        /// YesNo fields.
        /// </summary>
        protected void SaveFieldDataValues()
        {
            if (DatabaseService != null && !ReadOnly)
            {
                DatabaseService.SaveFieldDataValues(Values.Select(o => o.Data).ToList());
                if (ControlTypes.GetControlType(this) != ControlTypes.YesNo)
                {
                    var fups = new List<IFollowUpField>();
                    foreach (var fup in Values)
                    {
                        if(fup.FollowUp?.Data != null)
                            fups.Add(fup.FollowUp.Data);
                    }
                    DatabaseService.SaveFollowUpFields(fups);
                }
            }
        }

        public bool SetPreviousSelectedValue()
        {
            var field = this;
            var previousValue = field.Values.Where(v => v.Value != "<none>").FirstOrDefault();
            if (previousValue != null)
            {
                var dbId = previousValue.DatabaseId;
                var currentValue = field.Values.FirstOrDefault(o => o.DatabaseId == dbId);

                if (currentValue != null)
                {
                    currentValue.Value = previousValue.Value.ToString();
                    currentValue.SetCorrectModel();
                    field.CurrentValue = currentValue;
                    field.CurrentValue.FollowUp?.Fields?.ForEach(f => f.SetPreviousSelectedValue());
                }
            }
            if (previousValue != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Finds the owner-less option whose Value equals Default, then re-saves the existing row
        /// holding that value. No new row is added when none matches.
        /// </summary>
        private void SetDefault()
        {
            var defaultValue = Settings.Where(v => string.IsNullOrWhiteSpace(v.Data.OwnerId) && v.Value != "<none>").Where(o => o.Value == Default).FirstOrDefault();
            if (defaultValue != null)
            {
                var previousValue = Values.FirstOrDefault(v => v.Value == defaultValue.Value);

                if (previousValue != null)
                {
                    SaveValue(previousValue.DatabaseId, defaultValue.Value);
                }
            }
        }

        /// <summary>
        /// Points CurrentValue at the row whose text equals the resolved default. Types with no
        /// case here, and the Combo case, keep the raw Default, so for Combo the final lookup also
        /// matches rows against Default when it is set.
        /// </summary>
        public void SetCurrentToDefault()
        {
            var def = Default;
            var type = ControlTypes.ToControlType(Type, this);
            switch (type)
            {
                case ControlTypes.Text:
                case ControlTypes.Numeric:
                case ControlTypes.Decimal:
                case ControlTypes.Scan:
                case ControlTypes.Memo:
                case ControlTypes.Label:
                    def = ResolveExpression(Default);
                    break;
                case ControlTypes.Combo:
                    if (!SetPreviousSelectedValue() && !string.IsNullOrEmpty(Default))
                        SetDefault();
                    break;
                case ControlTypes.YesNo:
                    bool value = Default.BoolParser();
                    def = value ? bool.TrueString : bool.FalseString;
                    break;
            }
            if (def != null)
                CurrentValue = Values.FirstOrDefault(o => o.Value == def);
        }

        /// <summary>
        /// Makes each follow-up record of a non-empty field point at this field's DatabaseId and
        /// saves it. The same check then runs on every nested follow-up field.
        /// </summary>
        public void CheckFups(FormFieldViewModel field)
        {
            if (field.FupFields?.Any() == true && !field.IsEmpty)
            {
                var parentId = field.DatabaseId;
                field.Values?.ForEach(v =>
                {
                    if (v.FollowUp != null)
                    {
                        if (v.FollowUp.Data.ParentId != parentId)
                        {
                            v.FollowUp.Data.ParentId = parentId;
                        }
                        DatabaseService.SaveFollowUpField(v.FollowUp.Data);
                        if (v.FollowUp.Fields.Any())
                        {
                            v.FollowUp.Fields.ForEach(f => f.CheckFups(f));
                        }
                    }
                });
            }
        }

        public bool IsNameVisible
        {
            get { return !string.IsNullOrWhiteSpace(Name); }
        }

        public Command AddValueCommand { get; set; }
        public Command RemoveValueCommand { get; set; }
        public Command ShowFollowUpFormCommand { get; set; }

        public bool RemoveValueButtonVisible
        {
            get
            {
                return Repeatable && !(this is ComplexListControlFormFieldViewModel);
            }
        }

        /// <summary>
        /// Shown only for repeatable fields that have no empty or placeholder row, that are not
        /// image or signature fields and not complex lists. A repeatable Text field with the rows
        /// "a" and "" hides the button until the empty row is filled.
        /// </summary>
        public bool AddValueButtonVisible
        {
            get
            {
                if (Repeatable && (Values == null || Values.Count <= 0 || !Values.Any(v => string.IsNullOrEmpty(v.Value) || v.Value == "<none>")) && !AddImageButtonVisible && !AddSignatureButtonVisible && !(this is ComplexListControlFormFieldViewModel))
                {
                    return true;
                }
                return false;
            }
        }

        public bool OverlayIsVisible
        {
            get { return overlayIsVisible; }
            set
            {
                overlayIsVisible = value;
                OnPropertyChanged("OverlayIsVisible");
            }
        }

        public bool IsEmpty { get { return Values == null || !Values.Any(); } }
        public bool IsEnabled { get { return !ReadOnly; } }

        public int FramePadding { get { return 5; } }

        /// <summary>
        /// Memo example with NormalRowHeight 40 and not read-only: a 300-character LabelValue gives
        /// 340, which is above 200, so the result is 340 + 10 = 350. A 100-character value gives
        /// 140, so the jumbo height is used: 200 + 10 = 210.
        /// </summary>
        public double RowHeight
        {
            get
            {
                var type = ControlTypes.ToControlType(Type, this);
                switch (type)
                {
                    case ControlTypes.Image:
                    case ControlTypes.Signature:
                        return JumboRowHeight;
                    case ControlTypes.Label:
                        if (Data.ShowFullHeight)
                            return CalculateTextHeight();
                        return NormalRowHeight + 10d;
                    case ControlTypes.Memo:
                        if (ReadOnly)
                            return NormalRowHeight + 10d;
                        var height = LabelValue.Length + NormalRowHeight;
                        return LabelValue.Length == 0 || height <= JumboRowHeight ? JumboRowHeight + FramePadding * 2 : height + FramePadding * 2;
                    case ControlTypes.DateTime:
                        return (NormalRowHeight * 2d) + 10d;
                    case ControlTypes.Scan:
                        return NormalRowHeight;
                    case ControlTypes.ComplexListControl:
                        return JumboRowHeight + NormalRowHeight;
                }
                return NormalRowHeight;
            }
        }

        /// <summary>
        /// Measures the label text at medium size across the screen width minus 8, in bold for
        /// Label fields. It falls back to NormalRowHeight + 10 when the measured height is 0 or
        /// less.
        /// </summary>
        private double CalculateTextHeight()
        {

            var totalScreenWidth = Config.DeviceInfo.ScreenWidth - 8;
            var valueFontAttr = Data.Type == ControlTypes.Label ? FontAttributes.Bold : FontAttributes.None;
            double height = LayoutHelper.CalcLabelHeightForText(LabelValue, totalScreenWidth, NamedSize.Medium, valueFontAttr); // this is for setting the initial height of the controls.
            return height > 0 ? height : NormalRowHeight + 10d;
        }

        public bool IsLabelValueVisible
        {
            get
            {
                return !string.IsNullOrWhiteSpace(Text) || !string.IsNullOrWhiteSpace(Default);
            }
        }

        /// <summary>
        /// Text takes precedence over Default. Whitespace-only text counts as missing, and the
        /// result is never null.
        /// </summary>
        public string? LabelValue
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(Text))
                {
                    return Text;
                }

                if (!string.IsNullOrWhiteSpace(Default))
                {
                    return Default;
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Shown for repeatable fields, or while a non-repeatable field has no row yet.
        /// </summary>
        public bool AddScanButtonVisible { get { return Repeatable || IsEmpty; } }

        /// <summary>
        /// Fields with an explicit layout, other than complex lists, only update the scanned row
        /// and never append one. Other fields append a new row when the update finds no match. Null
        /// codes are ignored.
        /// </summary>
        public virtual void AddScanCommand(string? code, FieldDataValueViewModel fdValue)
        {
            if (code == null) return;
            if (Data.UseExplicitLayout && ControlTypes.ToControlType(Type, this) != ControlTypes.ComplexListControl)
            {
                if (UpdateCurrentValue(fdValue.DatabaseId, code, !fdValue.Data.Scanned))
                {
                    ClearValidationMessage();
                    OnPropertyChanged(nameof(AddScanButtonVisible));
                }
                return;
            }
            else if (!UpdateCurrentValue(fdValue.DatabaseId, code, !fdValue.Data.Scanned))
            {
                var val = CreateFieldDataValue(code, scanned: fdValue.Data.Scanned);
                Values.Add(GetFieldDataValueInstance(Container, OwnerId, val));
                SaveFieldDataValues();
            }
            ClearValidationMessage();
            OnValuesPropertyChanged();
            OnPropertyChanged(nameof(AddValueButtonVisible));
            OnPropertyChanged(nameof(AddScanButtonVisible));
        }

        /// <summary>
        /// The field's LinkId is attached unless addLinkId is false.
        /// </summary>
        protected IFieldDataValue CreateFieldDataValue(string value, bool addLinkId = true, bool scanned = false)
        {
            var linkId = addLinkId ? Data.LinkId : null;
            return Container.Resolve<IFieldDataValue>().GetInstance(DatabaseId, value, OwnerId, linkId, scanned: scanned);
        }

        public bool AddImageButtonVisible
        {
            get { return Type.ToUpper() == ControlTypes.Image; }
        }

        bool addImageButtonEnabled = true;
        public bool AddImageButtonEnabled
        {
            get { return addImageButtonEnabled; }
            set
            {
                addImageButtonEnabled = value;
                OnPropertyChanged("AddImageButtonEnabled");
            }
        }

        /// <summary>
        /// Only acts when image is non-null. A non-repeatable field first loses its existing image.
        /// The image record is saved, and a row holding its id is then added. Failures are logged,
        /// and the button and validation refresh still runs.
        /// </summary>
        public void AddImageCommand(ref byte[] image, ref byte[] thumb, bool repeatable)
        {
            if (image != null)
            {
                try
                {
                    if (!repeatable)
                    {
                        DeleteNonrepetableImgValue();
                    }
                    var val = Container.Resolve<IFieldDataImage>().GetInstance(DatabaseId, image, OwnerId, thumb);
                    DatabaseService.SaveFieldDataImage(val);
                    AddValue(val.Id, false);
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, "FD - Exception while taking a picture");
                }

                OnPropertyChanged(nameof(AddImageButtonVisible));
                ClearValidationMessage();
            }
        }

        public bool AddSignatureButtonVisible
        {
            get { return Type.ToUpper() == ControlTypes.Signature; }
        }

        /// <summary>
        /// Reads the first row's value as an image id, deletes that image and the row, then clears
        /// the whole Values collection.
        /// </summary>
        private void DeleteNonrepetableImgValue()
        {
            var fdImg = Values.FirstOrDefault()?.Data;
            if (fdImg != null)
            {
                var img = DatabaseService.GetFieldDataImage(fdImg.Value);
                DatabaseService.DeleteFieldDataImage(img);
                DatabaseService.DeleteFieldDataValue(fdImg);
                Values.Clear();
            }
        }

        /// <summary>
        /// Same flow as AddImageCommand, but the thumbnail is made from the signature bytes and
        /// exceptions are not caught here.
        /// </summary>
        public void AddSignatureCommand(byte[] bytes, bool repeatable)
        {
            if (bytes != null)
            {
                if (!repeatable)
                {
                    DeleteNonrepetableImgValue();
                }
                var image = Container.Resolve<IFieldDataImage>().GetInstance(DatabaseId, bytes, OwnerId);
                image.ImageThumb = Container.Resolve<IPictureService>().GetThumbFromImage(image.Image);
                DatabaseService.SaveFieldDataImage(image);
                AddValue(image.Id, false);
                ClearValidationMessage();
                OnPropertyChanged(nameof(AddSignatureButtonVisible));
            }
        }

        /// <summary>
        /// ErrorText is set to null so that it is rebuilt from Description on the next read. The
        /// validator for the field's control type decides the result. ValidationMessage has no
        /// change event of its own, so its change and the outline change are raised here, and only
        /// on submit.
        /// </summary>
        public bool Validate(bool submit = false)
        {
            ErrorText = null;
            ClearValidationMessage();
            bool isValid = !IsNotValid;
            OnPropertyChanged("IsNotValid");
            if (submit)
            {
                OnPropertyChanged("ValidationMessage");
                OnPropertyChanged("OutlineColor");
            }
            return isValid;
        }

        /// <summary>
        /// Resolves the validator registered under the field's control type name on every read, so
        /// each binding read validates again.
        /// </summary>
        public bool IsNotValid
        {
            get
            {
                var validation = Container.Resolve<IFieldDataValidation>(ControlTypes.GetControlType(this));
                return !validation.IsValid(this);
            }
        }

        /// <summary>
        /// Required when RequiredValue is "true" in any letter case, or when Validation starts with
        /// "req_". For example, "TRUE" and "req_num" both make the field required.
        /// </summary>
        public bool Required
        {
            get { return "true" == (RequiredValue?.ToLower() ?? "") || Validation?.StartsWith("req_") == true; }
        }

        public string? ValidationMessage
        {
            get;
            set;
        }

        /// <summary>
        /// A required field gets the "required value" text rather than an empty message. Every row
        /// is marked valid again, and the parent field of an enclosing follow-up is cleared as
        /// well.
        /// </summary>
        public void ClearValidationMessage()
        {
            if (Required)
            {
                ValidationMessage = Localization.GetString("FD_RequiredValue");
                OnPropertyChanged("ValidationMessage");
            }
            else if (ValidationMessage != null && ValidationMessage != "")
            {
                ValidationMessage = "";
                OnPropertyChanged("ValidationMessage");
            }

            Values?.ForEach(v => v.IsValid = true);
            if(ParentFollowUp != null)
                ParentFollowUp.ParentField.ClearValidationMessage();
        }

        /// <summary>
        /// Built lazily: the field description is formatted into the error text when present, and
        /// the generic text is used otherwise.
        /// </summary>
        public string ErrorText
        {
            get
            {
                if (_errorText == null)
                {
                    _errorText = !string.IsNullOrEmpty(Description)
                        ? Localization.Format("FD_MobileFormFieldError", Description)
                        : Localization.GetString("FD_MobileFormGenericError");
                }
                return _errorText;
            }
            set { _errorText = value; }
        }
        private string? _errorText;

        public bool PlayNegativeToneOnValidationError { get; set; }

        public Color OutlineColor
        {
            get
            {
                return Formatter.GetColor(IsNotValid ? "FD_Invalid_OutlineColor" : "FD_Valid_OutlineColor");
            }
        }

        /// <summary>
        /// Counts the rows whose stored text equals the barcode. It is true only for two or more,
        /// so a barcode that has just been added once is not a duplicate.
        /// </summary>
        public bool IsDuplicate(string barcode)
        {
            return Values.Count(x => x.Data.Value == barcode) > 1;
        }

        protected FieldDataValueViewModel GetFieldDataValueInstance(IUnityContainer container, string ownerId, IFieldDataValue data)
        {
            FieldDataValueViewModel val = container.Resolve<FieldDataValueViewModel>();
            val.Parent = this;
            val.Data = data;
            val.OwnerId = ownerId;
            return val;
        }

        /// <summary>
        /// Searches the extensions of the selected item, job, stop and then the route, and returns
        /// the first with the given name. Returns null when no route is registered or nothing
        /// matches.
        /// </summary>
        private Extension? FirstMatchingExtension(string extensionName)
        {

            Extension? extByName(Ralbebex.Mobile.Routing.Model.Models.Extensions? extensions)
            {
                return extensions?.GetByName(extensionName);
            }

            var route = Container.Resolve<IRoute>();
            if (route != null)
            {
                static IEnumerable<Ralbebex.Mobile.Routing.Model.Models.Extensions?> Extensions(IRoute route)
                {
                    yield return route.SelectedItem?.Extensions;
                    yield return route.SelectedJob?.Extensions;
                    yield return route.SelectedStop?.Extensions;
                    yield return route.Extensions;
                }
                return Extensions(route).Select(extByName).Where(ext => ext != null).FirstOrDefault();
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Picks the Combo options from the first source that gives any. First is a ComboBoxData
        /// file path, taken from an expression or a named extension. Next, in Is2020Mode only, a
        /// POPUP extension on the item or its job. Last are the stored field settings. Non-Combo
        /// fields always get the stored settings.
        /// </summary>
        private ObservableCollection<FieldDataValueViewModel>? GetSettings(IUnityContainer container, IFieldDataField dbField, string ownerId, object? owner = null)
        {
            ObservableCollection<FieldDataValueViewModel>? settings = null;
            bool comboDefsFoundInRouteXml = false;

            if (Type.ToUpper().Equals(ControlTypes.Combo) && !string.IsNullOrEmpty(dbField.ComboBoxData))
            {
                PropertyExtractor extractor = container.Resolve<ExprPropertyExtractor>();
                string? relativeFilePath = extractor.IsConditionExpression(dbField.ComboBoxData) ? extractor.GetPropertyValue(ownerId, dbField.ComboBoxData, null, null) : FirstMatchingExtension(dbField.ComboBoxData)?.Value;

                if (!string.IsNullOrEmpty(relativeFilePath))
                {
                    var comboBoxData = new ComboBoxDataDictionary { relativeFilePath };
                    if (comboBoxData.Count > 0)
                    {
                        settings = new ObservableCollection<FieldDataValueViewModel> { GetFieldDataValueInstance(container, ownerId, new FieldDataValue { ParentId = FieldId, Value = "<none>", Label = "<none>" }) };
                        comboBoxData.ForEach(v =>
                        {
                            FieldDataValue? d = new FieldDataValue { ParentId = FieldId, Label = v.Key, Value = v.Key, ExtValues = v.Value, OwnerId = null };
                            settings.Add(GetFieldDataValueInstance(container, ownerId, d));
                        });
                        comboDefsFoundInRouteXml = true;
                        container.Resolve<ILoggerService>().Information("Items for FD Combo field {0} coming from route.xml extension", FieldId);
                    }
                }
            }

            IConfiguration config = container.Resolve<IConfiguration>();
            if (Type.Equals(ControlTypes.Combo) && config.Is2020Mode && !comboDefsFoundInRouteXml)
            {
                Item? item = Container.Resolve<IRoute>().SelectedItem ?? owner as Item;
                if (item != null)
                {
                    string? extensionData = GetDataFromExtension(item.Extensions, EXT_POPUP_REGEX_PREFIX);
                    // A PalletSurrogate item never falls back to its job's extension.
                    if (string.IsNullOrEmpty(extensionData) && item is not PalletSurrogate)
                    {
                        extensionData = GetDataFromExtension(item.ParentJob.Extensions, EXT_POPUP_REGEX_PREFIX);
                    }
                    if (!string.IsNullOrEmpty(extensionData))
                    {
                        var data = extensionData.Split(';');
                        if (data.Any())
                        {
                            settings = new ObservableCollection<FieldDataValueViewModel>();
                            data.ForEach(ci =>
                            {
                                var parts = ci.Split(':');
                                // Each entry has to be "label:value". An entry with no colon
                                // is skipped.
                                if (parts.Length < 2)
                                    return;
                                var d = new FieldDataValue { ParentId = FieldId, Label = parts[0], Value = parts[1], OwnerId = null };
                                settings.Add(GetFieldDataValueInstance(container, ownerId, d));
                            });
                            comboDefsFoundInRouteXml = true;
                            container.Resolve<ILoggerService>().Information("Items for FD Combo field {0} coming from item or job extensions", FieldId);
                        }
                    }
                }
            }
            if (!comboDefsFoundInRouteXml)
            {
                settings = new ObservableCollection<FieldDataValueViewModel>(dbField.FieldSettings.Select(o => GetFieldDataValueInstance(container, ownerId, o)));
            }
            return settings;
        }

        protected string? GetDataFromExtension(Ralbebex.Mobile.Routing.Model.Models.Extensions? extensions, string regexPrefix)
        {
            if (extensions == null || !extensions.HasExtensions)
                return null;

            // Anchored to the whole extension name: the prefix, a dot, then the FieldId. Returns
            // null when the extensions are null or empty, or when no name matches.
            Regex regEx = new Regex($"^{regexPrefix}\\.{FieldId}$");
            var foundExtension = extensions.GetByNameRegex(regEx);
            if (foundExtension != null)
                return foundExtension.Value;

            return null;
        }

        /// <summary>
        /// Returns null for a null list. Fields of an unsupported type are logged and left out.
        /// Complex list fields get the subclass. BuildUp then injects the container's dependencies
        /// into each instance already constructed.
        /// </summary>
        public static List<FormFieldViewModel>? CreateFields(List<IFieldDataField> fields, string ownerId, FieldDataFormViewModel parentForm, object owner = null)
        {
            if (fields == null)
                return null;

            var container = Resolver.Resolve<IUnityContainer>();

            var list = new List<FormFieldViewModel>();
            foreach (var f in fields)
            {
                if (ControlTypes.ValidControlType(f.Type))
                {
                    FormFieldViewModel field = null;
                    if (ComplexListControlFormFieldViewModel.IsComplexListControl(f, owner))
                    {
                        field = new ComplexListControlFormFieldViewModel(container, f, ownerId, parentForm, owner);
                    }
                    else
                    {
                        field = new FormFieldViewModel(container, f, ownerId, parentForm, owner);
                    }
                    list.Add(container.BuildUp(field));
                }
                else
                {
                    container.Resolve<ILoggerService>().Error("FD unsupported field type, excluding field [Id: " + f.FieldId + ", Type: " + f.Type + "] from a FD form");
                }
            }
            return list;
        }
    }
}
