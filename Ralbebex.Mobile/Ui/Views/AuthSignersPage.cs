/*
 * Lists the authorized signers for a stop and allows one to be selected. Selecting a signer stores
 * it in the view model and shows or hides Details, Password, Start and Done from the view model's
 * flags. Accepting first closes any pending items through StopCloseItemUtil and then completes the
 * stop, or completes it directly when nothing is pending. The first OnAppearing can show a
 * one-time alert. Later appearances re-check the kept-open stop and refresh the rows, and any
 * appearance reselects the signer while a stop is in progress. AuthSignersListItem wraps a Contact
 * and its purpose codes. Its static codes, loaded in the page constructor, feed the code checks
 * and CodeLabel, which shows one code and takes its colour from that code's enable flag.
 */
using System.Collections.Generic;
using System.Linq;
using GARVEVEX.Foundation.Ui.Dialogs;
using Ralbebex.Mobile.Ui.Models;
using Ralbebex.Mobile.Ui.ViewModels;
using Ralbebex.Mobile.UiControls.CSharpControls;
using GARVEVEX.Foundation.Ui.Controls.CSharpControls;
using Xamarin.Forms;
using GARVEVEX.Foundation.Core;
using System;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Ui.Controls.Utilities;
using Ralbebex.Mobile.Ui.Helpers;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Ui.UiElements;
using Unity;
using Unity.Resolution;
using Ralbebex.Mobile.UiControls.XamlControls;
using Ralbebex.Mobile.Ui.Views.Xaml;
using XImage = Ralbebex.Mobile.Ui.Core.Views.XImage;

namespace Ralbebex.Mobile.Ui.Views
{
    public class AuthSignersPage : SelectListPageBase
    {
        public AuthSignersViewModel ViewModel => (AuthSignersViewModel)XViewModel;

        /// <summary>
        /// The getter has no cache: each read calls BuildList, which reloads signers from the view
        /// model.
        /// </summary>
        public override List<SelectListItem> SelectListItems => BuildList();

        protected PageButtonBar ButtonBar { get; set; }
        protected Xamarin.Forms.View ShowSignerDetailsButton { get; set; }
        protected Xamarin.Forms.View EnterPasswordButton { get; set; }
        protected Xamarin.Forms.View StartButton { get; set; }

        /// <summary>
        /// Tells the first OnAppearing, which may show alerts, apart from later returns to the
        /// page, which refresh the list.
        /// </summary>
        protected bool first = true;

        public AuthSignersPage(AuthSignersViewModel viewModel)
            : base(viewModel)
        {
            SortList = false;
            ShowCheckboxes = false;
            FindAlwaysVisible = true;
            // The static codes are loaded before InitializeList. BuildCodeLabels and the HasCode
            // properties read them.
            AuthSignersListItem.LoadCodes();

            Title = Localization.GetString("AuthSigners_Title");

            InitializeList();
        }

        /// <summary>
        /// Only a single signer can be selected.
        /// </summary>
        public override int MaxSelectionCount => 1;

        protected override View CreateScrollBlock()
        {
            Xamarin.Forms.View scrollBlock = base.CreateScrollBlock();
            // Rows are built with a fixed layout, so uneven row heights are turned off.
            SelectListView.HasUnevenRows = false;
            return scrollBlock;
        }

        protected override View CreateTopBlock()
        {
            return new VerticalStackLayout
            {
                VerticalOptions = LayoutOptions.Start,
                Children =
                {
                    GetStopSubheader(),
                    GetListSeparator(),
                    base.CreateTopBlock()
                }
            };
        }

        protected override View CreateBottomBlock()
        {
            return new VerticalStackLayout
            {
                VerticalOptions = LayoutOptions.End,
                Children =
                {
                    BuildInfoBar(),
                    BuildButtonBar()
                }
            };
        }

        protected PageInfoBar BuildInfoBar()
        {
            return new PageInfoBar
            {
                LeftLabelText = ViewModel.InfoLabelLeft,
                RightLabelText = ViewModel.InfoLabelRight
            };
        }

