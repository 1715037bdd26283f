/*
 * A PLRequest subtype that adds no members beyond its parameterless constructor.
 */
namespace Ralbebex.Mobile.Communication.Perform.Link
{
    public class PLAdminRequest : PLRequest
    {
        public PLAdminRequest()
        {
        }
    }
}
