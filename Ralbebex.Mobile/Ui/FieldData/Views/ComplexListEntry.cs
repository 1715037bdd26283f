/*
 * A CustomScanEntry that adds a settable AddToListAction callback; both constructors pass the
 * container and the optional field view model straight to the base entry.
 */
using System;
using Ralbebex.Mobile.Ui.FieldData.ViewModels;
using Unity;
using Ralbebex.Mobile.Core.Interfaces;
using Unity.Resolution;
using Xamarin.Forms;
using GARVEVEX.Foundation.Ui.Controls.Utilities;

namespace Ralbebex.Mobile.Ui.FieldData.Views
{
    public class ComplexListEntry : CustomScanEntry
    {
        /// <summary>
        /// Defaults to an empty delegate, so it can be invoked without a null check; nothing in
        /// this class invokes it.
        /// </summary>
        public Action AddToListAction { get; set; } = () => { };

        public ComplexListEntry(IUnityContainer container)
        : base(container) { }

        public ComplexListEntry(IUnityContainer container, FormFieldViewModel field)
        : base(container, field) { }
    }
}
