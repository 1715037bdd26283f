/*
 * Posts PerformLink sync requests over HTTP and turns each reply into a PerformLinkResponseData.
 * PostRequest stamps and serializes a PLRequest to XML through BuildPayload, gzips it when
 * EnableCompression is on, and sends it with sync type, compression and data headers to the URL
 * from GetServerUrl. A 200 reply has its body read back through GetResponseXml. A syncStatusCode
 * response header, HTTP failure, timeout or exception is instead recorded through SetErrorStatus.
 * Message ids come from a counter seeded from the time of week and incremented under a lock.
 */
using GARVEVEX.Foundation.Core;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.Utils;
using GARVEVEX.Foundation.Core.Xml;
using Ralbebex.Mobile.Communication.Helpers;
using Ralbebex.Mobile.Communication.Perform.Helpers;
using Ralbebex.Mobile.Communication.Perform.Link;
using Ralbebex.Mobile.Communication.Perform.Sync;
using Ralbebex.Mobile.Core.Interfaces;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Xml.Serialization;

namespace Ralbebex.Mobile.Communication.Perform.Services
{
    /// <summary>
    /// HTTP communication with PerformLink server.
    /// </summary>
    public class PerformLinkMessenger : HttpClientManager, IPerformLinkMessenger
    {
        //--------------------------------------------------------------------
        // instance data
        //--------------------------------------------------------------------

        private int msgIdCounter;

        //--------------------------------------------------------------------
        // properties
        //--------------------------------------------------------------------

        private IConfiguration Config => Resolver.Resolve<IConfiguration>();

        /// <summary>
        /// The same flag governs gzip of the request body and gunzip of the response, and is sent
        /// to the server as xxx-pl-compress "1" or "0".
        /// </summary>
        public bool EnableCompression { get; set; } = true;

        //--------------------------------------------------------------------
        // public methods
        //--------------------------------------------------------------------

        /// <summary>
        /// Construct/initialize a new instance.
        /// </summary>
        public PerformLinkMessenger()
            : base("PerformLink")
        {
            // Seeds the counter from seconds into the week plus 1000. For a Tuesday (DayOfWeek 2)
            // at 10:15:30 the seed is 1000+30+900+36000+172800 = 210730. The largest possible seed
            // is 605799.
            var now = System.DateTime.Now;
            msgIdCounter = 1000 + now.Second + 60 * now.Minute + 3600 * now.Hour + 24 * 3600 * (int)now.DayOfWeek;
        }

