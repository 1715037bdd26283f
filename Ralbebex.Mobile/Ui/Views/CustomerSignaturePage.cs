/*
 * Captures a customer signature. A wrapper page asks for confirmation on back navigation and, if
 * the user confirms, discards the signature through the hosted page's view model. Each time the
 * hosted page appears, it rebuilds its layout, loads its data, and opens the signature pad if
 * nothing is signed yet. A captured signature is stored as bytes in the view model. A signed page
 * can be accepted, which pushes a signee selection page; cancelling the pad leaves the signature
 * flow.
 */
using System;
using System.IO;
using Acr.XamForms.SignaturePad;
using Ralbebex.Mobile.Core.Interfaces.Models;
using Ralbebex.Mobile.Ui.Core.Extensions;
using Ralbebex.Mobile.Ui.UiElements;
using Ralbebex.Mobile.Ui.ViewModels;
using Ralbebex.Mobile.UiControls.CSharpControls;
using Ralbebex.Mobile.UiControls.Models;
using Ralbebex.Mobile.UiControls.XamlControls;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Ui.Core.Utils;
using GARVEVEX.Foundation.Ui.Dialogs;
using Unity;
using Xamarin.Forms;
using GARVEVEX.Foundation.Core.Interfaces;

namespace Ralbebex.Mobile.Ui.Views
{
	public class CustomerSignaturePage : TurnstylePage<CustomerSignatureImplPage>
	{

		/// <summary>
		/// Chains to the parameterless constructor so the back-navigation confirmation and discard
		/// handler are set up, then stores the view model for the hosted page.
		/// </summary>
		public CustomerSignaturePage(MlxViewModel viewModel): this()
		{
			TargetPageViewModel = viewModel;
		}

		public CustomerSignaturePage()
		{
			ConfirmationMessage = "SignaturePage_DiscardSignatureWarning";
			OnBackOk = DiscardSignature;
		}

		protected void DiscardSignature()
		{
			// The hosted page may not exist yet. In that case there is nothing to discard.
			if (TargetPage != null)
			{
				TargetPage.ViewModel.DiscardSignature();
			}
		}
	}

	public class CustomerSignatureImplPage : MlxViewBase
	{
		/// <summary>
		/// Resolved on the first signature request and then reused.
		/// </summary>
		private ISignatureService SignatureService;
		private Image _signatureImage;
		private VerticalStackLayout _buttonPart;

		public CustomerSignatureViewModel ViewModel
		{
			get { return (CustomerSignatureViewModel) XViewModel; }
		}

		public CustomerSignatureImplPage(CustomerSignatureViewModel viewModel) : base(viewModel)
		{
			// The title is chosen once, at construction, by whether the view model carries an ad
			// hoc payment.
			Title = ViewModel.AdHocPayment != null ? Localization.GetString("SignaturePage_HeadingForAdHocPayment") : Localization.GetString("SignaturePage_Heading");
		}

		protected override void OnAppearing()
		{
			base.OnAppearing();

			// Rebuilding on every appearance replaces _signatureImage and _buttonPart with new
			// controls.
			Content = InitializePage();

			ViewModel.LoadData();

			// The pad opens automatically only when nothing is signed. Returning to a page that
			// already has a signature does not reopen it.
			if (!ViewModel.IsSigned)
			{
				RequestSignature();
			}
		}

		protected override void OnSizeAllocated(double width, double height)
		{
			base.OnSizeAllocated (width, height);
			// In landscape, the image height becomes half the device screen width. In portrait it
			// keeps the half-screen-height request set in InitializePage.
			if (!IsPortrait && _signatureImage != null)
			{
				var deviceInfo = Container.Resolve<IDeviceInfo>();
				_signatureImage.HeightRequest = deviceInfo.ScreenWidth * 0.5;
			}
		}

