/*
 * Tells whether a page implements ICustomDataPage; a null page counts as not one.
 */
using Ralbebex.Mobile.FieldData.Interfaces;
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.FieldData.Utils
{
    public class FdNavUtil
    {
        public static bool IsCustomDataPage(Page page)
        {
            return page != null && page is ICustomDataPage;
        }
    }
}
