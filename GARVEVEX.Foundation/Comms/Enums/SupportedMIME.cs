/*
 * Content types the comms code can use. Extensions.GetMimeType maps each one to its MIME string.
 */
namespace GARVEVEX.Foundation.Comms.Enums
{
    public enum SupportedMIME
    {
        ApplicationXml,
        ApplicationJson
    }
}
