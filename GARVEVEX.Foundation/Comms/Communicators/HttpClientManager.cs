using GARVEVEX.Foundation.Core.UnityExt;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace GARVEVEX.Foundation.Comms.Communicators
{
    /// <summary>
    /// Keeps one HttpClient per timeout, because a client's timeout cannot be changed once it has
    /// sent a request.
    /// </summary>
    public class HttpClientManager
    {
        public HttpClientHandler HttpClientHandler { get; private set; }
        protected HttpClient httpClient;
        protected Dictionary<TimeSpan, HttpClient> httpClientPool;
        protected bool timeoutHasBeenSet;

        /// <summary>
        /// Setting the same timeout as the current client does nothing; the first different value
        /// changes the current client in place if no request has been sent yet, and any later
        /// change swaps to a pooled or new client.
        /// </summary>
        public int TimeoutMsecs
        {
            get 
            {
                return (int)httpClient.Timeout.TotalMilliseconds;
            }

            set
            {
                TimeSpan newTimeout = TimeSpan.FromMilliseconds(value);
                if (httpClient.Timeout == newTimeout)
                {
                    // There is nothing to do here, we already have an httpClient with the correct Timeout
                }
                else
                {
                    // The first change is allowed to edit the existing client while no request
                    // has gone out on it yet.
                    if(timeoutHasBeenSet == false)
                    {
                        // We can just change the httpClient's timeout because we are the first to change it
                        httpClient.Timeout = newTimeout;
                        timeoutHasBeenSet = true;
                    }
                    else
                    {
                        // It was changed before or a request has already gone out, so we must
                        // store this httpClient instance before replacing it with a different one.
                        ChangeHttpClient(newTimeout);
                    }
                }
            }
        }

        public HttpClientManager()
        {
            httpClientPool = new Dictionary<TimeSpan, HttpClient>();
            httpClient = CreateHttpClient();
        }

        private HttpClient CreateHttpClient()
        {
            // Each new client replaces HttpClientHandler with the resolved handler, so
            // AllowAutoRedirect acts on whatever the resolver returned most recently.
            HttpClientHandler = Resolver.Resolve<HttpClientHandler>();

            if (HttpClientHandler == null)
            {
                throw new InvalidDataException("HttpClientHandler not defined");
            }

            return new HttpClient(HttpClientHandler);
        }

        /// <summary>
        /// The outgoing client is stored under its own timeout first, so switching back later (for
        /// example 30000 ms, then 5000 ms, then 30000 ms) reuses the original instance.
        /// </summary>
        private void ChangeHttpClient(TimeSpan timeSpan)
        {
            httpClientPool[httpClient.Timeout] = httpClient;
            if (httpClientPool.TryGetValue(timeSpan, out HttpClient newHttpClient))
            {
                httpClient = newHttpClient;
            }
            else
            {
                httpClient = CreateHttpClient();
                httpClient.Timeout = timeSpan;
                httpClientPool[timeSpan] = httpClient;
            }
        }

        public Task<HttpResponseMessage> SendAsync(HttpRequestMessage request)
        {
            timeoutHasBeenSet = true;
            return httpClient.SendAsync(request);
        }
        public bool AllowAutoRedirect
        {
            get => HttpClientHandler.AllowAutoRedirect;
            set => HttpClientHandler.AllowAutoRedirect = value;
        }
    }
}
