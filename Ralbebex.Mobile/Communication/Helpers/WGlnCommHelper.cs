/*
 * Serializes request bodies and checks wireless replies. ProcessResponseBody deserializes a body
 * into the expected response type and passes it to IsValidResponse. IsValidResponse requires the
 * reply's Type to equal the command's number and its Res to be "0" or "9".
 */
using System;
using System.Xml.Serialization;

using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.Xml;

using Ralbebex.Mobile.Communication.Enums;
using Ralbebex.Mobile.Communication.Interfaces;

namespace Ralbebex.Mobile.Communication.Helpers
{
	public static class WGlnCommHelper
	{
		/// <summary>
		/// Precomputed as "0", "1" and "9" for string comparison with Res.
		/// </summary>
		public static readonly string RESP_OK = ((int)WirelessResponseCodes.OK).ToString();
		public static readonly string RESP_NOT_OK = ((int)WirelessResponseCodes.NOT_OK).ToString();
		public static readonly string RESP_OK_MSG_ATTACHED = ((int)WirelessResponseCodes.MSG_ATTACHED).ToString();

		public static string SerializeBody(Type type, IRequest request)
		{
			return Serializer.Serialize(type, request);
		}

		public static string SerializeBody<W>(this W request)
		{
			return Serializer.Serialize<W>(request);
		}

		public static bool ProcessResponseBody<W>(string responseBody, Commands command) where W : IResponse
		{
            try
            {
                var response = Serializer.Deserialize<W>(responseBody);
                return IsValidResponse(response, command);
            }
            catch (Exception exc)
            {
                // Any deserialization failure is logged, if a logger resolves, and reported as
                // false rather than thrown.
                Logger?.Error(exc, "Error processing response");
                return false;
            }
		}

		public static bool IsValidResponse(IResponse response, Commands command)
		{
			// For VerifyPhoneNumber, a reply needs Type "58" and Res "0" or "9". A null response
			// gives false.
			return (response != null) &&
                   (response.Type == command.ToIntString()) &&
                   (response.Res == RESP_OK || response.Res == RESP_OK_MSG_ATTACHED);
		}

        /// <summary>
        /// Resolved again on every access.
        /// </summary>
        private static ILoggerService Logger => Resolver.Resolve<ILoggerService>();
	}
}
