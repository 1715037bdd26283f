/*
 * Implements a Xamarin.Forms page for adding items to a job at a stop, either by typing into the
 * bound entry fields or by scanning. A barcode enters through ProcessBarcode, which unwraps GS1
 * data and records LastScannedBarcode. ProcessItemKey then either parses a line number, hands off
 * to purpose/customer parsing, or adds the key directly. A key already in the list is handled by
 * UpdateExistingNewItem, which raises the quantity or shows an error. A new key goes through
 * UpdateItemKeyAndAdd to AddItem, which validates and ends in AddNewItem or the measure dialog.
 * The static Resolve prepares the view model and may queue a barcode that OnAppearing processes
 * once.
 */
using System;
using System.Collections.Generic;
using Ralbebex.Mobile.Core.Enums;
using Ralbebex.Mobile.Core.Messages;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Ui.Helpers;
using Ralbebex.Mobile.Ui.ViewModels;
using Ralbebex.Mobile.UiControls.CSharpControls;
using Xamarin.Forms;
using GARVEVEX.Foundation.Ui.Dialogs;
using Ralbebex.Mobile.Ui.UiElements;
using Ralbebex.Mobile.Ui.Models;
using Ralbebex.Mobile.Core;
using GARVEVEX.Foundation.Ui.Core.Utils;
using Ralbebex.Mobile.UiControls.Events;
using System.Threading.Tasks;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.Utils;
using System.Linq;
using Ralbebex.Mobile.Core.Util;
using Ralbebex.Mobile.Ui.Services;
using Ralbebex.Mobile.Ui.Util;
using Ralbebex.Mobile.Ui.Core.Utils;
using Ralbebex.Mobile.Ui.Core.Views;
using Unity;
using Unity.Resolution;

namespace Ralbebex.Mobile.Ui.Views
{
    /// <summary>
    /// The page binds to its own AddItemsViewModel, and most decisions read flags from Config and
    /// the view model at the moment they run.
    /// </summary>
    public class AddItemsPage : ListPageBase
    {
        /// <summary>
        /// Casts the base page's view model on every access, so the page only works when it was
        /// constructed with an AddItemsViewModel.
        /// </summary>
        public AddItemsViewModel ViewModel
        {
            get { return (AddItemsViewModel)XViewModel; }
        }

        /// <summary>
        /// Returns true because the constructor assigns BindingContext itself.
        /// </summary>
        protected override bool SetBindingContextManually => true;

        /// <summary>
        /// The order matters: BindingContext and LoadData come before InitializeComponent, because
        /// the field builders read view model state such as ItemNameIsVisible and
        /// AvailablePurposes. Title is copied once and is not bound.
        /// </summary>
        public AddItemsPage(AddItemsViewModel viewModel) : base(viewModel)
        {
            IsScannablePage = true;
            BindingContext = ViewModel;
            ViewModel.LoadData();
            Title = ViewModel.Title;
            InitializeComponent();
        }

		/// <summary>
		/// Assigned by the field builders. ItemNameField and ItemQtyField stay null when their
		/// fields are not built, which is why ClearField accepts null.
		/// </summary>
		protected FormTextEntryField ItemKeyField { get; set; }
		protected FormTextEntryField ItemNameField { get; set; }
		protected FormTextEntryField ItemQtyField { get; set; }

		/// <summary>
		/// Reads the entry control's text rather than ViewModel.ItemKey, so BuildItemKeyField must
		/// have run first.
		/// </summary>
		protected string ItemKeyText => ItemKeyField.FieldText.Trim();

		/// <summary>
		/// Setting an ItemInfo whose Scanned is true records its key as LastScannedBarcode, so that
		/// key later counts as scanned in ItemKeyWasScanned. Setting null leaves LastScannedBarcode
		/// as it was.
		/// </summary>
		protected ItemInfo NewItemInfo 
        { 
            get => newItemInfo;
            set 
            {
                newItemInfo = value;
                if (newItemInfo?.Scanned == true)
                {
                    LastScannedBarcode = newItemInfo.ItemKey;
                }
            }
        }

	    /// <summary>
	    /// Created lazily on first use from ParentStop's id, or from the parent job's stop when
	    /// ParentStop is null. It is built once per page, so a later change of stop does not reach
	    /// it.
	    /// </summary>
	    protected BarcodeAuditUtil BarcodeAuditUtil
		{
			get
			{
                if (_scanAuditUtil == null)
                {
                    _scanAuditUtil = new BarcodeAuditUtil(ViewModel.ParentStop?.Id ?? ViewModel.ParentJob.ParentStop.Id);
                }
				return _scanAuditUtil;
			}
		}
		/// <summary>
		/// Set by ProcessBarcode and NewItemInfo, and cleared by AddNewItem.
		/// </summary>
		public string LastScannedBarcode { get; internal set; }
		/// <summary>
		/// True while the view model's key still equals the last scanned value. For example, after
		/// scanning "A123" and pressing Add without editing, this is true; after editing the key to
		/// "A124", it is false.
		/// </summary>
		public bool ItemKeyWasScanned => ViewModel.ItemKey == LastScannedBarcode;
        
