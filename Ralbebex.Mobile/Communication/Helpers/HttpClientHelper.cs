/*
 * HttpClientManager sends requests through an HttpClient built on a handler from the Resolver, and
 * keeps a pool of clients keyed by timeout. HttpClient refuses a Timeout change once it has sent a
 * request. So the first change is made in place, and later ones switch to a pooled client with
 * that timeout, or to a new one. SendAsync marks the timeout as fixed. HttpHeaderUtil sets Basic
 * or Bearer Authorization headers on a request.
 */
using System;
using System.Collections.Generic;

using System.Threading.Tasks;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;

using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.Utils;

namespace Ralbebex.Mobile.Communication.Helpers
{
	public class HttpClientManager
	{
		/// <summary>
		/// Set by every CreateHttpClient call, so AllowAutoRedirect acts on whichever handler was
		/// resolved last.
		/// </summary>
		public HttpClientHandler HttpClientHandler { get; private set; }

		protected HttpClient httpClient;
		protected Dictionary<TimeSpan, HttpClient> httpClientPool;
		/// <summary>
		/// Becomes true on the first timeout change or the first send. After that, every change
		/// goes through ChangeHttpClient.
		/// </summary>
		protected bool timeoutHasBeenSet;

		public PrefixLoggerProxy Logger
		{
			get;
		}

		public int TimeoutMsecs
		{
			// Truncated to whole milliseconds. A fresh HttpClient reports 100000.
			get => (int) httpClient.Timeout.TotalMilliseconds;
			set
			{
				var newTimeout = TimeSpan.FromMilliseconds(value);

				if (httpClient.Timeout != newTimeout)
				{
					// The first change is applied to the current client in place if no
					// request has been sent yet; later changes switch clients.
					if (!timeoutHasBeenSet)
					{
						httpClient.Timeout = newTimeout;
						timeoutHasBeenSet = true;
					}
					else
					{
						// Example: 30 s is first applied in place. A later 60 s files the 30 s
						// client in the pool and creates a 60 s client. Going back to 30 s reuses
						// the pooled client.
						ChangeHttpClient(newTimeout);
					}
				}
			}
		}

		protected bool disableKeepAlive;

		public HttpClientManager(string label, bool disableKeepAlive = false)
		{
			Logger = new PrefixLoggerProxy(label + " HttpClientManager");
			this.disableKeepAlive = disableKeepAlive;

            httpClientPool = new Dictionary<TimeSpan, HttpClient>();
			// Created here so httpClient is not null when TimeoutMsecs is read.
			httpClient = CreateHttpClient();
		}

		private HttpClientManager()
		{
		}

		private HttpClient CreateHttpClient()
		{
			Logger.Debug($"{nameof(CreateHttpClient)}");

			HttpClientHandler = Resolver.Resolve<HttpClientHandler>();

			if (HttpClientHandler == null)
			{
				// Thrown out of the constructor or the TimeoutMsecs setter when the Resolver
				// returns null.
				throw new System.IO.InvalidDataException($"{nameof(HttpClientHandler)} not defined");
			}

			var httpClient = new HttpClient(HttpClientHandler);

			if (disableKeepAlive)
			{
				Logger.Information("Disable HTTP keep-alive");
                // Adds "Connection: close" to every request sent from this client.
                httpClient.DefaultRequestHeaders.ConnectionClose = true;
			}

			return httpClient;
		}

		private void ChangeHttpClient(TimeSpan timeSpan)
		{
			Logger.Debug($"{nameof(CreateHttpClient)} -- timespan (secs): {timeSpan.TotalSeconds}");

            // The current client is filed under its own timeout first, so switching back later can
            // reuse it.
            httpClientPool[httpClient.Timeout] = httpClient;

			var existingHttpClient = default(HttpClient);
			if (httpClientPool.TryGetValue(timeSpan, out existingHttpClient))
			{
				httpClient = existingHttpClient;
			}
			else
			{
				httpClient = CreateHttpClient();
				// Allowed because the new client has not sent anything yet.
				httpClient.Timeout = timeSpan;
				httpClientPool[timeSpan] = httpClient;
			}
		}

		public Task<HttpResponseMessage> SendAsync(HttpRequestMessage request)
		{
			Logger.Debug($"{nameof(SendAsync)} -- timeout (secs): {httpClient.Timeout.TotalSeconds}");
			// From here on, TimeoutMsecs will not edit the client in place.
			timeoutHasBeenSet = true;
			return httpClient.SendAsync(request);
		}

		public bool AllowAutoRedirect
		{
			get => HttpClientHandler.AllowAutoRedirect;
			set => HttpClientHandler.AllowAutoRedirect = value;
		}
	}

	public static class HttpHeaderUtil
	{
		public static void AddBasicAuthHeader(this HttpRequestMessage request, string username, string password)
		{
			// For example, "a" and "b" become "a:b", encoded as "YTpi".
			string credentials = $"{username}:{password}";
			string externalId = Convert.ToBase64String(Encoding.UTF8.GetBytes(credentials));

			AddAuthHeader(request, "Basic", externalId);
		}

		public static void AddBearerAuthHeader(this HttpRequestMessage request, string token)
		{
			AddAuthHeader(request, "Bearer", token);
		}

		private static void AddAuthHeader(HttpRequestMessage request, string scheme, string token)
        {
            // Replaces any Authorization header already on the request.
            request.Headers.Authorization = new AuthenticationHeaderValue(scheme, token);
        }
    }

}
