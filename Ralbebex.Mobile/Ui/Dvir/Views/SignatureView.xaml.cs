/*
 * Captures a handwritten signature through a resolved signature service, stores its bytes in the
 * view model and shows the stored image with buttons to sign again or accept. On appearing, the
 * view model loads its data; an unsigned state opens the signature pad at once, while a signed
 * state builds the page. The page is rebuilt after each capture and whenever the allocated size
 * changes, so its layout uses the latest ScreenHeight. Accepting needs IsSigned; otherwise an
 * alert is shown and the pad opens again.
 */
using Acr.XamForms.SignaturePad;
using GARVEVEX.Foundation.Ui.Controls.CSharpControls;
using System;
using System.IO;
using System.Threading.Tasks;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using Ralbebex.Mobile.Ui.Core.Extensions;
using Ralbebex.Mobile.Ui.Dvir.ViewModels;
using Ralbebex.Mobile.UiControls.CSharpControls;
using Ralbebex.Mobile.UiControls.Models;
using Ralbebex.Mobile.UiControls.XamlControls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Ralbebex.Mobile.Ui.Dvir.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SignatureView : DvscViewBase
    {
        public new SignatureViewModel ViewModel => (SignatureViewModel)XViewModel;
        public double ScreenHeight { get; set; }
        public double ScreenWidth { get; set; }

        /// <summary>
        /// Resolved once, when the view is created; RequestSignature treats a null service as
        /// unsupported and shows an alert instead of opening the pad.
        /// </summary>
        private ISignatureService SignatureService { get; } = Resolver.Resolve<ISignatureService>();

        public SignatureView(SignatureViewModel viewModel) : base(viewModel)
        {
            InitializeComponent();

            Title = Localization.GetString("PageTitle_Signature");
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();

            ViewModel.LoadData();

            // A stored signature skips the pad; otherwise the pad opens right away, and cancelling
            // it pops this page.
            if (ViewModel.IsSigned == false)
                await RequestSignature();
            else
                Content = BuildPage();
        }

        protected async Task RequestSignature()
        {
            if (SignatureService != null)
            {
                var result = await SignatureService.Request(App.CreateDefaultSignaturePadConfiguration("SignaturePage_AffidavitText"));

                if (result.Cancelled)
                    Navigation.PopAsyncOnMainThread();
                else
                {
                    // The captured stream is copied into a byte array so the view model receives
                    // plain bytes rather than the service's stream.
                    using (var ms = new MemoryStream())
                    {
                        var stream = result.GetStream();
                        // Rewinding first makes CopyTo start from the beginning of the image, even
                        // if the stream was left at its end.
                        stream.Position = 0;
                        stream.CopyTo(ms);

                        var bytes = ms.ToArray();

                        ViewModel.AddSignature(bytes);
                    }

                    // Rebuilt so the new image and the signed-state buttons appear.
                    Content = BuildPage();
                }
            }
            else
                ViewModel.AlertDialog.Alert("PageTitle_Signature", "SignaturePage_NotSupported");
        }

        StackLayout BuildPage()
        {
            // Half of the last allocated height, e.g. 800 gives 400; it stays 0 until
            // OnSizeAllocated has run.
            var heightImage = ScreenHeight * 0.5;

            var buttonToolBar = new StackLayout()
            {
                Orientation = StackOrientation.Vertical,
                Spacing = 0,
                VerticalOptions = LayoutOptions.EndAndExpand,
            };

            buttonToolBar.Children.Add(GetListSeparator());
            buttonToolBar.Children.Add(BuildButtonBar());

            var buttonTabBarHeight = buttonToolBar.Height;

            // In portrait the image gets the full half height; in other orientations the toolbar's
            // Height is subtracted from it.
            Image signatureImage = new Image()
            {
                BackgroundColor = Color.White,
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HeightRequest = IsPortrait ? heightImage : heightImage - buttonTabBarHeight,
                InputTransparent = true,
                IsOpaque = true,
                IsVisible = true
            };

            // Both bindings resolve against the inherited BindingContext, so the image stays
            // hidden until the view model reports IsSigned.
            signatureImage.SetBinding(Image.SourceProperty, "SignatureSource");
            signatureImage.SetBinding(Image.IsVisibleProperty, "IsSigned");

            var stackMain = new StackLayout()
            {
                BackgroundColor = Color.White,
                Children =
                {
                    new StackLayout()
                    {
                        Orientation = StackOrientation.Vertical,
                        Spacing = 0,
                        VerticalOptions = LayoutOptions.CenterAndExpand,
                        Padding = new Thickness (20, 10, 20, 10),
                        Children =
                        {
                            signatureImage
                        }
                    },
                    buttonToolBar
                }
            };

            return stackMain;
        }

        protected ButtonBar BuildButtonBar()
        {
            var buttonBar = new PageButtonBar()
            {
                BackgroundColor = App.GetResourceColor("ButtonBarBackgroundColor")
            };

            // Both sign buttons reopen the pad; the trailing "IsSigned" and "NotSigned" names tie
            // the change and first-sign captions to opposite signed states.
            buttonBar.AddButton("SignaturePage_ChangeSign", "FD_Sign.png"
                    , async () => await RequestSignature()
                    , "IsSigned"
            );

            buttonBar.AddButton("SignaturePage_Sign", "FD_Sign.png"
                , async () => await RequestSignature()
                , "NotSigned"
            );

            // No state name is passed, so accept is added without one and handles the unsigned
            // case itself.
            buttonBar.AddButton("SignaturePage_AcceptSignature", "ic_action_accept.png"
                , AcceptSignature
            );

            return buttonBar;
        }

        protected void AcceptSignature()
        {
            if (ViewModel.IsSigned)
            {
                // The view model stores the acceptance first; the callback is optional and skipped
                // when null.
                ViewModel.AcceptSignature();

                ViewModel.AcceptUserSignature?.Invoke();
            }
            else
            {
                ViewModel.AlertDialog.Alert("PageTitle_Signature", "SignaturePage_NotSignAlert");
                // The returned task is not awaited, so this method returns while the pad is still
                // open.
                RequestSignature();
            }
        }

        protected BoxView GetListSeparator() => new XSeparator();

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            // Rebuilding only on a real size change keeps equal repeated allocations cheap, while
            // a rotation updates the image height.
            if (ScreenWidth != width || ScreenHeight != height)
            {
                ScreenHeight = height;
                ScreenWidth = width;

                Content = BuildPage();
            }
        }
    }
}