		protected async void RequestSignature()
		{
			if (SignatureService == null)
			{
				SignatureService = Resolver.Resolve<ISignatureService>();

				// If no signature service can be resolved, the user gets a not-supported alert and
				// no request is made. The next call tries to resolve the service again.
				if (SignatureService == null)
				{
					var alertDialog = new AlertDialog();
					alertDialog.Title = "SignaturePage_Heading";
					alertDialog.Message = "SignaturePage_NotSupported";
					alertDialog.Show();
					return;
				}
			}

			var request = XScannableView.App.CreateDefaultSignaturePadConfiguration("SignaturePage_Promt");

			if (Config.SignatureCustomerEnabled)
			{
				request.SignatureBackgroundText = ViewModel.GetCustomerInfo();
			}
			
			var result = await SignatureService.Request(request);

			// Cancelling removes the TurnstylePage<CustomerSignatureImplPage> wrapper from the
			// navigation stack and also pops this page.
			if (result.Cancelled)
			{
				Navigation.RemovePage<TurnstylePage<CustomerSignatureImplPage>>();
				Navigation.PopAsyncOnMainThread();
			}
			else
			{
				using (var ms = new MemoryStream())
				{
					var image = result.GetStream();
					// The stream is rewound first, so the whole image is copied even if something
					// already read from it.
					image.Position = 0;
					image.CopyTo(ms);
					byte[] imageBytes = ms.ToArray();

					ViewModel.AddSignature(imageBytes);
				}

				Timer.OneShot(1000, () =>
				{
					// Workaround:
					// SignaturePad-library assumes that the signature will be immediately available after
					// returning from SignaturePage.PopModalAsync(), but on Android this is not the case so
					// the signature image is not immediately updated. Need to fire property changed notification
					// manually to update the image; delay of 1 second is necessary even though we are on the main loop.
					// Hopefully the underlying issue will be resolved in Xamarin Forms in a future release. 
					OnPropertyChanged("SignatureSource");
				});
			}
		}

		private VerticalStackLayout InitializePage()
		{
			// This is the results part of the page
			_buttonPart = new VerticalStackLayout()
			{
				VerticalOptions = LayoutOptions.EndAndExpand,
				Children = { GetListSeparator(), BuildButtonBar() }
			};

			// This is the global container, it is the only view that is displayed
			var container = new VerticalStackLayout
			{
				Children =
				{
					new VerticalStackLayout
					{
						VerticalOptions = LayoutOptions.CenterAndExpand,
						Padding = new Thickness(20, 10, 20, 10),
						Children = { (_signatureImage = new Image
							{
								HeightRequest = Resolver.Resolve<IDeviceInfo>().ScreenHeight * 0.5,
								VerticalOptions = LayoutOptions.CenterAndExpand,
								HorizontalOptions = LayoutOptions.Fill,
								InputTransparent = true,
								IsOpaque = true, 
								IsVisible = true
							})}
					},
					_buttonPart
				}
			};

			//Zuweisung, nachdem _signtureImage niemals null sein kann
			_signatureImage.SetBinding(Image.SourceProperty, nameof(ViewModel.SignatureSource));

			// The image is shown only while the view model reports a signature.
			_signatureImage.SetBinding(VisualElement.IsVisibleProperty, nameof(ViewModel.IsSigned));

			return container;
		}

		protected override PageButtonBar BuildButtonBar()
		{
			var buttonBar = base.BuildButtonBar();
			// Both signing buttons run RequestSignature. They differ only in their text and in the
			// view model property that controls their visibility.
			buttonBar.AddButton(text: "SignaturePage_ChangeSign", image: "FD_Sign.png", click: RequestSignature, visiblePath: nameof(ViewModel.IsSigned));
			buttonBar.AddButton(text: "SignaturePage_Sign", image: "FD_Sign.png", click: RequestSignature, visiblePath: nameof(ViewModel.NotSigned));
			buttonBar.AddButton(text: "ReasonPage_AddNote", image: "FD_Add.png", click: ViewModel.AddNote, visiblePath: nameof(ViewModel.AddNoteVisible));
			buttonBar.AddButton(text: "SignaturePage_AcceptSignature", image: "ic_action_accept.png", click: AcceptSignature);
			return buttonBar;
		}

		protected void AcceptSignature()
		{
			// Accepting without a signature shows an alert, and its OK button opens the signature
			// pad again.
			if (ViewModel.IsSigned)
			{
				ViewModel.AcceptSignature();

				//Signature accepted, show next page
				Device.BeginInvokeOnMainThread(async () =>
				{
					// The container builds up the new view model, then passes it to the
					// SigneeSelectPage constructor as the "viewModel" override.
					var signeeViewModel = Container.BuildUp(new SigneeSelectViewModel(ViewModel.AdHocPayment));
					await Navigation.PushAsync(Container.Resolve<SigneeSelectPage>(new Unity.Resolution.ParameterOverride("viewModel", signeeViewModel)));
				});
			}
			else
			{
				var dlg = new AlertDialog();
				dlg.Title = "SignaturePage_Heading";
				dlg.Message = "SignaturePage_NotSignAlert";
				dlg.OnOk = () =>
				{
					RequestSignature();
				};
				dlg.Show();
			}
		}

		protected BoxView GetListSeparator()
		{
			return new XSectionSeparator();
		}
	}
}
