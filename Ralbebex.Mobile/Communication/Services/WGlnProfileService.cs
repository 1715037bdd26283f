/*
 * Sends profile requests to the server. Each public method builds a GetProfileRequest with one or
 * two Profile entries, logs their names and hands the request to the ICommunicator resolved at
 * send time. Every profile carries the same tStamp, which is never reassigned, so the server
 * always receives a 1970-01-01 timestamp. Only the locale request passes a Value; the others send
 * an empty one. If no ICommunicator resolves, the request is logged and then dropped without
 * error.
 */
using System;
using System.Linq;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.Utils;
using Ralbebex.Mobile.Communication.Constants;
using Ralbebex.Mobile.Communication.Enums;
using Ralbebex.Mobile.Communication.Interfaces;
using Ralbebex.Mobile.Communication.Messages;

namespace Ralbebex.Mobile.Communication.Services
{
    public class WGlnProfileService : IWGlnProfileService
    {
        private readonly PrefixLoggerProxy Logger = new PrefixLoggerProxy(typeof(WGlnProfileService));

        private DateTime tStamp = new DateTime(1970, 1, 1);

        #region Send Messages

        /// <summary>
        /// Assigning Type writes the enum name into TypeStr, which becomes the Name element. The
        /// timestamp is formatted by DateTimeUtil.ToString.
        /// </summary>
        private Profile CreateProfile(ProfileType type, DateTime tStampUTC, string value = "")
        {
            return new Profile
            {
                Type = type,
                TStamp = DateTimeUtil.ToString(tStampUTC),
                Value = value
            };
        }

        private GetProfileRequest CreateProfileRequest(params Profile[] profiles)
        {
            return new GetProfileRequest()
            {
                Profiles = profiles
            };
        }

        public void SendFDProfileRequest()
        {
            SendRequest(CreateProfileRequest(CreateProfile(ProfileType.FieldData, tStamp)));
        }

        public void SendSFPRofileRequest()
        {
            SendRequest(CreateProfileRequest(CreateProfile(ProfileType.SummaryForm, tStamp)));
        }

        /// <summary>
        /// Builds a two-profile request and passes it to SendRequest.
        /// </summary>
        public void SendFDandSFProfileRequest()
        {
            var request = CreateProfileRequest(
                CreateProfile(ProfileType.FieldData, tStamp),
                CreateProfile(ProfileType.SummaryForm, tStamp)
                );
            SendRequest(request);
        }

        public void SendLocaleRequest(string value)
        {
            SendRequest(CreateProfileRequest(CreateProfile(ProfileType.Locale, tStamp, value)));
        }

        public void SendWirelessPropertiesRequest()
        {
            SendRequest(CreateProfileRequest(CreateProfile(ProfileType.WirelessProperties, tStamp)));
        }

        private void SendRequest(GetProfileRequest request)
        {
            // Lists each profile's Name; a combined request, for example, logs FieldData,
            // SummaryForm.
            Logger.Information("Sending wGLN profile request: " + string.Join(", ", request.Profiles.Select(p => p.TypeStr)));

            Resolver.Resolve<ICommunicator>()?.SendMessage(request);
        }

        #endregion Send Messages
    }
}
