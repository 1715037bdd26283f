/*
 * Builds the right-aligned totals block of a payment page: a total line and a due or credit line,
 * each a prompt label beside a currency value. The grid's visibility is bound to TopBlockVisible,
 * and each line's enabled state is bound to TopBlockEnabled on the given view model.
 */
using Ralbebex.Mobile.Ui.ViewModels.Payments;
using GARVEVEX.Foundation.Ui.Controls.CSharpControls;
using GARVEVEX.Foundation.Ui.Core.Utils;
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.Views.Payments {
	public class PaymentTotalsGrid : SimpleGrid {
		public PaymentTotalsGrid(PaymentsViewModelBase viewModel, bool showCredit = false) {
			BindingContext = viewModel;
			string enablePath = nameof(PaymentsViewModelBase.TopBlockEnabled);
			string visiblePath = nameof(PaymentsViewModelBase.TopBlockVisible);
			string labelPath = showCredit ? "Payments_CreditLabel" : "Payments_DueLabel";

			HorizontalOptions = LayoutOptions.EndAndExpand;
			RowSpacing = 0;
			Padding = new Thickness(0, 0, 10, 0);
			this.SetBinding(IsVisibleProperty, visiblePath);
			AddCurrencyLine("Payment_TotalAmount", "Payments_TotalLabel", nameof(PaymentsViewModelBase.TotalAmount), enablePath);
			AddCurrencyLine("Payment_DueAmount", labelPath, nameof(PaymentsViewModelBase.DueAmount), enablePath);
		}

		public void AddCurrencyLine(string id, string label, string fieldPath, string isEnabledPath) {
			var labelCtrl = new PaymentPromptLabel(id + "_Label", label);
			// The value bound to fieldPath is sized at 0.28 of the screen width. Ids take the form
			// Payment_TotalAmount_Label for the label and Payment_TotalAmount for the value.
			var valueCtrl = new PaymentCurrencyLabel(id, fieldPath, .28);
			labelCtrl.SetBinding(IsEnabledProperty, isEnabledPath);
			valueCtrl.SetBinding(IsEnabledProperty, isEnabledPath);
			AddRow(labelCtrl, valueCtrl);
		}

		public void ToggleTextAlignment() {
			// Find children with an alignment other than Start and toggle their alignment to force them to move lower and higher
			Timer.OneShot(50, () => {
				foreach (View child in Children) {
					if (child is Label childLabel) {
						var currAlignment = childLabel.HorizontalTextAlignment;
						if (currAlignment != TextAlignment.Start) {
							childLabel.HorizontalTextAlignment = TextAlignment.Start;
							childLabel.HorizontalTextAlignment = currAlignment;
						}
					}
				}
			});
		}
	}
}
