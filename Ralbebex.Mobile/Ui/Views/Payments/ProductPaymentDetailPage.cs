/*
 * Payment detail page that shows the job name and the product table of one product, closed by a
 * Done button. Resolve builds the view model from the parent payments view model, fills in the
 * product and job name, and resolves the page with that view model.
 */
using Ralbebex.Mobile.Ui.UiElements;
using Ralbebex.Mobile.Ui.ViewModels.Payments;
using Ralbebex.Mobile.UiControls.CSharpControls;
using GARVEVEX.Foundation.Core.Interfaces;
using Unity;
using Xamarin.Forms;
using Ralbebex.Mobile.Routing.Payments.Processor;
using Unity.Resolution;

namespace Ralbebex.Mobile.Ui.Views.Payments {
	public class ProductPaymentDetailPage : PaymentsPageBase {
		/// <summary>
		/// This casts the base view model, so the page must be built with a
		/// ProductPaymentDetailViewModel.
		/// </summary>
		public ProductPaymentDetailViewModel ViewModel {  get { return (ProductPaymentDetailViewModel)XViewModel; } }
		protected ProductTableListItem SelectedItem { get; set; }

		public ProductPaymentDetailPage(ProductPaymentDetailViewModel viewModel) : base(viewModel) {
			Title = Localization.GetString("ProductPaymentDetail_Title");
			ViewModel.LoadData();
			Content = BuildContent();
		}

		protected override View BuildTopBlock() {
			return new HorizontalStackLayout {
				Spacing = 10,
				Padding = new Thickness(10, 5, 5, 10),
				Children = {
					new PaymentLabel("ProductPaymentDetail_Job_Label") { Text = Localization.GetString("PaymentAdd_Job"), FontAttributes = FontAttributes.Bold },
					new PaymentLabel("ProductPaymentDetail_Job") { Text = ViewModel.JobDisplayName }
				}
			};
		}

		protected override View BuildMiddleBlock() {
			return new ProductDetailList(this, ViewModel) { OnSelectedItem = OnSelectedItem };
		}

		/// <summary>
		/// An item of any other type clears the selection to null.
		/// </summary>
		protected void OnSelectedItem(object obj) {
			SelectedItem = obj as ProductTableListItem;
		}

		protected override PageButtonBar BuildButtonBar() {
			PageButtonBar btnBar = base.BuildButtonBar();
			btnBar.AddDoneButton(OnDone);
			return btnBar;
		}

		/// <summary>
		/// Navigation back is requested before the view model's OnDone runs.
		/// </summary>
		private void OnDone() {
			Navigation.PopAsyncOnMainThread();
			ViewModel.OnDone();
		}

		public static ProductPaymentDetailPage Resolve(IUnityContainer container, PaymentsViewModel paymentsViewModel, Product product, string jobDisplayName) {
			var viewModel = container.BuildUp(new ProductPaymentDetailViewModel(paymentsViewModel));
			viewModel.Product = product;
			viewModel.JobDisplayName = jobDisplayName;
			// The override name must match the constructor parameter viewModel, or the container
			// will not use this instance.
			return container.Resolve<ProductPaymentDetailPage>(new ParameterOverride("viewModel", viewModel));
		}
	}
}
