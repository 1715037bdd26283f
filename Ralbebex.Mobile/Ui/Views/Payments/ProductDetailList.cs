/*
 * Lists a product table as four-column rows bound to ProductListItems: For, product, quantity and
 * amount. A subtotal, tax and total summary follows the rows. The heading row binds header texts
 * in bold, and the data rows share one automation id.
 */
using Ralbebex.Mobile.Ui.UiElements;
using Ralbebex.Mobile.Ui.ViewModels.Payments;
using GARVEVEX.Foundation.Core.Interfaces;
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.Views.Payments {
	public class ProductDetailList : PaymentScrollList {
		protected ProductTableViewModelBase ViewModel { get; set; }
		protected override string ListName { get { return "ProductDetail"; } }

		public ProductDetailList(PaymentsPageBase page, ProductTableViewModelBase viewModel) : base(page) {
			ViewModel = viewModel;
		}

		protected override string GetListSourcePath() {
			return "ProductListItems";
		}

		protected override StackLayout BuildRowLayoutForHeading() {
			return BuildRowLayout("ForHeader", "ProductHeader", "QtyHeader", "AmountHeader", isHeader: true);
		}

		protected override StackLayout GetRowLayoutForCell() {
			return BuildRowLayout("For", "Desc", "Qty", "AmountText");
		}

		protected StackLayout BuildRowLayout(string forPath, string productPath, string quantityPath, string amountPath, bool isHeader = false) {
			// The two left columns take width factors .10 and .35; quantity and amount are right
			// labels grouped into one right layout.
			PaymentListItemLabel forLabel = CreateLeftLabel(CreateId("For", isHeader), forPath, .10);
			PaymentListItemLabel productLabel = CreateLeftLabel(CreateId("Product", isHeader), productPath, .35);
			PaymentCurrencyLabel quantityLabel = CreateRightLabel(CreateId("Quantity", isHeader), quantityPath);
			PaymentCurrencyLabel amountLabel = CreateRightLabel(CreateId("Amount", isHeader), amountPath);
			if (isHeader) {
				forLabel.FontAttributes = FontAttributes.Bold;
				productLabel.FontAttributes = FontAttributes.Bold;
				quantityLabel.FontAttributes = FontAttributes.Bold;
				amountLabel.FontAttributes = FontAttributes.Bold;
			}
			// For stays at Start while the product layout expands, so extra row width goes to the
			// product column.
			var forLayout = new HorizontalStackLayout {
				VerticalOptions = LayoutOptions.Center,
				HorizontalOptions = LayoutOptions.Start,
				Children = { forLabel }
			};
			var productLayout = new HorizontalStackLayout {
				VerticalOptions = LayoutOptions.Center,
				HorizontalOptions = LayoutOptions.StartAndExpand,
				Children = { productLabel }
			};
			StackLayout rowView = BuildRowView(isHeader, forLayout, productLayout, BuildRightLayout(quantityLabel, amountLabel));
			if (!isHeader)
				rowView.AutomationId = "ProductDetail_Tier";
			return rowView;
		}

		/// <summary>
		/// Each summary line binds a label path and an amount path, for example SubtotalLabel and
		/// SubtotalText, under an id such as ProductDetail_Subtotal.
		/// </summary>
		protected override View CreateSummary() {
			return new VerticalStackLayout {
				Padding = new Thickness(5, 5, 10, 5),
				Children = {
					CreateSummaryLine("ProductDetail_Subtotal", "SubtotalLabel", "SubtotalText"),
					CreateSummaryLine("ProductDetail_Tax", "TaxLabel", "TaxText"),
					CreateSummaryLine("ProductDetail_Total", "TotalLabel", "TotalText")
				}
			};
		}

		protected HorizontalStackLayout CreateSummaryLine(string id, string labelPath, string amountPath) {
			// The bold label uses width factor 0.50 and sits beside its amount, which uses the
			// default width.
			var labelCtrl = CreateRightLabel(id + "_Label", labelPath, widthFactor: 0.50);
			labelCtrl.FontAttributes = FontAttributes.Bold;
			var amountCtrl = CreateRightLabel(id, amountPath);
			return BuildRightLayout(labelCtrl, amountCtrl);
		}
	}
}