        /// <summary>
        /// Post a sync request to the server and wait for the result.
        /// </summary>
        public PerformLinkResponseData PostRequest(string data1, string data2, PLRequest plRequest)
        {
            // StatusCode keeps its default and UpdatedTables stays null unless SetErrorStatus
            // runs. A successful post sets only XmlResp.
            var respData = new PerformLinkResponseData();

            // The profiler is forced on for this call; the finally block restores the previous
            // setting.
            bool wasProfilerEnabled = Profiler.Enabled;
            Profiler.Enabled = true;

            Profiler profiler = null;
            // Starts as "?" so the catch block's log messages still have a name if reading the
            // sync type throws.
            string requestType = "?";
            HttpRequestMessage httpReq = null;
            HttpResponseMessage httpResp = null;
            try
            {
                // The lowercased sync type feeds the profiler label, the xxx-pl-syncType header
                // and every log line.
                requestType = plRequest.SearchParams.SyncType.ToString().ToLower(CultureInfo.InvariantCulture);

                profiler = new Profiler("PerformLink " + requestType + " sync");

                // Re-read from configuration on every call and converted to milliseconds, so 30
                // seconds becomes 30000.
                TimeoutMsecs = Config.RouteRequestTimeOutSecs * 1000;

                // GetServerUrl returns an empty string when no server URL is configured.
                httpReq = new HttpRequestMessage(HttpMethod.Post, GetServerUrl());
                httpReq.Headers.Add("xxx-pl-syncType", requestType);
                httpReq.Headers.Add("xxx-pl-compress", EnableCompression ? "1" : "0");
                httpReq.Headers.Add("xxx-pl-data1", data1);
                httpReq.Headers.Add("xxx-pl-data2", data2);
                httpReq.Content = BuildPayload(plRequest, requestType);

                // Blocking on Result wraps failures in an AggregateException, which is why
                // IsTimeout searches the inner exceptions.
                httpResp = SendAsync(httpReq).Result;

                // Only status 200 is treated as a reply; any other status is logged and marked
                // ERROR_HTTP_ERROR.
                if (httpResp.StatusCode == HttpStatusCode.OK)
                {
                    // The body is read before the header check, because ProcessError deserializes
                    // the error document from XmlResp.
                    respData.XmlResp = GetResponseXml(httpResp, requestType);

                    string syncStatusCode = GetSyncStatusCode(httpResp);
                    // A non-empty syncStatusCode header means the body is a PLSyncErrorResponse
                    // rather than sync data.
                    if (syncStatusCode != null)
                    {
                        Logger.Debug(requestType + " syncStatusCode: " + syncStatusCode);
                        ProcessError(respData);
                    }
                    else if (respData.XmlResp == null)
                    {
                        // Decompress returns null when gunzip throws or yields empty text, and
                        // that case lands here.
                        respData.SetErrorStatus(AefStatusCode.ERROR_HTTP_ERROR);
                    }
                }
                else
                {
                    var httpStatus = httpResp.StatusCode;
                    // Logs both forms of the status, for example "HTTP status 500
                    // (InternalServerError)".
                    Logger.Warning(requestType + string.Format(" sync request failed -- HTTP status {0} ({1})", (int)httpStatus, httpStatus));
                    respData.SetErrorStatus(AefStatusCode.ERROR_HTTP_ERROR);
                }
            }
            catch (Exception ex)
            {
                // Timeouts get their own status code; every other exception, including a rethrow
                // from Compress, becomes ERROR_HTTP_ERROR.
                if (IsTimeout(ex))
                {
                    Logger.Error(string.Format("Timeout performing {0} sync (timeout = {1} secs)", requestType, Config.RouteRequestTimeOutSecs));
                    respData.SetErrorStatus(AefStatusCode.ERROR_HTTP_TIMEOUT);
                }
                else
                {
                    Logger.Error(ex, "Error performing " + requestType + " sync");
                    respData.SetErrorStatus(AefStatusCode.ERROR_HTTP_ERROR);
                }
            }
            finally
            {
                profiler?.Stop();

                // The restore runs even when the request throws.
                Profiler.Enabled = wasProfilerEnabled;

                httpReq?.Dispose();
                httpResp?.Dispose();
            }

            return respData;
        }

        /// <summary>
        /// Walks only the inner exceptions, not ex itself, and matches on message text rather than
        /// exception type.
        /// </summary>
        private bool IsTimeout(Exception ex)
        {
            Exception inner = ex.InnerException;
            while (inner != null)
            {
                if (inner.Message?.Contains("The operation has timed out") ?? false)
                {
                    return true;
                }
                inner = inner.InnerException;
            }
            return false;
        }

        //--------------------------------------------------------------------
        // protected/private methods
        //--------------------------------------------------------------------

        private ByteArrayContent BuildPayload(PLRequest plRequest, string syncType)
        {
            // Writes OrgId, a fresh MsgId and the UTC request time onto the caller's PLRequest
            // before serializing it.
            var deviceInfo = Config.DeviceInfo;
            plRequest.OrgId = deviceInfo.OrgId;
            plRequest.MsgId = NextMessageId.ToString();
            plRequest.ReqTime = System.DateTime.UtcNow;

            string xml = Serializer.Serialize(plRequest.GetType(), plRequest);
            // The corrected text is what gets logged, compressed and sent.
            xml = XmlEscapeSequenceProcessor.Fix(xml);

            if (Logger.IsDebugEnabled)
            {
                Logger.Debug(syncType + " sync request:\n" + xml);
            }

            byte[] content = null;

            if (EnableCompression)
            {
                content = Compress(xml);
            }
            else
            {
                // Without compression the XML is sent as UTF-8 bytes.
                content = Encoding.UTF8.GetBytes(xml);
            }

            return new ByteArrayContent(content);
        }

        private string GetResponseXml(HttpResponseMessage httpResp, string syncType)
        {
            // Starts empty, so with compression on and a null stream the method returns "" rather
            // than null, and that passes PostRequest's null check.
            string xml = "";

            if (EnableCompression)
            {
                using (var stream = httpResp.Content.ReadAsStreamAsync().Result)
                {
                    if (stream != null)
                    {
                        xml = Decompress(stream);
                    }
                }
            }
            else
            {
                xml = httpResp.Content.ReadAsStringAsync().Result;
            }

            if (Logger.IsDebugEnabled)
            {
                Logger.Debug(syncType + " sync response:\n" + xml);
            }

            return xml;
        }

