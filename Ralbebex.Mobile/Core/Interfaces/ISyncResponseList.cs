/*
 * Declares a single read-only HasData flag for a response list to expose.
 */
namespace Ralbebex.Mobile.Core.Interfaces
{
    public interface ISyncResponseList
    {
        bool HasData { get; }
    }
}
