/*
 * A PLResponse subtype with no members beyond its constructor.
 */
namespace Ralbebex.Mobile.Communication.Perform.Link
{
    public class PLFinalizeResponse : PLResponse
    {
        public PLFinalizeResponse()
        {
        }
    }
}
