/*
 * A CustomEntry subclass with no added behaviour; both constructors forward to the base, so
 * length, character and keyboard handling are inherited unchanged.
 */
using Ralbebex.Mobile.Ui.FieldData.ViewModels;
using Unity;
using Ralbebex.Mobile.Core.Interfaces;
using Unity.Resolution;
using Xamarin.Forms;
using GARVEVEX.Foundation.Ui.Controls.Utilities;

namespace Ralbebex.Mobile.Ui.FieldData.Views
{
    public class CustomScanEntry : CustomEntry
    {
        public CustomScanEntry(IUnityContainer container)
        : base(container) { }

        public CustomScanEntry(IUnityContainer container, FormFieldViewModel field)
        : base(container, field) { }
    }
}
