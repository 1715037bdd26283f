// Stand-in for the PerformLink sync service (POST sync/performlink): answers each sync type with the records of data/performlink/<type>.xml.
using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Text;
using System.Xml.Linq;

namespace WGlnServer
{
    public static partial class Program
    {
        static void PerformLink(HttpListenerContext context)
        {
            var request = context.Request;
            byte[] bytes = PerformLink(request.Headers["xxx-pl-syncType"], request.Headers["xxx-pl-compress"] == "1", request.InputStream);
            context.Response.StatusCode = 200;
            context.Response.ContentType = "application/octet-stream";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        /// <summary>
        /// Reads the (gzip) request of the sync type and answers with the reply element of that
        /// sync type for the request's organisation and message, holding the record lists of
        /// data/performlink/&lt;type&gt;.xml when the file exists; gzip again when the device asked so.
        /// </summary>
        public static byte[] PerformLink(string syncType, bool compress, Stream input)
        {
            syncType = (syncType ?? "").ToLowerInvariant();
            Stream body = compress ? new GZipStream(input, CompressionMode.Decompress) : input;
            string xml = new StreamReader(body, Encoding.UTF8).ReadToEnd();
            Console.WriteLine($"POST sync/performlink {syncType}: {xml}");
            var plRequest = XElement.Parse(xml);
            string root;
            switch (syncType)
            {
                case "admin": root = "PLAdminResponse"; break;
                case "init": root = "PLInitResponse"; break;
                case "update": case "otaviaupdate": root = "PLUpdateResponse"; break;
                case "finalize": root = "PLFinalizeResponse"; break;
                case "route": root = "PLRouteResponse"; break;
                default: throw new StatusException(400, "Unknown sync type " + syncType);
            }
            string now = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ssZ");
            var reply = new XElement(root, new XAttribute("OrgId", (string)plRequest.Attribute("OrgId") ?? ""),
                new XAttribute("MsgId", (string)plRequest.Attribute("MsgId") ?? ""),
                new XAttribute("RcvdTime", now), new XAttribute("RespTime", now));
            var records = DataFile(Path.Combine("performlink", syncType + ".xml"));
            if (records != null)
                reply.Add(records.Elements());
            // The records that carry the server's clock get the time of this reply.
            foreach (var time in reply.Descendants("CurrentServerTime"))
                time.Value = now;
            string text = reply.ToString(SaveOptions.DisableFormatting);
            Console.WriteLine($"=> {text}");
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            if (!compress)
                return bytes;
            var zipped = new MemoryStream();
            using (var gzip = new GZipStream(zipped, CompressionMode.Compress))
                gzip.Write(bytes, 0, bytes.Length);
            return zipped.ToArray();
        }
    }
}