        #region Build Methods

        /// <summary>
        /// Wires row clicks, drill-down and the view model's tier selection into the list layout.
        /// </summary>
        public override TierLayoutBase BuildListTierLayout()
        {
            return new RouteTierLayout(OnTierClick, DrillDown, ViewModel.OnTierSelected);
        }

        /// <summary>
        /// The IsCreated guard makes repeated calls do nothing. Items are reset before the list is
        /// built, and any busy state is cleared afterwards so the page can be used.
        /// </summary>
        protected void InitializeComponent()
        {
            if (IsCreated)
            {
                return;
            }

            ViewModel.ResetItems(true);
            BuildListPage();

            if (ViewModel.IsBusy)
            {
                ViewModel.SetBusy(false);
            }
        }

        private ItemInfo newItemInfo;

        private BarcodeAuditUtil _scanAuditUtil;

        /// <summary>
        /// Hidden fields return empty layouts, so the children keep this fixed order. Building them
        /// also assigns the ItemNameField, ItemKeyField and ItemQtyField properties as a side
        /// effect.
        /// </summary>
        protected override View BuildSubheader()
	    {
			// container layout
		    return new VerticalStackLayout
		    {
			    Margin = new Thickness(10, 0, 10, 0),
			    HorizontalOptions = LayoutOptions.FillAndExpand,
			    Children =
				{
					BuildJobTypeField(),
					BuildPurposeField(),
					BuildReasonField(),
					BuildItemNameField(),
					BuildItemKeyField(),
					BuildQuantityFieldWithAddButton(),
					new XSpacer(5),
					SubheaderSpacer()
				}
		    };
	    }
	    
	    /// <summary>
	    /// A null purpose list counts as empty, so the field stays hidden.
	    /// </summary>
	    private bool IsPurposeFieldVisible => ViewModel.PurposeIsVisible && ViewModel.AvailablePurposes?.Any() == true;

	    private bool IsReasonFieldVisible
	    {
		    get
		    {
			    // && binds tighter than ||, so this reads Is2020Mode && (ReasonRequired ||
			    // (IsFinalDepot && ItemCount > 0)). ParentStop and ParentJob are only read when
			    // ReasonRequired is false.
			    return Config.Is2020Mode && (ViewModel.ReasonRequired || ViewModel.ParentStop.IsFinalDepot && ViewModel.ParentJob.ItemCount > 0);
		    }
	    }

        /// <summary>
        /// In 2020 mode the quantity field sits left of the Add button at 35% of the screen width;
        /// a width of 400 gives 140. In other modes only the button is returned.
        /// </summary>
        protected View BuildQuantityFieldWithAddButton()
	    {
		    View addButton = CreateAddItemButton();
		    if (Config.Is2020Mode)
		    {
                StackLayout quantityField = BuildQuantityField();
                quantityField.WidthRequest = 0.35 * Config.DeviceInfo.ScreenWidth;
                quantityField.Padding = new Thickness(0, 0, 20, 0);
                addButton = new HorizontalStackLayout
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Children = { quantityField, addButton }
                };
            }
			return addButton;
	    }

		/// <summary>
		/// Runs on every keystroke in the bound fields, so bindings that depend on the entered
		/// values are re-evaluated.
		/// </summary>
		protected void OnDataChanged(object sender, EventArgs e)
        {
            ViewModel.OnPropertiesChanged();
        }

		/// <summary>
		/// The 2020 mode check also guarantees that ItemQtyField was built before its MaxLength is
		/// read. A MaxLength of 0 keeps the focus where it is.
		/// </summary>
		protected void OnItemKeyEntered(object sender, EventArgs e)
	    {
			// If the item key has text and qty is enabled tab to quantity field
		    if (!string.IsNullOrEmpty(ItemKeyText) && Config.Is2020Mode && ItemQtyField.MaxLength != 0)
		    {
			    ItemQtyField.Focus();
		    }
	    }

	    /// <summary>
	    /// Moves focus to the key field only when the key field already holds non-blank text.
	    /// </summary>
	    protected void OnItemNameEntered(object sender, EventArgs e)
	    {
		    if (!string.IsNullOrEmpty(ItemKeyText))
		    {
			    ItemKeyField.Focus();
		    }
	    }

        /// <summary>
        /// Resolved from the container on every access.
        /// </summary>
        protected FieldDataUtil FDUtil => Container.Resolve<FieldDataUtil>();

		#region Adding An Item

