/*
 * Filtered entry whose maximum length is looked up by key from the style service.
 */
using GARVEVEX.Foundation.Core.UnityExt;
using Ralbebex.Mobile.UiControls.Interfaces;
using GARVEVEX.Foundation.Ui.Controls.CSharpControls;

namespace Ralbebex.Mobile.Ui.UiElements
{
    public class RestrictedEntry: FilteredEntry
    {
        protected IStyleService StyleService
        {
            get
            {
                return Resolver.Resolve<IStyleService>();
            }
        }

        public string MaxLengthKey
        {
            set {
                MaxLength = StyleService.GetEntryMaxLength(value);
                // A result of zero or less lifts the limit to int.MaxValue, which leaves input
                // length effectively unrestricted.
                if (MaxLength <= 0)
                {
                    MaxLength = int.MaxValue;
                }
            }
        }
    }
}
