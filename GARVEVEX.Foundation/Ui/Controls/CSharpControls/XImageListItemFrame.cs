/*
 * Frame whose shadow is turned off at construction; nothing else differs.
 */
using Xamarin.Forms;

namespace GARVEVEX.Foundation.Ui.Controls.CSharpControls
{
    public class XImageListItemFrame : Frame
    {
        public XImageListItemFrame()
        {
            HasShadow = false;
        }
    }
}