		/// <summary>
		/// The view model creates the tier first. LastScannedBarcode is then cleared so the next
		/// typed key is not treated as scanned. A blank key removes the tier again; otherwise, in
		/// 2020 mode, the field-data prompt decides whether the item is kept (completion callback)
		/// or removed (other callback).
		/// </summary>
		protected async Task AddNewItem(List<decimal> msrVal = null, bool scanned = false)
        {
            ItemTierModel itModel = ViewModel.AddNewItem(msrVal, scanned);
            LastScannedBarcode = null;

            // The trimmed check covers whitespace, so "", null and "   " all give a bad beep.
            var badBeep = string.IsNullOrEmpty(itModel.Item.ItemKey)
                || string.IsNullOrEmpty(itModel.Item.ItemKey?.Trim());
            
            if (badBeep)
            {
                PlatformSpecificService.BadBeep();
                ClearFields();
                ViewModel.RemoveItem(itModel);
            }
            else
            {
                PlatformSpecificService.GoodBeep();
				// bring up FD
				if (Config.Is2020Mode)
				{
					await FDUtil.ShowItemFD(itModel.Item, "On_Complete",
						() => NewItemAdded(itModel),
						() => ViewModel.RemoveItem(itModel));
				}
				else
				{
					NewItemAdded(itModel);
				}
            }
        }

        /// <summary>
        /// Passes whether the item was scanned, because ClearFields resets the purpose only after
        /// scanned items.
        /// </summary>
        protected void NewItemAdded(ItemTierModel itModel)
        {
            ClearFields(itModel.Item.IsScanned);
            ScrollToItem(itModel);
        }

        /// <summary>
        /// The scroll runs once after a 250 ms timer; a null tier is ignored.
        /// </summary>
        protected void ScrollToItem(SwipeTierModelBase tier)
        {
            if (tier != null)
                GARVEVEX.Foundation.Ui.Core.Utils.Timer.OneShot(250, () => SwipeListView?.ScrollToItem(tier));
        }

		/// <summary>
		/// Re-enables the purpose picker, which AddItemByPurpose or IsRestrictedOrMissingReason may
		/// have locked. When a purpose match is required, the purpose goes back to its default only
		/// after a scanned item, so a typed entry keeps the chosen purpose. A disabled quantity
		/// field keeps its value.
		/// </summary>
		protected void ClearFields(bool lastItemWasScanned = false)
		{
			ClearField(ItemNameField);
			ClearField(ItemKeyField);
			ViewModel.ItemPurposeEnabled = true;

			if (Config.PreselectPurposeMode == PreselectPurposeMode.RequireMatch && ViewModel.PurposeMatchRequired)
			{
				if (lastItemWasScanned)
				{
					ViewModel.ItemPurpose = ViewModel.ItemPurposeDefault;
				}
			}

			if (ViewModel.ItemQuantityEnabled)
			{
				ClearField(ItemQtyField);
			}
		}

		/// <summary>
		/// Null fields are skipped because optional fields may never have been built.
		/// </summary>
		protected void ClearField(FormTextEntryField field)
        {
	        if (field != null)
	        {
		        field.FieldText = "";
		        field.Unfocus();
	        }
        }

        #endregion

        #region Processing ID

        /// <summary>
        /// If the code is GS1 but yields no PlainValue, the raw trimmed text is kept.
        /// LastScannedBarcode stores the unwrapped value, which is the value ItemKeyWasScanned
        /// later compares with.
        /// </summary>
        protected override void ProcessBarcode(string barcode, bool isScanned)
        {
            barcode = barcode.Trim();

	        GS1BarcodeResult gsBarcode = GS1BarcodeParser.ParseBarcode(barcode, out bool isGS1);
	        if (isGS1)
	        {
		        barcode = gsBarcode?.PlainValue ?? barcode;
	        }

			LastScannedBarcode = barcode;
            ProcessItemKey(barcode, isScanned);
		}

		/// <summary>
		/// Both parse branches run only while BarcodeProcessed is false. That flag is set only
		/// after a key goes through the final branch here, so after such an add, later keys skip
		/// parsing unless the view model clears it. A parsed line number replaces the barcode and
		/// falls through to the duplicate check. The purpose/customer branch returns on its own.
		/// </summary>
		protected void ProcessItemKey(string barcode, bool scanned)
		{
			// item key parsed separately as PITEM, for item only barcodes only
			if (Config.ParseLineNumbers && !ViewModel.BarcodeProcessed)
			{
				// The raw value is kept so that the warning logs what was scanned rather than
				// null.
				var theBarcode = barcode;
				barcode = T2020BarcodeParser.ParseLineNumber(barcode)?.LineNumber;
				if (barcode == null)
				{
					LogParseMismatchWarning(theBarcode);
					Container.Resolve<IPlatformSpecificService>().BadBeep(true);

                    GoBackIfNecessary();
                    return;
				}
			}

			// other barcode formats can specify purpose and/or customer info
			else if (Config.ParsePurposeOrCustomerEnabled && !ViewModel.ParentStop.IsReconcileStop && !ViewModel.BarcodeProcessed)
			{
				ParsePurposeOrCustomer(barcode, scanned);
				return;
			}

			// A true result means the key was already in the list and has been handled by a
			// quantity increase or an error, so nothing is added.
			if (!UpdateExistingNewItem(barcode, scanned || ItemKeyWasScanned))
			{
				UpdateItemKeyAndAdd(barcode, scanned);
				ViewModel.BarcodeProcessed = true;
			}
		}

