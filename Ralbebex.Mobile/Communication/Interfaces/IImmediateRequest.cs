/*
 * Extends IRequest with a flag telling whether the request should be sent immediately.
 */
namespace Ralbebex.Mobile.Communication.Interfaces
{
    public interface IImmediateRequest : IRequest
    {
        bool SendImmediately { get; }
    }
}