        protected override PageButtonBar BuildButtonBar()
        {
            // ButtonBar stays null until this runs, and UpdateButtonsVisibility returns early
            // until then.
            ButtonBar = base.BuildButtonBar();
            // The buttons are kept so that UpdateButtonsVisibility can toggle them later.
            ShowSignerDetailsButton = ButtonBar.AddButton("Common_Details", "List.png", SignerDetailsPage);
            EnterPasswordButton = ButtonBar.AddButton("AuthSigners_Password", "MainMenu_Activate.png", PasswordPage);
            StartButton = ButtonBar.AddButton("AuthSigners_Start", "Field_Indicator.png", Start);
            UpdateButtonsVisibility();
            return ButtonBar;
        }

        protected override void SelectItem(SelectListItem listItem)
        {
            // The as-cast gives null for items that are not AuthSignersListItem.
            ViewModel.SelectedSigner = listItem as AuthSignersListItem;
            HighlightItem(listItem);
            UpdateButtonsVisibility();
        }

        protected override void UnselectItem(SelectListItem listItem)
        {
            // Unselecting clears the highlight but leaves ViewModel.SelectedSigner as it was.
            HighlightItem(null);
            UpdateButtonsVisibility();
        }

        protected override void ApplyFilter()
        {
            base.ApplyFilter();
            // If the filter hides the selected signer, the selection is cleared before the buttons
            // are recomputed.
            if (!FilteredSelectListItems.Contains(ViewModel.SelectedSigner))
            {
                ViewModel.SelectedSigner = null;
            }
            UpdateButtonsVisibility();
        }

        protected void UpdateButtonsVisibility()
        {
            if (ButtonBar == null)
            {
                return;
            }

            ShowSignerDetailsButton.IsVisible = ViewModel.IsSignerDetailsVisible;
            EnterPasswordButton.IsVisible = ViewModel.IsEnterPasswordVisible;
            StartButton.IsVisible = ViewModel.IsStartVisible;
            // DoneButton comes from the base page, and it is toggled together with the three added
            // buttons.
            DoneButton.IsVisible = ViewModel.IsDoneVisible;
        }

        protected View GetStopSubheader()
        {
            return new AuthorizedSignersStopLayout(new StopTierModel(ViewModel.Stop));
        }

        protected List<SelectListItem> BuildList()
        {
            // Returns a new list on each call.
            List<SelectListItem> items = new List<SelectListItem>();
            ViewModel.LoadSigners();
            items.AddRange(ViewModel.Signers);
            return items;
        }

        protected override void AcceptSelections()
        {
            // If there are pending items, they are closed first, with AuthStopComplete passed as
            // the callback. Otherwise the stop completes at once.
            List<Item> items = ViewModel.PendingItems;
            if (items.Any())
            {
                StopCloseItemUtil stopCloseItemUtil = new StopCloseItemUtil(Container, items);
                stopCloseItemUtil.CloseAuthSignerStop(ViewModel.Stop, AuthStopComplete);
            }
            else
            {
                AuthStopComplete();
            }
        }

        protected void AuthStopComplete()
        {
            // The completion callback clears the busy state that OnAppearing also resets.
            Resolver.Resolve<StopUtil>().Complete2020Stop(ViewModel.Stop, () =>
            {
                ViewModel.SetBusy(false);
            });
        }

        protected override StackLayout BuildRowLayout(SelectListItem item)
        {
            // The list holds exactly three labels, but it is sorted by text, so index 0 is the
            // alphabetically first code and not necessarily pickup.
            List<Label> labels = AuthSignersListItem.BuildCodeLabels();
            HorizontalStackLayout codesLabels = new HorizontalStackLayout
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Children =
                {
                    labels[0],
                    labels[1],
                    labels[2],
                },
                AutomationId = "AuthSigner_Tier"
            };

            // A fixed 40-unit width keeps the code column aligned from row to row.
            HorizontalStackLayout codesSection = new HorizontalStackLayout
            {
                HorizontalOptions = LayoutOptions.Center,
                WidthRequest = 40,
                Padding = new Thickness(10, 0, 15, 0),
                Children =
                {
                   codesLabels
                }
            };