		/// <summary>
		/// The condition reduces to !IsDeliveryMode || !scanned. In delivery mode a scanned key
		/// only fills the key field and waits for Add. AddItem is queued on the main thread, and
		/// this method does not wait for it.
		/// </summary>
		protected void UpdateItemKeyAndAdd(string barcode, bool scanned)
        {
            ViewModel.ItemKey = barcode;
            if (Config.IsDeliveryMode && !scanned || !Config.IsDeliveryMode)
            {
                Device.BeginInvokeOnMainThread(async () => await AddItem(scanned || ItemKeyWasScanned));
            }
        }

		protected void LogParseMismatchWarning(string barcode)
		{
			// Logged as, for example, "Barcode parsing -- match not found: barcode 'X'".
			LogParseWarning($"match not found: barcode '{barcode}'");
		}

		protected void LogParseWarning(string warning)
		{
			Logger.Warning($"Barcode parsing -- {warning}");
		}

		/// <summary>
		/// Duplicates are checked first. A key already recorded in AlreadyChecked skips parsing and
		/// is added directly. Otherwise the parsed customer is validated before the parsed purpose
		/// is applied.
		/// </summary>
		protected void ParsePurposeOrCustomer(string barcode, bool scanned)
        {
			// True only when the customer is not validated and the purpose is either freely
			// preselected or not required to match. In that case a barcode that cannot be parsed
			// still continues, with a null customer and a null purpose.
			bool CanProceedWithIncorrectBarcode()
			{
				// can proceed with incorrect barcode format if we're only validating purpose/reason,
				// because otherwise, it's unnecessary work for the user to identify the source of the incorrect barcode
				return Config.PreselectPurposeMode == PreselectPurposeMode.AllowPreselect && !Config.ValidateCustomer ||
				       Config.PreselectPurposeMode == PreselectPurposeMode.RequireMatch && !ViewModel.PurposeMatchRequired && !Config.ValidateCustomer;
			}

			if (!UpdateExistingNewItem(barcode, scanned || ItemKeyWasScanned))
            {
	            // prevent infinite recursion in case of error condition (see FDHistory.PromptAuthorizationCode)
	            if (ViewModel.AlreadyChecked.Contains(barcode))
	            {
		            UpdateItemKeyAndAdd(barcode, scanned || ItemKeyWasScanned);
		            return;
	            }

				// A null result combined with a permitted proceed carries on with null values
				// through the ?. accesses below.
				T2020BarcodeParserResult result = T2020BarcodeParser.ParsePurposeOrCustomer(barcode);
				if (result == null && !CanProceedWithIncorrectBarcode())
				{
					ShowWarningAndGoBack("ItemSelect_IncorrectBarcodeFormat");
					return;
				}

                // IsValidCustomer shows its own warning when it fails, so a false result just
                // stops here.
                if (IsValidCustomer(result?.CustomerNumber))
                {
                    ProcessParsedPurpose(barcode, result?.Purpose, scanned);
                }
			}
		}

		/// <summary>
		/// Returns false only when validation is on, a stop is found, and that stop is neither a
		/// depot nor a match. A missing stop is only logged and passes. The stop comes from the
		/// view model, or otherwise from the route's selected stop.
		/// </summary>
		protected bool IsValidCustomer(string customerNumber)
		{
			var valid = true;
            if (Config.ValidateCustomer)
			{
				var stop = ViewModel.ParentStop ?? Container.ResolveOrNull<IRoute>()?.SelectedStop;
				if (stop != null)
				{
					if (!stop.IsDepot && !stop.MatchCustomerCode(customerNumber))
					{
						LogParseWarning($"customer number mismatch. Expected: '{stop.CustomerNumber}' Actual: '{customerNumber}'");

						ShowWarningAndGoBack("ItemSelect_IncorrectCustomerCannotAddItem", customerNumber);
						valid = false;
					}
				}
				else
				{
					LogParseWarning($"stop is null when validating customer number: '{customerNumber}'");
				}
			}
			return valid;
		}
        
