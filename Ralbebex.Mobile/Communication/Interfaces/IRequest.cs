/*
 * Every request exposes its command name as the Cmd string.
 */
namespace Ralbebex.Mobile.Communication.Interfaces
{
    public interface IRequest
    {
        string Cmd { get; }
    }
}