        /// <summary>
        /// An empty compressed buffer counts as failure. Any exception is logged and rethrown, so
        /// PostRequest ends with ERROR_HTTP_ERROR.
        /// </summary>
        private byte[] Compress(string str)
        {
            try
            {
                int charCount = str.Length;

                byte[] buff = GZipCompression.CompressToBytes(str);
                if (buff.Length > 0)
                {
                    LogCompressionStats(buff.Length, charCount, "compression");
                    return buff;
                }
                else
                {
                    throw new Exception("Unable to compress request string");
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Error compressing request string");

                throw ex;
            }
        }

        private string Decompress(Stream compressedStream)
        {
            try
            {
                // The compressed length is read before decompressing so the stats can compare
                // bytes received with characters produced.
                long byteCount = compressedStream.Length;

                string str = GZipCompression.Decompress(compressedStream);
                // Empty output is logged and falls through to the final null return, just like an
                // exception does.
                if (str.Length > 0)
                {
                    LogCompressionStats(byteCount, str.Length, "decompression");
                    return str;
                }
                else
                {
                    Logger.Error("Unable to decompress response string");
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Error decompressing response string");
            }

            return null;
        }

        /// <summary>
        /// Runs only with debug logging on and a non-zero character count, which avoids dividing by
        /// zero. For example, 500 bytes for 2000 characters logs a ratio of "0.25".
        /// </summary>
        private void LogCompressionStats(double byteCount, double charCount, string label)
        {
            if (Logger.IsDebugEnabled && charCount > 0)
            {
                double ratio = byteCount / charCount;
                Logger.Debug("PerformLink " + label
                    + " chars: " + charCount
                    + " bytes: " + byteCount
                    + "  compression ratio: " + ratio.ToString("0.00"));
            }
        }

        private string GetSyncStatusCode(HttpResponseMessage httpResp)
        {
            string[] values;
            IEnumerable<string> valuesAsIe;
            string status = null;
            // Only the first value of a syncStatusCode header is used. A missing or empty header
            // yields null, which PostRequest reads as no error.
            if (httpResp.Headers.TryGetValues("syncStatusCode", out valuesAsIe))
            {
                values = valuesAsIe.ToArray();
                if (values.Length > 0)
                {
                    status = values[0];
                }
            }
            if (!string.IsNullOrEmpty(status))
            {
                return status;
            }
            return null;
        }

        private string GetServerUrl()
        {
            StringBuilder sb = new StringBuilder(60);

            var url = Config.T2020ServerUrl;
            if (!string.IsNullOrEmpty(url))
            {
                var lower = url.ToLower(CultureInfo.InvariantCulture);
                if (!lower.StartsWith("http://") && !lower.StartsWith("https://"))
                {
                    sb.Append("https://");
                }

                sb.Append(url);
                sb.Append("/sync/performlink");
            }
            return sb.ToString();
        }

        //--------------------------------------------------------------------
        // private methods
        //--------------------------------------------------------------------

        private int NextMessageId
        {
            get
            {
                // The lock gives concurrent posts distinct ids. Because of the pre-increment, the
                // first id issued is the seed plus one.
                lock (msgIdCounterLock)
                {
                    return ++msgIdCounter;
                }
            }
        }

        /// <summary>
        /// Field initializers run before the constructor body, so this lock object exists before
        /// NextMessageId is ever read, despite where it is declared.
        /// </summary>
        private object msgIdCounterLock = new object();

        private void ProcessError(PerformLinkResponseData respData)
        {
            // Parses the error body, maps the server's ErrorCode to an AefStatusCode through
            // SyncStatusConverter, and logs both codes with the error type, description and server
            // time.
            var errResp = Serializer.Deserialize<PLSyncErrorResponse>(respData.XmlResp);
            var statusCode = SyncStatusConverter.GetAefStatusCode(errResp.ErrorCode);

            Logger.Error(string.Format("Sync error -- server code: {0}  client code: {1}",
                errResp.ErrorCode, statusCode)
                + "  error type: " + errResp.ErrorType + "   message: " + errResp.Description + "  server time: " + errResp.ServerLocalTime);

            // The server's list of updated tables is stored along with the mapped status.
            respData.SetErrorStatus(statusCode, errResp.UpdatedTables);
        }
    }
}
