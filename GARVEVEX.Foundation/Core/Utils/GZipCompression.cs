using System.IO;
using System.IO.Compression;
using System.Text;

namespace GARVEVEX.Foundation.Core.Utils
{
    public static class GZipCompression
    {
        public static byte[] CompressToBytes(string text)
        {
            using (var output = new MemoryStream())
            {
                using (var gzip = new GZipStream(output, CompressionMode.Compress))
                {
                    var bytes = Encoding.UTF8.GetBytes(text);
                    gzip.Write(bytes, 0, bytes.Length);
                }
                return output.ToArray();
            }
        }

        public static string Decompress(Stream compressed)
        {
            using (var gzip = new GZipStream(compressed, CompressionMode.Decompress))
            using (var reader = new StreamReader(gzip, Encoding.UTF8))
                return reader.ReadToEnd();
        }
    }
}
