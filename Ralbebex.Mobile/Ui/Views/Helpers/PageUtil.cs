/*
 * Builds two-column property rows of bold labels whose text is either bound or literal.
 */
using Ralbebex.Mobile.Ui.UiElements;
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.Views.Helpers {
	public class PageUtil {
		/// <summary>
		/// With bindable true, both strings are binding paths on the row's binding context; with
		/// false, they are shown as given. The property label fills the row, and the value label
		/// sits at its end.
		/// </summary>
		public static HorizontalStackLayout BuildRow(string property, string value, bool bindable = true) {
			return new HorizontalStackLayout {
				Padding = new Thickness(5, 0),
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				Children = {
					BuildLabel(property, LayoutOptions.FillAndExpand, bindable),
					BuildLabel(value, LayoutOptions.End, bindable)
				}
			};
		}

		public static Label BuildLabel(string text, LayoutOptions horizontal, bool bindable) {
			var label = new Label { FontAttributes = FontAttributes.Bold, HorizontalOptions = horizontal, VerticalOptions = LayoutOptions.CenterAndExpand };
			label.FontSize = Device.GetNamedSize(NamedSize.Medium, label);
			if (bindable) {
				label.SetBinding(Label.TextProperty, text);
			} else {
				label.Text = text;
			}
			return label;
		}
	}
}
