/*
 * Defines payment screen labels on a shared base that sets a medium font, vertical centering and
 * an automation id. Text labels look up localized text once at construction, while list item and
 * currency labels bind their text to a path. Prompt labels are bold, right-aligned text labels.
 */
using GARVEVEX.Foundation.Core.Interfaces;
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.Views.Payments {
	public class PaymentPromptLabel : PaymentTextLabel {
		public PaymentPromptLabel(string id, string text, bool bold = true) : base(id, text, bold) {
			HorizontalOptions = LayoutOptions.EndAndExpand;
			HorizontalTextAlignment = TextAlignment.End;
		}
	}

	public class PaymentTextLabel : PaymentLabel {
		public PaymentTextLabel(string id, string text, bool bold = false) : base(id) {
			HorizontalOptions = LayoutOptions.StartAndExpand;
			HorizontalTextAlignment = TextAlignment.Start;
			FontAttributes = bold ? FontAttributes.Bold : FontAttributes.None;
			Text = Localization.GetString(text, false);
		}
	}

	public class PaymentListItemLabel : PaymentLabel {
		public PaymentListItemLabel(string id, string textPath, bool bold = false) : base(id) {
			HorizontalOptions = LayoutOptions.StartAndExpand;
			HorizontalTextAlignment = TextAlignment.Start;
			FontAttributes = bold ? FontAttributes.Bold : FontAttributes.None;
			LineBreakMode = LineBreakMode.TailTruncation;
			this.SetBinding(Label.TextProperty, textPath);
		}
	}

	public class PaymentCurrencyLabel : PaymentLabel {
		public PaymentCurrencyLabel(string id, string textPath, double relativeWidth = 0.0) : base(id) {
			HorizontalOptions = LayoutOptions.EndAndExpand;
			HorizontalTextAlignment = TextAlignment.End;
			// Width is a fraction of ScreenWidth: 0.28 on a 1080-wide screen gives 302.4. The
			// default 0 leaves the width unset.
			if (relativeWidth > 0 && relativeWidth <= 100) {
				WidthRequest = relativeWidth * ScreenWidth;
			}
			this.SetBinding(Label.TextProperty, textPath);
		}
	}

	public class PaymentLabel : Label {
		/// <summary>
		/// These statics are shared by all payment labels. PaymentsPageBase sets them in its
		/// constructor and labels read them while being built, so they must be set before any label
		/// is created.
		/// </summary>
		public static int ScreenWidth { get; set; }
		public static ILocalizationService Localization { get; set; }

		public PaymentLabel(string id) {
			VerticalOptions = LayoutOptions.Center;
			FontAttributes = FontAttributes.None;
			FontSize = Device.GetNamedSize(NamedSize.Medium, this);
			AutomationId = id;
		}
	}
}