		protected void ProcessParsedPurpose(string barcode, string parsedPurpose, bool scanned)
        {
            // Prefers the first purpose that appears in AvailablePurposes and falls back to the
            // first entry, so the list is expected to be non-empty.
            List<SyncResponsePurpose> purposes = PurposeMap.GetByBarcode(parsedPurpose, true);
            SyncResponsePurpose purpose = purposes.FirstOrDefault(p => !IsRestricted(p)) ?? purposes.First();

            switch (Config.PreselectPurposeMode)
            {
				case PreselectPurposeMode.Disabled:
					// ignore purpose parsed from barcode
					UpdateItemKeyAndAdd(barcode, scanned || ItemKeyWasScanned);
                    break;
                // When a match is required, an unknown purpose is rejected, while a known one must
                // pass the restriction and reason checks and is then added with the picker locked.
                // When no match is required, the parsed purpose is ignored and the current
                // selection is used with the picker left enabled.
                case PreselectPurposeMode.RequireMatch:
				{
					if (ViewModel.PurposeMatchRequired)
					{
						// purpose is required to match specific one in the list, so we ignore
						if (purpose == PurposeMap.NO_PURPOSE)
						{
							ShowWarningAndGoBack("ItemSelect_UnknownPurposeCannotAddItem", parsedPurpose);
						}
						else if (!IsRestrictedOrMissingReason(purpose, barcode, true))
						{
							AddItemByPurpose(barcode, purpose, true, scanned);
						}
					}
					else
					{
						// otherwise use the selected purpose from the list
						AddItemByPurpose(barcode, ViewModel.ItemPurpose, false, scanned);
					}
					break;
				}
				// An unmatched parsed purpose falls back to the user's selection. With no
				// selection, the key and quantity are prefilled and the user must pick a purpose.
				// With a selection, a yes/no dialog asks before adding, and its message depends on
				// whether any purpose was parsed.
				default: // PreselectPurposeMode.AllowPreselect:
				{
					if (purpose == PurposeMap.NO_PURPOSE)
					{
						purpose = ViewModel.ItemPurpose ?? PurposeMap.NO_PURPOSE;
						if (purpose == PurposeMap.NO_PURPOSE)
						{
							// no preselected purpose, and the purpose parsed couldn't be matched,
							// keep the barcode in the item key, and populate the default quantity of 1
							SetItemKeyAndQty(barcode);

							// show warning that purpose must be selected manually
							ShowWarning("ItemSelect_UnknownPurposeSelectPurpose", parsedPurpose ?? barcode);
						}
						else if (!IsRestrictedOrMissingReason(purpose, barcode))
						{
							// warn the user that the purpose couldn't be matched, but allow the item to be added
							var purposeWarning = new YesNoDialog
							{
								MessageData = parsedPurpose ?? barcode,
								Message = parsedPurpose != null ? "ItemSelect_UnknownPurposeWarning" : "ItemSelect_NoPurposeWarning",
								OnOk = () => AddItemByPurpose(barcode, purpose, false, scanned),
								OnCancel = GoBackIfNecessary
							};
							purposeWarning.Show();
						}
					}
                    else if (!IsRestrictedOrMissingReason(purpose, barcode))
                    {
                        AddItemByPurpose(barcode, purpose, false, scanned);
                    }
					break;
				}
			}
        }

        /// <summary>
        /// A null available list restricts every purpose. For example, with available ids {3, 5},
        /// purpose 7 is restricted.
        /// </summary>
        private bool IsRestricted(SyncResponsePurpose purpose)
        {
			var availablePurposes = ViewModel.AvailablePurposes;
			return availablePurposes == null || availablePurposes.All(p => p.PurposeId != purpose.PurposeId);
        }

		/// <summary>
		/// Returns true when it has shown a warning and the add must stop. A missing reason
		/// prefills the purpose, key and quantity without navigating back, so the user can choose a
		/// reason and press Add.
		/// </summary>
		private bool IsRestrictedOrMissingReason(SyncResponsePurpose purpose, string barcode, bool disablePurposeSelection = false)
		{
			// note, the order matters, we check restricted first, because it's a hard stop
			if (IsRestricted(purpose))
			{
				ShowWarningAndGoBack("ItemSelect_RestrictedPurpose", purpose.Name);
				return true;
			}

			// reason is required, but the user did not select one
			if (ViewModel.ReasonRequired && !ViewModel.ReasonIsValid)
			{
				ViewModel.ItemPurpose = purpose;
				SetItemKeyAndQty(barcode);
				ViewModel.ItemPurposeEnabled = !disablePurposeSelection;

				ShowWarning("ReasonPage_NothingSelectedMessage");
				return true;
			}

			return false;
		}

		/// <summary>
		/// Fills only empty values and never overwrites what the user has typed. The quantity is
		/// the string "1".
		/// </summary>
		protected void SetItemKeyAndQty(string barcode)
		{
			if (string.IsNullOrEmpty(ViewModel.ItemKey))
			{
				ViewModel.ItemKey = barcode;
			}

			if (string.IsNullOrEmpty(ViewModel.ItemQuantity))
			{
				ViewModel.ItemQuantity = "1";
			}
		}

		/// <summary>
		/// The purpose and its lock state are set before the add is queued, so AddItem's
		/// PurposeIsValid check sees the new purpose.
		/// </summary>
		protected void AddItemByPurpose(string barcode, SyncResponsePurpose purpose, bool readOnlyPurpose, bool scanned)
        {
            ViewModel.ItemPurpose = purpose;
            ViewModel.ItemPurposeEnabled = !readOnlyPurpose;
            UpdateItemKeyAndAdd(barcode, scanned);
        }

