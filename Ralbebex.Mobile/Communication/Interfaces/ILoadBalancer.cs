/*
 * Maps each Commands value to a server URL, a priority, a choice of whether to queue it, and an
 * HTTP method. ChangeUrlForCommand also returns a URL string, so callers get the changed address
 * from its return value.
 */
using Ralbebex.Mobile.Communication.Enums;
using System.Net.Http;

namespace Ralbebex.Mobile.Communication.Interfaces
{
    public interface ILoadBalancer
    {
        string GetServerUrlForCommand(Commands command);

        int GetPriorityForCommand(Commands command);

        string ChangeUrlForCommand(Commands command);

        bool QueueMessage(Commands command);

        HttpMethod GetHttpRequestMethod(Commands command);
    }
}
