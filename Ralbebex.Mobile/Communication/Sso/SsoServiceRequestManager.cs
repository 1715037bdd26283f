/*
 * Base for SSO requests. A subclass supplies GetUrl; SendGlnRequest builds a GET for it, adds the
 * device Authorization header, sends it through the shared HttpClientManager and returns the body
 * text. It returns null when the network is down or anything throws. It returns the body whatever
 * the status code, so fault bodies reach the subclass parsers. ProcessGlnSoapError and
 * DeserializeUserProfile are the shared helpers those subclasses call on that string.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using GARVEVEX.Foundation.Comms.Models;
using GARVEVEX.Foundation.Core.Utils;
using GARVEVEX.Foundation.Core.Xml;
using GARVEVEX.Foundation.Comms.Models;
using Ralbebex.Mobile.Communication.Helpers;
using GARVEVEX.Foundation.Core.UnityExt;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Core.Models;
using GARVEVEX.Foundation.Core.Interfaces;

namespace Ralbebex.Mobile.Communication.Sso
{
	public abstract class SsoServiceRequestManager
	{
		public HttpClientManager HttpClientManager { get; set; }
		public abstract string GetUrl(string username);

		public async Task<string> SendGlnRequest(string username)
		{
			string respStr = null;
			try
			{
				if (IsNetworkConnected)
				{
					using (var request = BuildRequest(username))
					{
						SsoLogger.Info("HTTP request URL: " + request.RequestUri.GetBaseUrl());
						SsoLogger.Debug(string.Format("HTTP request: {0}", request.RequestUri));
						var response = await HttpClientManager.SendAsync(request);
						// The body is read without checking the status code; the status is only
						// logged.
						respStr = await response.Content.ReadAsStringAsync();
						SsoLogger.Info(string.Format("HTTP response code: {0}", response.StatusCode));
					}
				}
				else
				{
					SsoLogger.Warning("Network is not connected");
				}
			}
			catch (Exception ex)
			{
				SsoLogger.Error(ex, $"Send request error");
			}
			return respStr;
		}

		protected bool IsNetworkConnected => Resolver.Resolve<IPlatformService>().IsNetworkConnected;


		/// <summary>
		/// GetUrl runs here, so any subclass state it reads, such as an auth ticket, must be set
		/// before SendGlnRequest.
		/// </summary>
		protected HttpRequestMessage BuildRequest(string username)
		{
			var url = GetUrl(username);
			var request = new HttpRequestMessage(HttpMethod.Get, url);
			AddGlnHeader(request);
			return request;
		}

		protected void AddSslHeader(HttpRequestMessage request)
		{
			request.Headers.Authorization = new AuthenticationHeaderValue("xxxx", "yyyy");
		}

		/// <summary>
		/// The header value is "Device " plus base64 of the device ID, ":0" and a SHA-256 of
		/// "base64(deviceId:time);". For device "abc" the encoded text starts "abc:0". The time has
		/// minute precision, so the value changes once a minute.
		/// </summary>
		protected virtual void AddGlnHeader(HttpRequestMessage request)
		{
			var deviceId = Resolver.Resolve<IConfiguration>().DeviceInfo.DeviceId;
			var hash = Crypto.CalculateSHA256(string.Format("base64({0}:{1});", deviceId, DateTimeNow));
			var user_pass = deviceId + ":0"; // "0" represents the authentication method (0 means GLN secure secret)
			var authGln = Convert.ToBase64String(Encoding.UTF8.GetBytes(string.Format("{0}{1}", user_pass, hash)));
			request.Headers.Add("Authorization", "Device " + authGln);
		}

		/// <summary>
		/// Invariant culture keeps the digits and separators fixed whatever the device locale.
		/// </summary>
		protected string DateTimeNow => DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm", System.Globalization.CultureInfo.InvariantCulture); // Must be in UTC time!

		protected string GetServiceUrl(string handler)
		{
			// For example, handler SsoLogout.ashx gives
			// <SsoServiceUrl>/GlnSsoService/SsoLogout.ashx.
			var url =
				Resolver.Resolve<IConfiguration>().SsoServiceUrl
				+ @"/GlnSsoService/"
				+ handler;
			return url;
		}

		/// <summary>
		/// Returns the SOAP fault detail whenever one parses, valid or not; validity only decides
		/// what is logged. A valid fault is logged on its own; otherwise the original exception and
		/// the raw reply are logged. Null input returns null and logs nothing.
		/// </summary>
		protected GlnSoapDetail ProcessGlnSoapError(string respStr, Exception originalException)
		{
			GlnSoapDetail soapError = null;

			if (respStr != null)
			{
				try
				{
					var envelope = Serializer.Deserialize<GlnSoapEnvelope>(respStr);
					soapError = envelope?.Body?.Fault?.Detail;
					if (soapError != null && soapError.IsValid)
					{
						originalException = null; // no error log for GLN error. the error message will be in another log
						SsoLogger.Error("GLN error. " + soapError);
					}
				}
				catch (Exception ex)
				{
					SsoLogger.Debug(ex.Message);
				}

				if (originalException != null)
				{
					SsoLogger.Error(originalException, "GLN response error: " + originalException.Message);
					SsoLogger.Info("GLN response error message: " + respStr);
				}
			}

			return soapError;
		}

		protected SsoUserProfile DeserializeUserProfile(string respStr)
		{
			// A null or empty reply gives null. The profile constructor swallows XML errors
			// itself, so malformed XML still yields a profile with unset fields.
			if (!string.IsNullOrEmpty(respStr))
			{
				try
				{
					return new SsoUserProfile(respStr);
				}
				catch (Exception ex)
				{
					SsoLogger.Error(ex, ex.Message);
				}
			}
			return null;
		}
	}
}
