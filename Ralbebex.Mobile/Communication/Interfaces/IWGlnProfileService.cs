/*
 * Sends profile-related requests, including a locale request that takes its value as a string.
 */
using Ralbebex.Mobile.Core.Events;

namespace Ralbebex.Mobile.Communication.Interfaces
{
    public interface IWGlnProfileService
    {
        void SendFDandSFProfileRequest();
        void SendFDProfileRequest();
        void SendLocaleRequest(string value);
        void SendSFPRofileRequest();
        void SendWirelessPropertiesRequest();
    }
}