		/// <summary>
		/// Navigates back through the dialog's OK callback, that is, only after the warning has
		/// been dismissed.
		/// </summary>
		private new void ShowWarningAndGoBack(string message, string messageData = null)
		{
			ShowWarning(message, messageData, GoBackIfNecessary);
		}

		/// <summary>
		/// Hides the base method with a dialog that carries the page title and a bad beep. onOk
		/// runs when the dialog is confirmed.
		/// </summary>
		private new void ShowWarning(string message, string messageData = null, Action onOk = null)
		{
			DialogBase dialog = new AlertDialog();
			dialog.Title = ViewModel.Title;
			dialog.PlayBadBeep = true;
			dialog.Message = message;
			dialog.MessageData = messageData;
			dialog.OnOk = onOk;
			dialog.Show();
		}

		/// <summary>
		/// Pops the page only when the view model asked to leave on failure and the list is still
		/// empty.
		/// </summary>
		protected void GoBackIfNecessary()
		{
			if (ViewModel.GoBackOnFailure && !ViewModel.ListHasItems)
			{
				Navigation.PopAsyncOnMainThread();
			}
		}

		/// <summary>
		/// An item found without a tier gets the already-serviced message. In 2020 mode with
		/// variable quantity, the existing row's quantity is raised; otherwise a duplicate error is
		/// shown. The return value only says whether the item was found, whichever branch ran.
		/// </summary>
		protected bool UpdateExistingNewItem(string itemKey, bool scanned)
        {
            (ItemTierModel itModel, Item item) = ViewModel.FindBarcodeInList(itemKey);

            if (item != null)
            {
                if (itModel == null)
                {
                    ShowBarcodeError("AddItem_ItemAlreadyServiced", itemKey);
                    GoBackIfNecessary();
                }
                else if (Config.Is2020Mode && !Config.ItemQuantityAlwaysOne)
                {
                    IncrementItemQty(itModel, scanned);
                }
                else
                {
                    ShowBarcodeError("AddItem_DuplicateItemKey");
                }
            }                
            
            return item != null;
        }

		protected async Task AddItem(bool scanned)
        {
            // Cleared on the first attempt, so later failures no longer pop the page.
            ViewModel.GoBackOnFailure = false;

            if (ViewModel.BarcodeIsOnJob(ViewModel.ItemKey))
            {
                ShowBarcodeError("AddItem_ItemKeyExistsOnJob");
            }
            else
            {
                // Recording the key lets a repeat pass through ParsePurposeOrCustomer skip parsing
                // and add it directly.
                if (Config.ParsePurposeOrCustomerEnabled)
                {
                    ViewModel.AlreadyChecked.Add(ViewModel.ItemKey);
				}
	            
				if (Config.Is2020Mode)
				{
					string messageKey = null;
					// A scanned key with an empty quantity defaults to 1; a typed key must have
					// its quantity entered.
					if (scanned && string.IsNullOrEmpty(ViewModel.ItemQuantity))
					{
						ViewModel.ItemQuantity = "1";
					}

					// Purpose is checked before reason, and only the first failing message is
					// shown.
					if (!ViewModel.PurposeIsValid)
					{
						messageKey = "AddItem_PurposeRequired";
					}
					else if (!ViewModel.ReasonIsValid)
					{
						messageKey = "AddItem_ReasonRequired";
					}

					if (messageKey == null)
					{
						await AddNewItem(scanned: scanned);
					}
					else
					{
						Alert(messageKey, null, null, null, true, true);
					}
				}
				else
				{
					await CheckMeasures();
				}
            }
        }
	    
        /// <summary>
        /// The view model count changes at once, while the screen refresh is posted. In the
        /// refresh, fields are cleared, the row and page are notified, the list is reset, and then
        /// the page beeps and scrolls.
        /// </summary>
        protected void IncrementItemQty(ItemTierModel itModel, bool scanned)
        {
            ViewModel.IncrementItemQty(itModel.Item, scanned);
            // invoking on the main thread works around the binding issue when user scans the barcode and the screen doesn't get updated.
            Device.BeginInvokeOnMainThread(() =>
			{
				ClearFields();
                itModel.OnPropertiesChanged();
                OnPropertyChanged("Items");
                ViewModel.ResetItems();
                PlatformSpecificService.GoodBeep();

                ScrollToItem(itModel);
            });
        }

        /// <summary>
        /// Nothing happens while ItemName is null. Without a measure configuration the item is
        /// added directly; otherwise the dialog's OK passes the entered texts to ProcessMeasures.
        /// </summary>
        protected async Task CheckMeasures()
        {
            if (ViewModel.ItemName != null)
            {
                if (ViewModel.MeasureConfigurationItems == null)
                {
                    await AddNewItem();
                }
                else
                {
					var dialog = new MeasureEntryDialog
					{
						MeasureConfigurationItems = ViewModel.MeasureConfigurationItems,
						OnOk = async texts => await ProcessMeasures(texts)
					};
					dialog.Show();
                }
            }
        }

