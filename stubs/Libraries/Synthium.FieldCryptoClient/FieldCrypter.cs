// Stand-in for Synthium.FieldCryptoClient: fetches a field key from the key service and decrypts "^0" field values with it.
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace Synthium.FieldCryptoClient
{
    /// <summary>
    /// Where the key service is, and the HTTP handler a platform supplies (it brings the client
    /// certificate itself).
    /// </summary>
    public static class FieldCrypterDict
    {
        public static string serviceAccessPoint { get; set; }
        public static HttpMessageHandler platformSpecificClientHandler { get; set; }
    }

    /// <summary>
    /// An encrypted field is "^0" + base64 of: key sequence number (4 bytes, big-endian), 16-byte IV,
    /// AES-CBC cipher text of the UTF-8 value. Keys are 32-byte AES keys served as base64 text.
    /// </summary>
    public class FieldCrypter
    {
        readonly uint seqno;
        readonly byte[] key;

        FieldCrypter(uint seqno, byte[] key)
        {
            this.seqno = seqno;
            this.key = key;
        }

        static byte[] Payload(string b64data) =>
            Convert.FromBase64String(b64data.StartsWith("^0") ? b64data.Substring(2) : b64data);

        public static uint getSeqno(string b64data)
        {
            var p = Payload(b64data);
            return (uint)(p[0] << 24 | p[1] << 16 | p[2] << 8 | p[3]);
        }

        /// <summary>
        /// Asks the key service for key number ks. A key the service does not know gives null with
        /// no status; a refused or failed request gives null and the reason in statusMessage
        /// ("HTTP 401: Unauthorized", or the network error).
        /// </summary>
        public static FieldCrypter forKey(X509Certificate2 cert, string scopeId, NetworkCredential credentials, uint ks,
            string tenantList, string roleList, string applicationId, ref string statusMessage)
        {
            var handler = FieldCrypterDict.platformSpecificClientHandler;
            if (handler == null)
            {
                var own = new HttpClientHandler();
                if (cert != null)
                    own.ClientCertificates.Add(cert);
                handler = own;
            }
            var url = $"{FieldCrypterDict.serviceAccessPoint}?key={ks}&app={Uri.EscapeDataString(applicationId ?? "")}" +
                      (scopeId == null ? "" : "&scope=" + Uri.EscapeDataString(scopeId));
            try
            {
                using (var client = new HttpClient(handler, handler != FieldCrypterDict.platformSpecificClientHandler))
                {
                    if (credentials != null)
                        client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic",
                            Convert.ToBase64String(Encoding.UTF8.GetBytes(credentials.UserName + ":" + credentials.Password)));
                    var response = client.GetAsync(url).GetAwaiter().GetResult();
                    if (response.StatusCode == HttpStatusCode.NotFound)
                        return null;
                    if (!response.IsSuccessStatusCode)
                    {
                        statusMessage = $"HTTP {(int)response.StatusCode}: {response.ReasonPhrase}";
                        return null;
                    }
                    var body = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                    return new FieldCrypter(ks, Convert.FromBase64String(body.Trim()));
                }
            }
            catch (Exception e) when (e is HttpRequestException || e is FormatException || e is InvalidOperationException)
            {
                statusMessage = e.Message;
                return null;
            }
        }

        public string decrypt(string b64data)
        {
            var p = Payload(b64data);
            if (getSeqno(b64data) != seqno)
                throw new CryptographicException($"value is encrypted with key {getSeqno(b64data)}, not {seqno}");
            using (var aes = Aes.Create())
            {
                aes.Key = key;
                var iv = new byte[16];
                Array.Copy(p, 4, iv, 0, 16);
                return Encoding.UTF8.GetString(aes.DecryptCbc(new ReadOnlySpan<byte>(p, 20, p.Length - 20), iv));
            }
        }
    }
}
