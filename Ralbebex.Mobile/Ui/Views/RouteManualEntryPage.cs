/*
 * Lets the user enter route names by typing or scanning, with a transfer mode that also asks for a
 * center. The Transfer button toggles the center field. In plain mode an entry becomes a
 * route-only item. In transfer mode the route and center are sent together once both are filled
 * and the center is not the device's own. Every entry is checked against the existing items for
 * duplicates before the view model adds it. CheckAddResult then clears the fields or shows an
 * in-use alert. The Add button's enabled state is recomputed on every text change.
 */
using Ralbebex.Mobile.Ui.Models;
using Ralbebex.Mobile.Ui.UiElements;
using Ralbebex.Mobile.Ui.ViewModels;
using Ralbebex.Mobile.UiControls.CSharpControls;
using GARVEVEX.Foundation.Ui.Dialogs;
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.Views
{
    public class RouteManualEntryPage : ListPageBase
    {
        /// <summary>
        /// Ensures the toolbar is created only on the first OnAppearing.
        /// </summary>
        private bool pageInitialized = false;
        public RouteManualEntryViewModel ViewModel => (RouteManualEntryViewModel)XViewModel;

        protected FormTextEntryField RouteNameField { get; set; }
        protected FormTextEntryField CenterNameField { get; set; }
        /// <summary>
        /// Trimmed, so whitespace-only input counts as empty.
        /// </summary>
        protected string RouteNameText => RouteNameField.FieldText.Trim();
        /// <summary>
        /// Returns empty while the center is hidden, so route-only entries never carry leftover
        /// center text.
        /// </summary>
        protected string CenterNameText {
            get {
                if (!ViewModel.CenterIsVisible)
                {
                    return string.Empty;
                }
                return CenterNameField.FieldText.Trim();
            }
        }

        /// <summary>
        /// Requires a route name, plus a center name when the center is visible. For example, route
        /// "R12" with a visible but blank center gives false. Re-read whenever OnTextChanged raises
        /// PropertyChanged.
        /// </summary>
        public bool AddButtonEnabled
        {
            get
            {
                var buttonEnabled = !string.IsNullOrEmpty(RouteNameText);
                if (buttonEnabled && ViewModel.CenterIsVisible)
                {
                    buttonEnabled = !string.IsNullOrEmpty(CenterNameText);
                }

                return buttonEnabled;
            }
        }

        public bool IsAddingRoute { get => ViewModel.IsAddingRoute; set => ViewModel.IsAddingRoute = value; }

        

        public RouteManualEntryPage(RouteManualEntryViewModel viewModel) : base(viewModel)
        {
            // The view model becomes the binding context, which lets the center field's
            // IsVisiblePath bind to CenterIsVisible.
            BindingContext = ViewModel;

            IsScannablePage = true;
            Title = Localization.GetString("RouteManualEntry_Title");
            BuildPage();
        }

        public override string EmptyListMessage => Localization.GetString("RouteManualEntry_NoRoutesEntered");

        public override TierLayoutBase BuildListTierLayout()
        {
            return new RouteTierLayout(OnTierClick, DrillDown, ViewModel.OnTierSelected);
        }

        /// <summary>
        /// Returns early once the page is created. Otherwise it resets the items, builds the list
        /// page and clears any busy state left set.
        /// </summary>
        protected void BuildPage()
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

        protected override View BuildSubheader()
        {
            return new VerticalStackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Children =
                {
                    BuildRouteNameEntry(),
                    BuildCenterNameEntry(),
                    BuildAddItemButton(),
                    new Ralbebex.Mobile.Ui.Core.Views.XSpacer(5),
                    SubheaderSpacer()
                },
            };
        }

        protected View BuildRouteNameEntry()
        {
            RouteNameField = new FormTextEntryField(nameof(ResourceStrings.RouteManualEntry_RouteName))
            {
                PromptText = ResourceStrings.RouteManualEntry_RouteName,
                Margin = new Thickness(10, 5),
                OnFieldTextChanged = OnTextChanged,
                OnFieldTextCompleted = OnRouteNameEntered
            };
            return RouteNameField;
        }    
        
        protected View BuildCenterNameEntry()
        {
            CenterNameField = new FormTextEntryField(nameof(ResourceStrings.RouteManualEntry_CenterName))
            {
                PromptText = ResourceStrings.RouteManualEntry_CenterName,
                IsVisiblePath = nameof(ViewModel.CenterIsVisible),
                Margin = new Thickness(10, 5),
                OnFieldTextChanged = OnTextChanged,
                OnFieldTextCompleted = OnCenterNameEntered
            };
            return CenterNameField;
        }


        /// <summary>
        /// Binds IsEnabled to AddButtonEnabled on the page itself rather than on the view model,
        /// hence the separate binding context.
        /// </summary>
        protected View BuildAddItemButton()
        {
            Button addButton = new Button
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                Text = Localization.GetString("Common_Add"),
                Command = new Command(() =>
                {
                    OnAddRoute();
                }),
                Margin = new Thickness(5, 10)
            };

            addButton.SetBinding(IsEnabledProperty, nameof(AddButtonEnabled));
            addButton.BindingContext = this;
            return addButton;
        }

        protected void OnRouteNameEntered(object sender, System.EventArgs e)
        {
            OnAddRoute();
        }

        /// <summary>
        /// In transfer mode the pair goes through the transfer path. Otherwise the typed name
        /// follows the same path as a scan, flagged as not scanned.
        /// </summary>
        protected void OnAddRoute()
        {
            if (!string.IsNullOrEmpty(RouteNameText))
            {
                if (ViewModel.CenterIsVisible)
                {
                    TransferTextFieldEntered();
                }
                else
                {
                    ProcessBarcode(RouteNameText, false);
                }
            }
        }

        protected void OnCenterNameEntered(object sender, System.EventArgs e)
        {
            // Refusing the device's own center here keeps focus on the center field via the
            // alert's OK.
            if (!string.IsNullOrEmpty(CenterNameText))
            {
                if (RefuseOwnCenter())
                {
                    return;
                }
                TransferTextFieldEntered();
            }
        }

        /// <summary>
        /// Case-insensitive; the device's own center cannot be the transfer target, so it is
        /// refused with an alert. A null center key never matches.
        /// </summary>
        protected bool RefuseOwnCenter()
        {
            // Compares lowercased, e.g. "North" against a center key "NORTH" is refused.
            if (CenterNameText.ToLower() != this.Config.DeviceInfo.CenterKey?.ToLower())
            {
                return false;
            }
            AlertDialog dialog = new AlertDialog()
            {
                Message = ResourceStrings.RouteManualEntry_InvalidCenter,
                OnOk = () => CenterNameField.Focus(),
            };
            dialog.Show();
            return true;
        }

        /// <summary>
        /// Moves focus to the first empty field; ProcessRouteTransfer then acts only if both fields
        /// are filled.
        /// </summary>
        protected void TransferTextFieldEntered()
        {
            if(string.IsNullOrEmpty(RouteNameText))
            {
                RouteNameField.Focus();
            }
            else if (string.IsNullOrEmpty(CenterNameText))
            {
                CenterNameField.Focus();
            }
            ProcessRouteTransfer();
        }

        protected void ProcessRouteTransfer()
        {
            // Short-circuits in order: both fields filled, not the own center (which alerts), and
            // not a duplicate (which warns).
            if (!string.IsNullOrEmpty(RouteNameText)
                && !string.IsNullOrEmpty(CenterNameText)
                && !RefuseOwnCenter()
                && IsValidRouteName(RouteNameText, CenterNameText))
            {
                var result = ViewModel.ProcessRouteTransfer(RouteNameText, CenterNameText);
                CheckAddResult(result);
            }
        }

        protected void ClearFields()
        {
            ClearField(RouteNameField);
            ClearField(CenterNameField);
        }

        protected void ClearField(FormTextEntryField field)
        {
            field.FieldText = string.Empty;
            field.Unfocus();
        }

        /// <summary>
        /// In transfer mode the barcode goes into the focused field, or else the first empty one.
        /// If both fields are filled and neither is focused, the barcode is dropped. A transfer is
        /// then attempted. In plain mode the barcode is added directly as a route name after the
        /// duplicate check.
        /// </summary>
        protected override void ProcessBarcode(string barcode, bool isScanned)
        {
            if (ViewModel.CenterIsVisible)
            {
                if (RouteNameField.IsFocused)
                {
                    RouteNameField.FieldText = barcode;
                }
                else if (CenterNameField.IsFocused)
                {
                    CenterNameField.FieldText = barcode;
                }
                else if (string.IsNullOrEmpty(RouteNameText))
                {
                    RouteNameField.FieldText = barcode;
                }
                else if (string.IsNullOrEmpty(CenterNameText))
                {
                    CenterNameField.FieldText = barcode;
                }
                ProcessRouteTransfer();
            }
            else
            {
                if (IsValidRouteName(barcode, null))
                {
                    AddRouteName(barcode);
                }
            }
        }

        /// <summary>
        /// Scans are handled through ProcessBarcode, so these overrides do nothing.
        /// </summary>
        public override void OnItemScanned(SwipeTierModelBase row, string barcode) { }
        public override void ItemNotFound(string barcode, bool isScanned) { }

        protected void AddRouteName(string routeName)
        {
            // CenterNameText is empty here in plain mode, so the item is added without a center.
            var result = ViewModel.AddItem(routeName, CenterNameText);
            CheckAddResult(result);
        }

        protected override PageButtonBar BuildButtonBar()
        {
            var buttonBar = base.BuildButtonBar();
            // Each button's visibility is bound by name to a view-model property.
            buttonBar.AddButton(
                "PageButtonBar_TransferRoute", nameof(ResourceStrings.RouteManualEntry_TransferRouteLabel),
                "Transfer.png", OnTransfer, nameof(ViewModel.TransferIsVisible));
            buttonBar.AddButton(
                "PageButtonBar_Delete", "ButtonActionType_DELETE",
                "ic_action_cancel.png", OnDelete, nameof(ViewModel.DeleteIsVisible));
            buttonBar.AddDoneButton(OnDone, nameof(ViewModel.DoneIsVisible));
            return buttonBar;
        }

        public void OnDone()
        {
            ViewModel.OnDoneClicked();
        }

        protected void OnDelete()
        {
            ViewModel.RemoveItems();
            ClearFields();
        }

        protected void OnTransfer()
        {
            // Toggling the center field switches between plain and transfer entry.
            ViewModel.CenterIsVisible = !ViewModel.CenterIsVisible;
        }

        protected override PageInfoBar BuildInfoBar()
        {
            PageInfoBar info = new PageInfoBar();
            // The second child of the info bar shows InfoBarRightText from the view model.
            var label = info.GetChildAt(1);
            label.SetBinding(Label.TextProperty, nameof(ViewModel.InfoBarRightText));
            label.BindingContext = ViewModel;
            return info;
        }

        public override void OnSwipeToActionItem(object sender, UiControls.Events.ClickEventArgs e)
        {
            ViewModel.Items.ClearCheckedItems();
        }

        /// <summary>
        /// Compares exact, case-sensitive strings against every RouteTierModel in the unfiltered
        /// list. With no center, only a route-only item with the same name is a duplicate. With a
        /// center, both route and center must match. For example, existing R1/C1 blocks R1/C1 but
        /// allows R1 alone.
        /// </summary>
        protected bool IsValidRouteName(string routeName, string centerName)
        {
            bool validName = true;

            foreach(var item in ViewModel.UnfilteredItems)
            {
                var item2 = item as RouteTierModel;
                if (item2 != null)
                {
                    if(string.IsNullOrEmpty(centerName))
                    {
                        if(item2.RouteName == routeName && string.IsNullOrEmpty(item2.CenterName))
                        {
                            validName = false;
                        }
                    }
                    else if (item2.RouteName == routeName && item2.CenterName == centerName)
                    {
                        validName = false;
                    }
                }
            }

            if (!validName)
            {
               ShowAlreadyAddedError();
            }

            return validName;
        }

        protected void ShowAlreadyAddedError()
        {
            var dialog = new WarningDialog()
            {
                Message = ResourceStrings.RouteManualEntry_RouteAlreadyAddedError
            };
            dialog.Show();            
        }

        protected void CheckAddResult(bool added)
        {
            // A false result shows the in-use alert naming the route, which is read when the
            // dialog is built. The fields are cleared when the user presses OK.
            if (added)
            {
                ClearFields();
            }
            else
            {
                AlertDialog dialog = new AlertDialog()
                {
                    Message = ResourceStrings.RouteManualEntry_RouteAlreadyInUseError,
                    MessageData = RouteNameText,
                    OnOk = ClearFields
                };
                dialog.Show();
            }
        }

        protected void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            OnPropertyChanged(nameof(AddButtonEnabled));
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            if(!pageInitialized)
            {
                var dialog = ViewModel.CreateToolbarDialog();
                if (dialog  != null)
                {
                    // The toolbar is added only when the view model supplies a dialog for it to
                    // open.
                    CreateToolbar(() => dialog.Show());
                }
                pageInitialized = true;
            }
        }
    }
}