        /// <summary>
        /// Validation runs in two stages, numeric first and then non-negative. ["2.5","x"] fails
        /// the first stage, ["2","-1"] fails the second, and ["2","0"] adds the item with [2, 0].
        /// An empty list passes both checks and adds the item with no values.
        /// </summary>
        protected async Task ProcessMeasures(List<string> texts)
        {
            decimal dummy = 0;
            bool allNumbers = texts.All(t => t.ToDecimal(out dummy));

            if (!allNumbers)
            {
                Alert("Common_NoMeasureChanged", "Common_MeasuresTitle");
            }

            if (allNumbers)
            {
                allNumbers = texts.All(t => t.ToDecimal() >= 0);
            }

            if (!allNumbers)
            {
                Alert("Common_GreaterThanZero", "Common_MeasuresTitle");
            }

            if (allNumbers)
            {
                List<decimal> msrVal = new List<decimal>();
                texts.ForEach(t => msrVal.Add(t.ToDecimal()));
                await AddNewItem(msrVal);
            }
        }

		/// <summary>
		/// Unlike ShowWarning, this dialog has no title. Message data is attached only when
		/// non-empty.
		/// </summary>
		private void ShowBarcodeError(string msgRscId, string optText = null)
		{
			var dialog = new AlertDialog
			{
				PlayBadBeep = true,
				Message = msgRscId
			};
			if (!string.IsNullOrEmpty(optText))
			{
				dialog.MessageData = optText;
			}

			dialog.Show();
		}

        #endregion

        #region common methods

        /// <summary>
        /// No action for these base scan callbacks on this page; scans are handled in
        /// ProcessBarcode.
        /// </summary>
        public override void OnItemScanned(SwipeTierModelBase row, string barcode)
        {
            
        }

        public override void ItemNotFound(string barcode, bool isScanned)
        {
            
        }

        #endregion

        #region build methods for constituent parts

        /// <summary>
        /// When the field is hidden, ItemNameField stays null.
        /// </summary>
        protected View BuildItemNameField()
	    {
			if (ViewModel.ItemNameIsVisible)
			{
				var field = new FormTextEntryField("AddItems_ItemName")
				{
					PromptText = "AddItem_ItemName",
					FieldTextPath = "ItemName",
					Margin = new Thickness(0, 5),
					OnFieldTextChanged = OnDataChanged,
					OnFieldTextCompleted = OnItemNameEntered
				};
				ItemNameField = field;
				return field;
			}
			else
			{
				return CreateEmptyLayout();
			}
	    }

	    /// <summary>
	    /// Always built, which ItemKeyText and the focus handlers rely on.
	    /// </summary>
	    protected View BuildItemKeyField()
	    {
		    var field = new FormTextEntryField("AddItems_ItemKey")
		    {
			    PromptText = "AddItem_Key",
			    FieldTextPath = "ItemKey",
			    MaxLengthKey = "ItemKey",
                Margin = new Thickness(0, 5),
			    OnFieldTextChanged = OnDataChanged,
			    OnFieldTextCompleted = OnItemKeyEntered
		    };
			ItemKeyField = field;
		    return field;
	    }

	    /// <summary>
	    /// Enablement is bound to ItemQuantityEnabled, the same flag ClearFields checks before
	    /// clearing the quantity.
	    /// </summary>
	    private StackLayout BuildQuantityField()
		{
			if (Config.Is2020Mode)
			{
				var field = new FormTextEntryField("AddItems_ItemQuantity")
				{
					PromptText = "AddItem_ItemQuantity",
					FieldTextPath = "ItemQuantity",
					Keyboard = Keyboard.Numeric,
					HorizontalOptions = LayoutOptions.Start,
					Margin = new Thickness(0, 5),
					IsEnabledPath = "ItemQuantityEnabled",
					OnFieldTextChanged = OnDataChanged
				};
				ItemQtyField = field;
				return field;
			}
			else
			{
				return CreateEmptyLayout();
			}
		}
        
		/// <summary>
		/// The job type picker appears only outside 2020 mode, and a selection writes
		/// ViewModel.JobType.
		/// </summary>
		private View BuildJobTypeField()
	    {
			if (!Config.Is2020Mode)
			{
				var field = new FormOptionMenu("AddItem_JobType")
				{
					PromptText = "AddItem_JobType",
					FieldTextPath = "JobTypeText"
				};
				return field.WithOptions(ViewModel.JobTypes, t => ViewModel.JobType = t);
			}
		    return CreateEmptyLayout();
	    }
        
	    /// <summary>
	    /// The picker can be locked through ItemPurposeEnabled, which the purpose parsing code
	    /// sets.
	    /// </summary>
	    private View BuildPurposeField()
	    {
		    if (IsPurposeFieldVisible)
		    {
			    var field = new FormOptionMenu("AddItems_Purpose")
			    {
				    PromptText = "AddItem_Purpose",
				    FieldTextPath = "ItemPurposeText",
				    IsEnabledPath = "ItemPurposeEnabled"
			    };
				return field.WithOptions(ViewModel.AvailablePurposes, p => p.Name, p => ViewModel.ItemPurpose = p);
		    }
		    return CreateEmptyLayout();
	    }