            View nameLabel = BuildLabel("SelectList_Tier_Text", "Label", LayoutOptions.StartAndExpand, false);
            View listImage = BuildRowImageLayout(item);

            HorizontalStackLayout row = new HorizontalStackLayout
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                Padding = BuildRowPadding(),
                Children =
                {
                    codesSection,
                    nameLabel,
                    listImage
                }
            };

            return new VerticalStackLayout
            {
                Children = { row }
            };
        }

        protected override View BuildRowImageLayout(SelectListItem item)
        {
            XImage image = new XImage
            {
                VerticalOptions = LayoutOptions.Center,
                AutomationId = "SelectList_Tier_Image",
            };
            // The padlock-style icon shows only for signers whose contact has a non-empty
            // password.
            image.SetBinding(XImage.ImageNameProperty, "Icon");
            image.SetBinding(VisualElement.IsVisibleProperty, "IsPasswordRequired");
            return image;
        }

        protected override Thickness BuildRowPadding()
        {
            return new Thickness(5, 0, 5, 0);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // On returning to the page, the kept-open stop is re-checked and the rows are
            // refreshed.
            if (!first)
            {
                ViewModel.CheckForKeptOpenStop();
                RefreshListItems();
            }

            // The Start label is recomputed on each appearance, as "resume" while a stop is in
            // progress.
            UpdateStartButtonLabel();
            ViewModel.SetBusy(false);

            // While a stop is in progress, the signer already stored in the view model is
            // reselected so the buttons match it.
            if (ViewModel.StopInProgress)
            {
                SelectItem(ViewModel.SelectedSigner);
            }
            
            // The alerts are shown on the first appearance only. The in-progress alert takes
            // priority over the no-signers alert.
            if (first)
            {
                first = false;
                if (ViewModel.StopInProgress)
                {
                    new AlertDialog
                    {
                        Message = "AuthSigners_StopInProgress",
                        MessageData = ViewModel.SelectedSignerName
                    }.Show();
                }
                else if (!ViewModel.HasSigners)
                {
                    new AlertDialog
                    {
                        Message = "AuthSigners_NoAuthorizedSignersForStop",
                    }.Show();
                }
            }
        }

        private void UpdateStartButtonLabel()
        {
            // The label changes only if StartButton really is that ImageButton type.
            if (StartButton is GARVEVEX.Foundation.Ui.Controls.CSharpControls.ImageButton imgBtn)
            {
                string prompt = ViewModel.StopInProgress ? "AuthSigners_ResumeStop" : "AuthSigners_Start";
                imgBtn.Label = Localization.GetString(prompt);
            }
        }

        public void SignerDetailsPage()
        {
            SignerDetailsOrPasswordPage(false);
        }

        protected void PasswordPage()
        {
            SignerDetailsOrPasswordPage(true);
        }

        protected void SignerDetailsOrPasswordPage(bool isEnterPasswordPage)
        {
            AuthSignerDetailsPage page = AuthSignerDetailsPage.Resolve(this.Container, ViewModel.SelectedSigner, isEnterPasswordPage);
            // A null page is ignored. Otherwise the push is run on the main thread.
            if (page != null)
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await Navigation.PushAsync(page);
                });
            }
        }

        protected void Start()
        {
            // Start needs a selected signer, since it reads SelectedSigner.Contact.
            Resolver.Resolve<StopUtil>().StartItemListPageForAuthSigner(ViewModel.Stop, ViewModel.SelectedSigner.Contact);
        }

        public static AuthSignersPage Resolve(IUnityContainer container)
        {
            AuthSignersViewModel viewModel = container.Resolve<AuthSignersViewModel>();
            return container.Resolve<AuthSignersPage>(new ParameterOverride("viewModel", viewModel));
        }
    }

    public class AuthSignersListItem : SelectListItem
    {
        public override string Icon => "MainMenu_Activate.png";
        public static string CodePickup { get; private set; }
        public static string CodeDeliver { get; private set; }
        public static string CodeOther { get; private set; }

        /// <summary>
        /// Each code is the uppercased Code of the PurposeMap category with that id.
        /// </summary>
        public static void LoadCodes()
        {
            CodePickup = GetCode("2");
            CodeDeliver = GetCode("1");
            CodeOther = GetCode("3");
        }

        private static string GetCode(string catId)
        {
            return Ralbebex.Mobile.Core.Util.PurposeMap.GetCategoryByCatId(catId).Code.ToUpper();
        }

        public Contact Contact { get; private set; }
        public List<string> Codes { get; private set; }

        public AuthSignersListItem(Contact contact, List<string> codes)
        {
            Contact = contact;
            Codes = codes;
        }

        public override string Label => StopUtil.AuthSignerContactName(Contact);
        /// <summary>
        /// A password is required exactly when the contact's password is non-empty.
        /// </summary>
        public bool IsPasswordRequired => !string.IsNullOrEmpty(Contact.Password);
        public string Phone => Contact.PhoneNumber;
        public string Email => Contact.Email;
        public string Password => Contact.Password;
        public bool HasCodePickup => Codes.Contains(CodePickup);
        public bool HasCodeDeliver => Codes.Contains(CodeDeliver);
        public bool HasCodeOther => Codes.Contains(CodeOther);
        public bool EnableCodePickup { get; set; }
        public bool EnableCodeDeliver { get; set; }
        public bool EnableCodeOther { get; set; }
        public bool DisableActions { get; set; }
        public bool IsActive { get; set; }
        /// <summary>
        /// The signer can service the stop when it holds at least one code whose matching enable
        /// flag is true. For example, holding only the pickup code while only deliver is enabled
        /// gives false.
        /// </summary>
        public bool CanServiceStop => (HasCodePickup && EnableCodePickup) || (HasCodeDeliver && EnableCodeDeliver) || (HasCodeOther && EnableCodeOther);
        /// <summary>
        /// For an inactive signer with a password, CanServiceStop true and DisableActions false,
        /// AllowEnterPassword is true and AllowStart is false. An active signer can start
        /// regardless of the other flags.
        /// </summary>
        public bool AllowEnterPassword => !IsActive && IsPasswordRequired && CanServiceStop && !DisableActions;
        public bool AllowStart => IsActive || (!IsPasswordRequired && CanServiceStop && !DisableActions);

        public static List<Label> BuildCodeLabels()
        {
            List<Label> labels = new List<Label>
            {
                new CodeLabel("AuthSigner_Tier_CodePickup", CodePickup ,"HasCodePickup", "EnableCodePickup"),
                new CodeLabel("AuthSigner_Tier_CodeDeliver", CodeDeliver, "HasCodeDeliver", "EnableCodeDeliver"),
                new CodeLabel("AuthSigner_Tier_CodeOther", CodeOther, "HasCodeOther", "EnableCodeOther")
            };

            // Sorting by the code text with string.Compare makes the column order depend on the
            // loaded codes.
            labels.Sort((a, b) => { return string.Compare(a.Text, b.Text); });
            return labels;
        }
    }

    public class CodeLabel : Label
    {
        public CodeLabel(string id, string code, string isVisibleBinding, string isEnabledBinding)
        {
            VerticalOptions = LayoutOptions.Center;
            HorizontalOptions = LayoutOptions.Center;
            FontAttributes = FontAttributes.Bold;
            FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(CodeLabel));
            LineBreakMode = LineBreakMode.WordWrap;
            Text = code;
            AutomationId = id;
            // Visibility binds to the signer's HasCode property, and the text colour is converted
            // from the matching Enable property.
            this.SetBinding(IsVisibleProperty, isVisibleBinding);
            this.SetBinding(TextColorProperty, isEnabledBinding, BindingMode.Default, colorConverter);
        }

        /// <summary>
        /// One converter instance is shared by all CodeLabel instances.
        /// </summary>
        protected static HasItemsToColorConverter colorConverter = new HasItemsToColorConverter();
    }
}
