/*
 * An XButton subclass whose content is defined in its compiled XAML, which the constructor loads.
 */
using Xamarin.Forms.Xaml;

namespace Ralbebex.Mobile.Ui.Core.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class XSubmitButton : XButton
    {
        public XSubmitButton()
        {
            InitializeComponent();
        }
    }
}
