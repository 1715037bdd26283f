/*
 * A transparent, end-aligned button showing the Scan.png image, with a height the caller chooses
 * and a fixed width of 50.
 */
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.FieldData.Views
{
    class ScanButton : Button
    {
        public ScanButton(double height)
        {
            this.IsVisible = true;
            this.HeightRequest = height;
            this.ImageSource = "Scan.png";
            this.BackgroundColor = Color.Transparent;
            this.BorderColor = Color.Transparent;
            this.WidthRequest = 50;
            this.HorizontalOptions = LayoutOptions.End;

        }
    }
}
