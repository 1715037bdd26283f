/*
 * Lists payment transactions as three-column rows bound to PaymentListItems: a label on the left,
 * and total and due amounts on the right. The heading row binds header texts in bold. Data rows
 * take the optional text and background colors and bind the label's font to the item's
 * PaymentType. No summary is shown.
 */
using Ralbebex.Mobile.Ui.Converters;
using Ralbebex.Mobile.Ui.UiElements;
using Ralbebex.Mobile.Ui.ViewModels.Payments;
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.Views.Payments {
	public class PaymentTransactionList : PaymentScrollList {
		protected PaymentsViewModel ViewModel { get; set; }
		protected override string ListName { get { return "PaymentTransaction"; } }
		/// <summary>
		/// Color.Default means no override. Both colors are read each time a row is built, so they
		/// apply only to rows built after they are set.
		/// </summary>
		public Color DataBackgroundColor { get; set; }
		public Color DataTextColor { get; set; }

		public PaymentTransactionList(PaymentsPageBase page, PaymentsViewModel viewModel) : base(page) {
			ViewModel = viewModel;
			DataBackgroundColor = Color.Default;
			DataTextColor = Color.Default;
		}

		protected override string GetListSourcePath() {
			return "PaymentListItems";
		}

		protected override View CreateSummary() {
			return null;
		}

		protected override StackLayout BuildRowLayoutForHeading() {
			return BuildRowLayout("TransactionHeader", "TotalHeader", "DueHeader", isHeader: true);
		}

		protected override StackLayout GetRowLayoutForCell() {
			return BuildRowLayout("Label", "Total", "Due");
		}

		private StackLayout BuildRowLayout(string labelPath, string totalPath, string duePath, bool isHeader = false) {
			PaymentListItemLabel itemLabel = CreateLeftLabel(CreateId("PaymentTransaction_Label", isHeader), labelPath, .40);
			PaymentCurrencyLabel totalLabel = CreateRightLabel(CreateId("PaymentTransaction_Total", isHeader), totalPath);
			PaymentCurrencyLabel dueLabel = CreateRightLabel(CreateId("PaymentTransaction_Due", isHeader), duePath);
			if (isHeader) {
				itemLabel.FontAttributes = FontAttributes.Bold;
				totalLabel.FontAttributes = FontAttributes.Bold;
				dueLabel.FontAttributes = FontAttributes.Bold;
			} else {
				if (DataTextColor != Color.Default) {
					itemLabel.TextColor = DataTextColor;
					totalLabel.TextColor = DataTextColor;
					dueLabel.TextColor = DataTextColor;
				}
				// A new converter is made for each row from the page's container; it maps each
				// item's PaymentType to the label's font attributes.
				var paymentTypeConverter = new PaymentTypeToFontAttributeConverter(Page.Container);
				itemLabel.SetBinding(Label.FontAttributesProperty, "PaymentType", converter: paymentTypeConverter);
			}
			var leftLayout = new HorizontalStackLayout {
				VerticalOptions = LayoutOptions.Center,
				HorizontalOptions = LayoutOptions.StartAndExpand,
				Children = { itemLabel }
			};
			StackLayout rowView = BuildRowView(isHeader, leftLayout, BuildRightLayout(totalLabel, dueLabel));
			if (!isHeader) {
				if (DataBackgroundColor != Color.Default) {
					rowView.BackgroundColor = DataBackgroundColor;
				}
				// Data rows share this automation id; the heading row has none set here.
				rowView.AutomationId = "PaymentTransaction_Tier";
			}
			return rowView;
		}
	}
}
