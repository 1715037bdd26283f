/*
 * Serves as an empty base type so fields and loops can share one Elements list.
 */
namespace Ralbebex.Mobile.SummaryForms.Xml
{
    public class SummaryFormElement
    {
    }
}
