/*
 * Builds the page for recording a payment. A totals grid sits on top, above a scrolling form with
 * customer, payment-for, job, payment type, amount, check, credit memo and authorization fields,
 * and a Done button whose enabled state follows the view model's DoneButtonEnabled. Menu
 * selections write into the view model and ask the totals grid to realign its text, while text
 * edits wired to OnTextChanged re-raise DoneButtonEnabled. Some entry fields are registered as
 * scannable, so a barcode reaching HandleBarcode lands in the focused, last focused or first empty
 * visible one. Done validates, may ask for confirmation and saves, then either opens a signature
 * page for ad hoc payments or returns to the previous page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralbebex.Mobile.Routing;
using Ralbebex.Mobile.Routing.Interfaces;
using Ralbebex.Mobile.Ui.Extensions;
using Ralbebex.Mobile.Ui.UiElements;
using Ralbebex.Mobile.Ui.ViewModels;
using Ralbebex.Mobile.Ui.ViewModels.Payments;
using Ralbebex.Mobile.UiControls.CSharpControls;
using GARVEVEX.Foundation.Core.Utils;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Ui.Controls;
using GARVEVEX.Foundation.Ui.Dialogs;
using Unity;
using Unity.Resolution;
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.Views.Payments
{
    public class AddPaymentPage : PaymentsPageBase
    {
        public new AddPaymentViewModel ViewModel
        {
            get { return (AddPaymentViewModel)XViewModel; }
        }

        protected FormOptionMenu JobField { get; set; }
        protected FormTextEntryField AdHocJobField { get; set; }
        protected FormTextEntryField AuthCodeField {get; set;}
        protected PaymentTotalsGrid PaymentTotalsGrid { get; set; }
        private AuthenticationCallView CallAuthorize { get; set; }
        /// <summary>
        /// Holds the field the user last focused on devices without a physical scanner.
        /// SetScannable sets it on focus and clears it on text change, and HandleBarcode uses it as
        /// its second choice.
        /// </summary>
        private FormTextEntryField LastFocused { get; set; }

        /// <summary>
        /// Filled by SetScannable in build order, which in BuildMiddleBlock is ad hoc job, check
        /// number, credit memo, then authorization code; the fallback search in HandleBarcode walks
        /// this order.
        /// </summary>
        private List<FormTextEntryField> ScannableEntryFields { get; set; } = new List<FormTextEntryField>();

        public AddPaymentPage(AddPaymentViewModel viewModel)
            : base(viewModel)
        {
            Title = Localization.GetString("PaymentAdd_Title");

            IsScannablePage = this.Config.ScanEnabled;

            // Ad hoc payments skip LoadData. For all others it runs before BuildContent, so values
            // such as ViewModel.Jobs are read after loading.
            if (!ViewModel.IsAdHocPayment)
            {
                ViewModel.LoadData();
            }

            Content = BuildContent();
        }

        protected override View BuildTopBlock()
        {
            // Kept in a property because every selection handler calls ToggleTextAlignment on it,
            // so the top block must be built before any menu selection.
            return this.PaymentTotalsGrid = new PaymentTotalsGrid(ViewModel);
        }

        protected override View BuildMiddleBlock()
        {
            var entryFields = new ScrollView()
            {
                Orientation = ScrollOrientation.Vertical,
                VerticalOptions = LayoutOptions.FillAndExpand,
                IsClippedToBounds = true,
                Content = new VerticalStackLayout
                {
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    Padding = new Thickness(5, 5, 5, 5),
                    Children =
                    {
                        BuildCustomerInfo(),
                        BuildPaymentForTypeMenu(),
                        BuildJobField(),
                        BuildAdHocJobField(),
                        BuildPaymentTypeMenu(),
                        BuildAmountField(),
                        BuildCheckNumberField(),
                        BuildCreditMemoField(),
                        BuildAuthCodeField()
                    }
                }
            };

            return entryFields;
        }

        private StackLayout BuildCustomerInfo()
        {
            // The explicit option adds an entry that starts ViewModel.AddCustomer, alongside the
            // customers from ICustomerService listed by Name; picking one of those passes it to
            // SetCustomer.
            var layout = new VerticalStackLayout
            {
                Children =
                        {
                            new FormOptionMenu("AddPayment_Customer")
                            {
                                PromptText = "PaymentAdd_Customer",
                                FieldTextPath = "CustomerNameText",
                                IsVisiblePath = "CustomerIsVisible",
                                ExplicitOption = new MenuOption(Localization.GetString("PaymentAdd_AddCustomer"), ViewModel.AddCustomer)
                            }
                            .WithOptions(Resolver.Resolve<ICustomerService>().Customers, c => c.Name,
                                c => ViewModel.SetCustomer(c)),
                            new FormTextEntryField("AddPayment_CustomerNumber")
                            {
                                PromptText = "PaymentAdd_CustomerNumber",
                                FieldTextPath = "CustomerNumberText",
                                IsVisiblePath = "CustomerIsVisible",
                                IsEnabledPath = "CustomerNumberIsEnabled"
                            },
                        }
            };
            return layout; 
        }

        private StackLayout BuildPaymentForTypeMenu()
        {
            // The options are the PaymentForType values that EnumUtil.ToList builds from
            // ViewModel.PaymentForTypeAllowed, and choosing one goes through
            // OnSelectPaymentForType.
            return new FormOptionMenu("AddPayment_PaymentFor")
            {
                PromptText = "PaymentAdd_PaymentFor",
                FieldTextPath = "PaymentForTypeText",
                IsVisiblePath = "PaymentForTypeIsVisible"
            }.WithOptions(
                EnumUtil.ToList<Routing.Model.Enums.Payments.PaymentForType>(ViewModel.PaymentForTypeAllowed),
                OnSelectPaymentForType);
        }

        private StackLayout BuildJobField()
        {
            return JobField = new FormOptionMenu("AddPayment_Job")
            {
                PromptText = "PaymentAdd_Job",
                FieldTextPath = "JobName",
                IsVisiblePath = "IsJobMenuVisible"
            }.WithOptions(
                ViewModel.Jobs,
                j => j.JobName,
                j => OnSelectJob(j));
        }

        protected StackLayout BuildAdHocJobField()
        {
            // Uses the same prompt as the job menu; the two are told apart by their visibility
            // paths, IsJobMenuVisible and IsAdHocJobNameVisible.
            return AdHocJobField = SetScannable(new FormTextEntryField("AddPayment_AdHocJob")
            {
                PromptText = "PaymentAdd_Job",
                FieldTextPath = "AdHocJobName",
                IsVisiblePath = "IsAdHocJobNameVisible",
                OnFieldTextChanged = OnTextChanged
            });
        }

        private StackLayout BuildPaymentTypeMenu()
        {
            // Each allowed PaymentType is shown through ViewModel.GetPaymentTypeMenuEntry and
            // chosen through OnSelectPaymentType.
            return new FormOptionMenu("AddPayment_PaymentType")
            {
                PromptText = "PaymentAdd_PaymentType",
                FieldTextPath = "PaymentTypeText"
            }.WithOptions(
                EnumUtil.ToList<Routing.Model.Enums.Payments.PaymentType>(ViewModel.PaymentTypeAllowed),
                ViewModel.GetPaymentTypeMenuEntry,
                OnSelectPaymentType);
        }

        protected StackLayout BuildAmountField()
        {
            // Not passed to SetScannable, so its OnTextChanged handler stays attached; it uses a
            // numeric keyboard and is marked DecimalOnly.
            return new FormTextEntryField("AddPayment_Amount")
            {
                PromptText = "PaymentAdd_Amount",
                FieldTextPath = "PaymentAmountStr",
                IsVisiblePath = "PaymentAmountIsVisible",
                Keyboard = Keyboard.Numeric,
                DecimalOnly = true,
                OnFieldTextChanged = OnTextChanged
            };
        }

        protected StackLayout BuildCheckNumberField()
        {
            return SetScannable(new FormTextEntryField("AddPayment_CheckNumber")
            {
                PromptText = "PaymentAdd_CheckNumber",
                FieldTextPath = "CheckNumber",
                IsVisiblePath = "CheckNumberIsVisible",
                Keyboard = Keyboard.Numeric,
                OnFieldTextChanged = OnTextChanged
            });
        }

        protected StackLayout BuildCreditMemoField()
        {
            return SetScannable(new FormTextEntryField("AddPayment_CreditMemo")
            {
                PromptText = "PaymentAdd_CreditMemoNumber",
                FieldTextPath = "CreditMemoNumber",
                IsVisiblePath = "CreditMemoNumberIsVisible",
                OnFieldTextChanged = OnTextChanged
            });
        }

        protected StackLayout BuildAuthCodeField()
        {
            AuthCodeField = new FormTextEntryField("AddPayment_AuthCode")
            {
                PromptText = "PaymentAdd_AuthCode",
                FieldTextPath = "AuthNumber",
                IsVisiblePath = "AuthNumberIsVisible",
                OnFieldTextChanged = OnTextChanged
            };

            SetScannable(AuthCodeField);

            // When a payment authorization phone number is configured, the field's first child is
            // rebuilt so the label and a call link share one row with the entry beneath them. The
            // label and entry are taken out before Clear and added back in the new arrangement.
            if (!string.IsNullOrEmpty(Config.PaymentAuthPhoneNum))
            {
                var layout = (LabelViewLayout) AuthCodeField.Children[0];
                if (layout != null)
                {
                    var label = layout.Children[0];
                    label.HorizontalOptions = LayoutOptions.Start;
                    var layoutEntry = layout.Children[1];
                    var callAuthLabel = BuildAuthCallLabel();
                    // Start on the label and EndAndExpand on the link push them to opposite ends
                    // of the row.
                    callAuthLabel.HorizontalOptions = LayoutOptions.EndAndExpand;
                    var horizontalLayout = new HorizontalStackLayout {Children={label, callAuthLabel}};
                    layout.Children.Clear();
                    layout.Children.Add(horizontalLayout);
                    layout.Children.Add(layoutEntry);
                }
            }
            return AuthCodeField;
        }

        protected View BuildAuthCallLabel()
        {
            CallAuthorize = new AuthenticationCallView(Config, Localization)
            {
                Orientation = StackOrientation.Horizontal,
                Parent = AuthCodeField,
            };
            // Visibility follows the same AuthNumberIsVisible property as the field, so the call
            // link hides along with it.
            CallAuthorize.SetBinding(IsVisibleProperty, "AuthNumberIsVisible");

            CallAuthorize.Call += (sender, e) =>

            {
                // Assigning PaymentType its own value runs its setter again. Focus then moves to
                // the authorization field so the code can be typed right after the call.
                ViewModel.PaymentType = ViewModel.PaymentType;

                AuthCodeField.Focus();
            };
            return CallAuthorize;
        }


        protected override PageButtonBar BuildButtonBar()
        {
            var pageButtonBar = base.BuildButtonBar();

            // The second argument names the view-model property that the Done button's enabled
            // state follows; OnTextChanged raises it on edits.
            pageButtonBar.AddDoneButton(OnDone, "DoneButtonEnabled");

            return pageButtonBar;
        }

        private void OnDone()
        {
            // A null result means validation found nothing. Otherwise IsError decides between a
            // blocking alert and a confirmation that still allows saving.
            var paymentValidationResult = ViewModel.ValidatePayment();
            if (paymentValidationResult != null)
            {
                var validationMessage = paymentValidationResult.GetMessage(Localization);

                //If a serious issue it the was a failure
                if (paymentValidationResult.IsError)
                {
                    DialogBase alertDialog = new AlertDialog();
                    alertDialog.Title = Title;
                    alertDialog.RawMessage = validationMessage;
                    alertDialog.Show();
                    return;
                }

                // Results that are not errors are shown inside a yes/no prompt, and SaveAndExit
                // runs only on OK.
                new YesNoDialog
                {
                    Title = Title,
                    RawMessage = Localization.Format("PaymentAdd_OkToAddPayment", validationMessage),
                    OnOk = SaveAndExit
                }.Show();
            }
            else if (ViewModel.PaymentExceedsDue)
            {
                // Even when validation passes, an amount above what is due needs confirmation
                // before saving.
                DialogBase yesNoDialog = new YesNoDialog();
                yesNoDialog.Title = Title;
                yesNoDialog.RawMessage = Localization.GetString("PaymentAdd_ExceedsAmountDue");
                yesNoDialog.OnOk = SaveAndExit;

                yesNoDialog.Show();
            }
            else
            {
                SaveAndExit();
            }
        }

        protected async void SaveAndExit()
        {
            // Saves first in both branches. The method is async void, so callers do not wait for
            // the signature page push to finish.
            ViewModel.SavePayment();

            if (ViewModel.IsAdHocPayment)
            {
                // Ad hoc payments go on to a customer signature page, built up through the
                // container with the payment cast to AdHocPayment; all other payments return to
                // the previous page.
                var paymentVm = ViewModel.Payment as Routing.Model.Models.Payments.AdHocPayment;

                var signatureViewModel = Container.BuildUp(new CustomerSignatureViewModel(paymentVm));
                var signaturePage = Container.BuildUp(new CustomerSignaturePage(signatureViewModel));
                await this.Navigation.PushAsync(signaturePage);
            }
            else
            {
                Navigation.PopAsyncOnMainThread();
            }
        }

        protected void OnSelectPaymentForType(Routing.Model.Enums.Payments.PaymentForType paymentForType)
        {
            this.ViewModel.PaymentForType = paymentForType;
            this.PaymentTotalsGrid.ToggleTextAlignment();

        }

        protected void OnSelectPaymentType(Routing.Model.Enums.Payments.PaymentType paymentType)
        {
            this.ViewModel.PaymentType = paymentType;
            this.PaymentTotalsGrid.ToggleTextAlignment();
        }

        protected void OnSelectJob(Routing.Model.Models.Job job)
        {
            this.ViewModel.Job = job;
            this.PaymentTotalsGrid.ToggleTextAlignment();
        }

        protected void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            // Hook to notify bindings for DoneButtonEnabled when field text changes
            ViewModel.OnPropertyChanged("DoneButtonEnabled");
        }

        public static AddPaymentPage Resolve(IUnityContainer container, PaymentsViewModel paymentsViewModel, string jobDbId, bool adHoc = false)
        {
            // The container builds up the view model first, then resolves the page with it. The
            // override name "viewModel" must match the constructor's parameter name.
            var viewModel = container.BuildUp(new AddPaymentViewModel(paymentsViewModel, jobDbId, adHoc));
            return container.Resolve<AddPaymentPage>(new ParameterOverride("viewModel", viewModel));
        }

        private FormTextEntryField SetScannable(FormTextEntryField field)
        {
            // Every scannable field is listed. Focus tracking is added only when there is no
            // physical scanner, and in that case OnFieldTextChanged is assigned, replacing the
            // OnTextChanged handler set in the field's initializer.
            ScannableEntryFields.Add(field);

            if (!HasPhysicalScanner)
            {
                field.OnFieldFocused = (s, e) => { LastFocused = field; };
                field.OnFieldTextChanged = (s, e) => { LastFocused = null; };
            }

            return field;
        }

        protected override void HandleBarcode(GARVEVEX.Foundation.Scanning.Models.BarcodeResult result)
        {
            if (result.Success && !string.IsNullOrEmpty(result.Barcode?.Trim()))
            {
                // Picks the target field in this order: the scannable field holding a focused
                // child, then LastFocused, then the first scannable field that is visible and
                // empty. For example, with nothing focused and LastFocused null, a scan fills the
                // ad hoc job field if it is visible and empty, otherwise the check number field,
                // and so on.
                var field = ScannableEntryFields.FirstOrDefault(x => x.GetAllChildren().Any(ch => ch.IsFocused)) ?? LastFocused ??
                           ScannableEntryFields.FirstOrDefault(x => string.IsNullOrEmpty(x.FieldText) && x.IsVisible);
                if (field != null)
                {
                    field.FieldText = result.Barcode;
                    PlatformSpecificService.GoodBeep();
                    return;
                }
            }

            // Reached for a failed or blank scan, and when no field qualifies.
            PlatformSpecificService.BadBeep();
        }
    }
}
