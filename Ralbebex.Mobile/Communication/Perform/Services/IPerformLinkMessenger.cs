/*
 * Contract for posting a PLRequest together with data1 and data2, returning
 * PerformLinkResponseData.
 */
using Ralbebex.Mobile.Communication.Perform.Link;

namespace Ralbebex.Mobile.Communication.Perform.Services
{
    public interface IPerformLinkMessenger
    {
        PerformLinkResponseData PostRequest(string data1, string data2, PLRequest plRequest);
    }
}
