/*
 * A spacer whose height comes from the style service key "SF_BlankLine_Height", with 20 passed
 * alongside it; the service is resolved again on every access.
 */
using Ralbebex.Mobile.Ui.Core.Views;
using Ralbebex.Mobile.Ui.Core.Extensions;
using GARVEVEX.Foundation.Core.UnityExt;
using Ralbebex.Mobile.UiControls.Constants;
using Ralbebex.Mobile.UiControls.Interfaces;
using Xamarin.Forms;

namespace Ralbebex.Mobile.UiControls.CSharpControls
{
	public class XBlankLine : XSpacer
    {
        protected static IStyleService StyleService { get { return Resolver.Resolve<IStyleService>(); } }

        public XBlankLine() : base(StyleService.GetSize("SF_BlankLine_Height", 20))
        {
        }
	}
}
