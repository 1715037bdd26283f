/*
 * Shows a summary of the selected stop as an items, measures or pallets table beside a signature
 * pad, and lets the driver finish the stop from it. Launch resolves the page with its view model,
 * sets StopIsDone and pushes the page. The first OnAppearing loads data, binds it, builds the info
 * and button bars and prepares the pad and tab buttons. The Done button saves the signature,
 * checks authorized signers, asks for confirmation and passes the stop to StopUtil. authSignerName
 * is filled in by the pad's size handler and later read by the confirmation dialog.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.Utils;
using GARVEVEX.Foundation.Ui.Core.Interfaces;
using GARVEVEX.Foundation.Ui.Dialogs;
using Ralbebex.Mobile.Core.Interfaces.Models;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Ui.Core.Extensions;
using Ralbebex.Mobile.Ui.Helpers;
using Ralbebex.Mobile.Ui.UiElements;
using Ralbebex.Mobile.Ui.ViewModels;
using Ralbebex.Mobile.UiControls.CSharpControls;
using Ralbebex.Mobile.UiControls.Models;
using SignaturePad.Forms;
using Unity;
using Unity.Resolution;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Ralbebex.Mobile.Ui.Views.Xaml
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StopSummaryView : XamlViewBase
    {
        /// <summary>
        /// Returns true, and BindingContext is assigned in OnAppearing only after LoadData has run
        /// and StopIsDone has been copied to the view model.
        /// </summary>
        protected override bool SetBindingContextManually => true;

        /// <summary>
        /// Launch sets this after construction, before the page appears. It is read when the button
        /// bar is built on first appearance, so a later change does not add or remove buttons.
        /// </summary>
        public bool StopIsDone { get; set; }

        public ViewModels.StopSummaryViewModel ViewModel => (ViewModels.StopSummaryViewModel) base.XViewModel;

        /// <summary>
        /// None is the starting value of CurrentType, so the first OnButtonSelected(Items) call
        /// counts as a change and runs.
        /// </summary>
        protected enum StopSummaryType
        {
            None,
            Items,
            Pallets,
            Measures
        }

        private StopSummaryType CurrentType { get; set; }

        /// <summary>
        /// Set only in SignaturePad_SizeChanged, and only for stops that need an authorized signer.
        /// It picks the confirmation message and is passed as its data.
        /// </summary>
        private string authSignerName;

        /// <summary>
        /// Keeps the one-time setup in OnAppearing from running again when the page reappears, for
        /// example after a pushed page is popped.
        /// </summary>
        private bool firstTime = true;

        public StopSummaryView(ViewModels.StopSummaryViewModel viewModel) : base(viewModel)
        {
            InitializeComponent();
            Title = Localization.GetString("StopSummary_Title");

            // Every size change re-scales the strokes and redraws the address background to the
            // pad's new pixel size.
            SignaturePad.SizeChanged += SignaturePad_SizeChanged;
        }

        private void SignaturePad_SizeChanged(object sender, EventArgs e)
        {
            // Width and Height are not positive before layout has run, so nothing is scaled or
            // drawn until then.
            if (SignaturePad.Width > 0 && SignaturePad.Height > 0)
            {
                // convert measurements from device indepdendent units to pixels
                var screenDPI = Resolver.Resolve<IDeviceInfo>().ScreenDPI;
                // The size is multiplied by ScreenDPI, so a 300 x 150 pad with ScreenDPI 2 gives a
                // 600 x 300 target.
                var width  = SignaturePad.Width * screenDPI;
                var height = SignaturePad.Height * screenDPI;

                // Strokes are fitted to the new size so a signature stays in view when the pad is
                // resized, for example on rotation.
                if (!SignaturePad.IsBlank)
                {
                    // center and scale any existing signature
                    SignaturePad.Strokes = SignaturePadUtil.CenterAndScaleStrokes(
                        SignaturePad.Strokes, (float) width, (float) height);
                }

                // build drawn stop address text to use for signature background
                var stop       = Resolver.Resolve<IRoute>().SelectedStop;
                // Read from the route's selected stop on each size change, not from the view
                // model's Stop.
                if (stop.AuthSignerRequired)
                    authSignerName = StopUtil.AuthSignerContactName(stop.Signee)?.Trim();

                // The background text has one line each for the signer name (only when present),
                // the stop name, the street and the city.
                if (Config.SignatureCustomerEnabled)
                {
                    StringBuilder addressBuilder = new StringBuilder();
                    if (!string.IsNullOrEmpty(authSignerName))
                        addressBuilder.AppendLine(authSignerName);
                    addressBuilder.AppendLine(stop.StopName);
                    addressBuilder.AppendLine(StopUtil.BuildStopAddressStreet( stop, Localization));
                    addressBuilder.AppendLine(StopUtil.BuildStopAddressCity( stop, Localization));

                    // create background image
                    byte[] imgBytes = Resolver.Resolve<IPictureService>().ConvertTextToImage(
                        addressBuilder.ToString(), (int) width, (int) height, Formatter.GetColorHex("Signature_BackgroundTextColor"));

                    // apply background image
                    if (imgBytes?.Any() == true)
                    {
                        // The factory builds a new MemoryStream on each call, so the image can be
                        // reloaded from the same bytes.
                        SignaturePad.BackgroundImage = ImageSource.FromStream(() => new MemoryStream(imgBytes));
                    }
                }
            }
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            // Runs on every size allocation, so the view model's layout flag follows rotation.
            ViewModel.IsPortraitLayout = IsPortrait;
        }

        private UiElements.PageInfoBar BuildInfoBar()
        {
            return new UiElements.PageInfoBar
            {
                LeftLabelPath  = "LeftInfo",             
                RightLabelPath = "RightInfo",
            };
        }

        protected override PageButtonBar BuildButtonBar()
        {
            // When the stop is not done, only the base bar is returned, so Done, notes, review and
            // photo buttons are absent.
            var vm = base.BuildButtonBar();

            if (StopIsDone)
            {
                if (ViewModel.AllowSignatureBypass)
                {
                    vm.AddButton("StopSummary_BypassSignature",
                                 "NoSignature.png", OnSkipSignature);
                }

                vm.AddButton("ReasonPage_AddNote",
                             "FD_Add.png", ViewModel.AddNote);

                vm.AddButton("ItemList_ReviewItems",
                                "List.png", () =>
                                {
                                    Navigation.PushAsync<ItemListReviewPage>();
                                });

                // The photos button is offered only when at least one image per stop is allowed.
                if (Config.MaxImagesPerStop > 0)
                {
                    vm.AddButton("PageButtonBar_Photos", "Photos_PageTitle",
                                 "FD_Camera.png",
                                    () => PhotosView.Launch(Container, ViewModel.Stop.Items));
                }

                vm.AddDoneButton(OnDone);
            }

            return vm;
        }

        protected void OnSkipSignature()
        {
            Resolver.Resolve<StopUtil>().ShowBypassSignatureScreen(ViewModel.Stop);
        }

        /// <summary>
        /// Takes one of three paths. If the stop is not done, the page is popped. If a signature
        /// must be collected, it is saved, or an alert is shown when nothing is saved. Otherwise
        /// the user confirms and Complete2020Stop is called.
        /// </summary>
        protected async void OnDone()
        {
            if (!StopIsDone)
                await Navigation.PopAsync();
            else if (ViewModel.CollectSignatureWhenDone)
            {
                // False covers both an empty pad and a failed save, because SaveSignature logs
                // exceptions and returns false.
                if (await SaveSignature())
                {
                    SignatureCollected();
                }
                else
                {
                    // signature is empty
                    new AlertDialog
                    {
                        Title   = "SignaturePage_Heading",
                        Message = "SignaturePage_NotSignAlert"
                    }.Show();
                }
            }
            else
            {
                VerifyStopComplete(() => { Resolver.Resolve<StopUtil>().Complete2020Stop(ViewModel.Stop); });
            }
        }

        protected void SignatureCollected()
        {
            // When CheckAuthSigners returns true, the user confirms and StopUtil.CheckForStopEnd
            // runs with false. Otherwise a signee selection page is pushed on the main thread
            // instead of ending the stop.
            if (ViewModel.CheckAuthSigners())
            {
                VerifyStopComplete(async () =>
                {
                    await Resolver.Resolve<StopUtil>().CheckForStopEnd(ViewModel.Stop, false);
                });
            }
            else
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    // The selection view model is built up by the container so its dependencies
                    // are injected, then passed to the page's viewModel constructor parameter.
                    var viewModel =  Container.BuildUp(new SigneeSelectViewModel(null));
                    await Navigation.PushAsync(Container.Resolve<SigneeSelectPage>(new ParameterOverride("viewModel", viewModel)));
                });
            }
        }

        /// <summary>
        /// Renders the pad to a JPEG in its stroke and background colors, copies the stream into a
        /// byte array and hands the bytes to the view model. Returns true only when a non-empty
        /// image was saved.
        /// </summary>
        protected async Task<bool> SaveSignature()
        {
            var saved = false;
            try
            {
                using (var imgStream = await SignaturePad.GetImageStreamAsync(SignatureImageFormat.Jpeg,
                    SignaturePad.StrokeColor, SignaturePad.BackgroundColor, true, true))
                {
                    // A null stream or an empty one counts as no signature, and saved stays false.
                    if ((imgStream?.Length ?? 0) > 0)
                    {
                        using (var MemStream = new MemoryStream())
                        {
                            imgStream.CopyTo(MemStream);
                            ViewModel.SaveSignature(MemStream.ToArray());
                            saved = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure in rendering, copying or saving is logged and reported as false
                // rather than thrown to OnDone.
                Logger.Error(ex, "SaveSignature exception");
            }

            return saved;
        }

        /// <summary>
        /// Uses the auth-signer message key whenever a signer name is known. The caller's action is
        /// handed to the dialog as OnOk.
        /// </summary>
        protected void VerifyStopComplete(Action onOk)
        {
            new YesNoDialog
            {
                Message     = string.IsNullOrEmpty(authSignerName)
                    ? "StopSummary_VerifyStopComplete"
                    : "StopSummary_VerifyStopCompleteForAuthSigner",
                MessageData = authSignerName,
                OnOk        = onOk
            }.Show();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Setup runs once per page instance. The toolbar check below runs on every appearance.
            if (firstTime)
            {
                firstTime = false;
                // The busy flag is set around data loading and control setup and cleared when they
                // finish.
                ViewModel.SetBusy(true);

                ViewModel.LoadData();
                // Set before BindingContext is assigned and before BuildButtonBar reads
                // StopIsDone.
                ViewModel.StopIsDone = StopIsDone;

                BindingContext = ViewModel;

                // The info bar is added before the button bar, which sets their order in
                // InfoStack.
                InfoStack.Children.Add(BuildInfoBar());
                InfoStack.Children.Add(BuildButtonBar());

                ConfigureSignaturePad();

                IntializeButtons();

                ViewModel.SetBusy(false);
            }

            if (Config.DisplayTimeAtStop)
            {
                CreateToolbar();
            }
        }

        private void ConfigureSignaturePad()
        {
            // A dynamic resource is used so the background follows later changes to
            // SignatureBackgroundColor, while the other colors are read only once.
            SignaturePad.SetDynamicResource(BackgroundColorProperty, "SignatureBackgroundColor");
            SignaturePad.StrokeColor = SignaturePad.SignatureLineColor = ApplicationColorExtensions.GetResourceColor(XScannableView.App, "SignatureStrokeColor");
            SignaturePad.CaptionTextColor      = SignaturePad.PromptTextColor = SignaturePad.ClearTextColor = ApplicationColorExtensions.GetResourceColor(XScannableView.App, "SignatureTextColor");
            SignaturePad.CaptionText    = Localization.GetString("SignaturePage_Promt");
            SignaturePad.ClearLabel.Text = Localization.GetString("SignaturePage_Clear");
            // The prompt is cleared and the localized caption is shown instead.
            SignaturePad.PromptText = string.Empty;
            SignaturePad.StrokeWidth    = (float) Config.SignatureStrokeWidth;
        }

        protected void IntializeButtons()
        {
            InitializeButton(ItemSummaryButton, StopSummaryType.Items, "StopSummary_ItemButtonLabel");
            InitializeButton(MeasureSummaryButton, StopSummaryType.Measures, "StopSummary_MeasureButtonLabel");

            // When pallet summaries are disabled, the pallet button is hidden and never gets a
            // command.
            if (ViewModel.PalletSummaryEnabled)
            {
                InitializeButton(PalletSummaryButton, StopSummaryType.Pallets, "StopSummary_PalletButtonLabel");
            }
            else
            {
                PalletSummaryButton.IsVisible = false;
            }

            // Because CurrentType starts as None, this selects the Items tab, highlights its
            // button and loads the item summary.
            OnButtonSelected(StopSummaryType.Items);
        }

        protected void InitializeButton(Button button, StopSummaryType type, string labelRscId)
        {
            button.Text            = Localization.GetString(labelRscId);
            // The lambda captures this button's type, so each button selects its own summary.
            button.Command         = new Command(()=>OnButtonSelected(type));
            button.CornerRadius    = 0;
            button.BorderWidth     = 2;
            button.HeightRequest   = 40;
        
            button.HorizontalOptions = LayoutOptions.FillAndExpand;
        }

        protected void UpdateButton(Button button, StopSummaryType type)
        {
            // The selected tab is drawn dark gray with white bold text, and the others light gray
            // with black text.
            if (type == this.CurrentType)
            {
                button.BackgroundColor = Color.DarkGray;
                button.TextColor       = Color.White;
                button.FontAttributes  = FontAttributes.Bold;
                button.BorderColor     = Color.Black;
            }
            else
            {
                button.BackgroundColor = Color.LightGray;
                button.TextColor       = Color.Black;
                button.FontAttributes  = FontAttributes.None;
                button.BorderColor     = Color.DarkGray;
            }
        }

        protected void OnButtonSelected(StopSummaryType type)
        {
            // Selecting the tab that is already shown does nothing, so the summary is not
            // reloaded.
            if (CurrentType != type)
            {
                CurrentType = type;
                UpdateButton(ItemSummaryButton,    StopSummaryType.Items);
                UpdateButton(MeasureSummaryButton, StopSummaryType.Measures);
                if (ViewModel.PalletSummaryEnabled)
                {
                    UpdateButton(PalletSummaryButton,  StopSummaryType.Pallets);
                }

                switch (type)
                {
                    case StopSummaryType.Items:
                        ViewModel.ShowItemSummary();
                        SetTableVisibility(true);
                        break;
                    case StopSummaryType.Measures:
                        ViewModel.ShowMeasureSummary();
                        // The table is shown only when the just-loaded summary has rows. The items
                        // summary always shows the table.
                        SetTableVisibility(ViewModel.Items.Count > 0);
                        break;
                    case StopSummaryType.Pallets:
                        ViewModel.ShowPalletSummary();
                        SetTableVisibility(ViewModel.Items.Count > 0);
                        break;
                }
            }
        }

        /// <summary>
        /// Shows either the table or the no-data section, never both.
        /// </summary>
        private void SetTableVisibility(bool showTable)
        {
            SummaryTableSection.IsVisible = showTable;
            NoDataSection.IsVisible = !showTable;

            if (!showTable)
            {
                // Any type other than Measures falls through to the pallet message. Items never
                // gets here because it always passes true.
                if (CurrentType == StopSummaryType.Measures)
                {
                    NoDataMessage.Text = GetWrappedString("StopSummary_NoMeasures");
                }
                else
                {
                    NoDataMessage.Text = GetWrappedString("StopSummary_NoPallets");
                }
            }
        }

        /// <summary>
        /// Breaks localized strings longer than 30 characters into two lines. The break goes at the
        /// first space at or after the middle. For example, a 40-character string has its first
        /// space from index 20 onward replaced by a newline. Strings with no space past the middle
        /// are left as they are.
        /// </summary>
        private string GetWrappedString(string rscId)
        {
            string s = Localization.GetString(rscId);
            if (s.Length > 30)
            {
                // crude algorithm to try to make it a little easier to format without breaking words
                int point = s.Length / 2;
                int index = s.IndexOf(' ', point);
                if (index != -1)
                {
                    StringBuilder sb = new StringBuilder(s);
                    sb[index] = '\n';
                    s = sb.ToString();
                }
            }

            return s;
        }

        #region Static methods

        /// <summary>
        /// Resolves the page through the container with a freshly resolved StopSummaryViewModel,
        /// then pushes it. Pass false to get a read-only summary without the completion buttons.
        /// </summary>
        public static void Launch(bool stopIsDone = true)
        {
            var view = Resolver.Resolve<IUnityContainer>()
                        .Resolve<StopSummaryView>(new ParameterOverride("viewModel", Resolver.Resolve<ViewModels.StopSummaryViewModel>()));

            // Set before the push so the first OnAppearing sees the final value.
            view.StopIsDone = stopIsDone;
            Resolver.Resolve<IPageNavigation>().PushAsync(view);
        }

        #endregion
    }
}
