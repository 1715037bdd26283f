/*
 * Base view that hands its view model to MlxViewBase and remembers which entry field a derived
 * view last recorded as focused.
 */
using GARVEVEX.Foundation.Ui.Controls.XamlForms;
using Ralbebex.Mobile.Ui.ViewModels;

namespace Ralbebex.Mobile.Ui.Views
{
    public class XamlViewBase : MlxViewBase
    {
        protected XFormEntryField LastFocus { get; set; }

        public XamlViewBase(MlxViewModel viewModelBase) : base(viewModelBase)
        {
        }

        /// <summary>
        /// Replaces any earlier field; passing null clears the record.
        /// </summary>
        protected void SetLastFocus(XFormEntryField field)
        {
            LastFocus = field;
        }

    }
}
