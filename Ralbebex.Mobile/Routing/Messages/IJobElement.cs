/*
 * Exposes a job's name and id, both read-only.
 */
namespace Ralbebex.Mobile.Routing.Messages
{
    public interface IJobElement
    {
        string JobName { get; }

        string JobId { get; }
    }
}