	    /// <summary>
	    /// The chosen reason is written to ViewModel.ItemReason, which ReasonIsValid later checks.
	    /// </summary>
	    private View BuildReasonField()
	    {
		    if (IsReasonFieldVisible)
		    {
			    var field = new FormOptionMenu("AddItems_Reason")
			    {
				    PromptText = "AddItem_Reason",
				    FieldTextPath = "ItemReasonText"
			    };
				return field.WithOptions(ViewModel.ItemReasons, r => r.Label, r => ViewModel.ItemReason = r);
		    }
		    return CreateEmptyLayout();
	    }
        
        #endregion

        #region Command bar buttons

        /// <summary>
        /// Add sends the typed key through the same routing as a scan, with scanned set to false;
        /// ItemKeyWasScanned can still mark the key as scanned if it is unedited. Enablement is
        /// bound to AddButtonEnabled.
        /// </summary>
        private View CreateAddItemButton()
	    {
		    var button = new XButton
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Center,
				Text = Localization.GetString("Common_Add"),
				Command = new Command(() => ProcessItemKey(ViewModel.ItemKey, false)),
				AutomationId = "AddItem_Add"
			};
		    button.SetBinding(IsEnabledProperty, "AddButtonEnabled");
		    return button;
	    }

        /// <summary>
        /// Delete and Done visibility are bound to DeleteIsVisible and DoneIsVisible on the view
        /// model.
        /// </summary>
        protected override Ralbebex.Mobile.UiControls.CSharpControls.PageButtonBar BuildButtonBar()
        {
            var page = base.BuildButtonBar();
			page.AddButton("PageButtonBar_Delete", "ButtonActionType_DELETE", "ic_action_cancel.png", OnDelete, "DeleteIsVisible");
            page.AddDoneButton(OnDone, "DoneIsVisible");

			return page;
        }

        public void OnDone()
        {
            ViewModel.OnDoneClicked();
        }

        protected override bool OnNavigationBack()
        {
            // The view model's OnCancel result becomes the back-navigation result.
            return ViewModel.OnCancel();
        }

        protected void OnDelete()
        {
	        // remove marked items from the map before deleting them
	        ViewModel.RemoveFromMap(ViewModel?.Items?.CheckedEntries);
            // Removing from the map must come before RemoveItems, while the checked entries still
            // exist.
            ViewModel.RemoveItems();

            ClearFields();
        }

        #endregion

        #region Overriden methods
        
        protected override PageInfoBar BuildInfoBar()
        {
            // The bar binds its right label to the view model's RightInfo.
            return new PageInfoBar
            {
                BindingContext = ViewModel,
                RightLabelPath = "RightInfo"
            };
        } 

        public override void OnSwipeToActionItem(object sender, ClickEventArgs e)
        {
            // Swiping to an action clears all check marks in the list.
            ViewModel.Items.ClearCheckedItems();
        }

		/// <summary>
		/// A barcode queued by Resolve is processed once. NewItemInfo is cleared afterwards, so
		/// returning to this page does not process it again.
		/// </summary>
		protected override void OnAppearing()
		{
			base.OnAppearing();
			if (NewItemInfo != null)
			{
				ProcessBarcode(NewItemInfo.ItemKey, NewItemInfo.Scanned);
				NewItemInfo = null;
			}
		}
		#endregion

		/// <summary>
		/// Holds a barcode passed to Resolve until OnAppearing processes it.
		/// </summary>
		public class ItemInfo
		{
			public string ItemKey { get; set; }
			public bool Scanned { get; set; }
		}

		#endregion

		#region Resolve
		/// <summary>
		/// The ParameterOverride name must match the constructor's parameter name "viewModel". The
		/// constructor calls LoadData before NewItemInfo is set, and an empty barcode queues
		/// nothing.
		/// </summary>
		public static AddItemsPage Resolve(IUnityContainer container, Stop parentStop, Job parentJob,
			bool addJobToStop = false, string barcode = null, bool scanned = false, bool goBackOnFirstFailure = false, bool addPendingItems = false, Action OnDoneAction = null)
        {
            var viewModel = container.Resolve<AddItemsViewModel>();
            viewModel.ParentStop = parentStop;
            viewModel.ParentJob = parentJob;
            viewModel.AddJobToStop = addJobToStop;
			viewModel.GoBackOnFailure = goBackOnFirstFailure;
            viewModel.AddPendingItems = addPendingItems;
			viewModel.OnDoneAction = OnDoneAction;
			var page = container.Resolve<AddItemsPage>(new ParameterOverride("viewModel", viewModel));
			if (!String.IsNullOrEmpty(barcode))
			{
				page.NewItemInfo = new ItemInfo()
				{
					ItemKey = barcode,
					Scanned = scanned
				};
			}
			return page;
		}
		#endregion
	}
}
