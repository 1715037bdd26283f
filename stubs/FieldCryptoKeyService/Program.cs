// Stand-in for the field-encryption key service: hands out the AES key N from its data folder (keys/N.key) to a caller with credentials, and encrypts values for test data.
using System;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;

namespace FieldCryptoKeyService
{
    public static class Program
    {
        /// <summary>
        /// Usage: FieldCryptoKeyService [--port N] [--data FOLDER] serves GET ...?key=N on
        /// http://127.0.0.1:N/ (basic credentials required; 404 for a key it does not hold);
        /// FieldCryptoKeyService encrypt N TEXT [--data FOLDER] prints the "^0" value of TEXT
        /// under key N, making the key first when it does not exist.
        /// </summary>
        public static void Main(string[] args)
        {
            string data = Arg(args, "--data") ?? Path.Combine(AppContext.BaseDirectory, "data");
            if (args.Length >= 3 && args[0] == "encrypt")
            {
                Console.WriteLine(Encrypt(data, uint.Parse(args[1]), args[2]));
                return;
            }
            string port = Arg(args, "--port") ?? "8086";
            var listener = new HttpListener();
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            Console.WriteLine($"FieldCryptoKeyService listening on http://127.0.0.1:{port}/ with keys from {data}");
            while (true)
            {
                var context = listener.GetContext();
                int status = Serve(context, data, out string body);
                Console.WriteLine($"{context.Request.Url.PathAndQuery} -> {status}");
                context.Response.StatusCode = status;
                var bytes = Encoding.UTF8.GetBytes(body);
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        static string Arg(string[] args, string name)
        {
            int i = Array.IndexOf(args, name);
            return i >= 0 && i + 1 < args.Length ? args[i + 1] : null;
        }

        static string KeyFile(string data, uint keyNo) => Path.Combine(data, "keys", keyNo + ".key");

        static int Serve(HttpListenerContext context, string data, out string body)
        {
            body = "";
            string auth = context.Request.Headers["Authorization"];
            string credentials = auth != null && auth.StartsWith("Basic ")
                ? Encoding.UTF8.GetString(Convert.FromBase64String(auth.Substring(6))) : "";
            if (credentials.Split(':')[0].Length == 0)
                return 401;
            if (!uint.TryParse(context.Request.QueryString["key"], out uint keyNo))
                return 400;
            if (!File.Exists(KeyFile(data, keyNo)))
                return 404;
            body = File.ReadAllText(KeyFile(data, keyNo)).Trim();
            return 200;
        }

        /// <summary>
        /// "^0" + base64(key number, big-endian; IV; AES-CBC of the UTF-8 text).
        /// </summary>
        static string Encrypt(string data, uint keyNo, string text)
        {
            string file = KeyFile(data, keyNo);
            if (!File.Exists(file))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                File.WriteAllText(file, Convert.ToBase64String(RandomNumberGenerator.GetBytes(32)));
            }
            using (var aes = Aes.Create())
            {
                aes.Key = Convert.FromBase64String(File.ReadAllText(file).Trim());
                aes.GenerateIV();
                var cipher = aes.EncryptCbc(Encoding.UTF8.GetBytes(text), aes.IV);
                var payload = new byte[20 + cipher.Length];
                payload[0] = (byte)(keyNo >> 24); payload[1] = (byte)(keyNo >> 16); payload[2] = (byte)(keyNo >> 8); payload[3] = (byte)keyNo;
                aes.IV.CopyTo(payload, 4);
                cipher.CopyTo(payload, 20);
                return "^0" + Convert.ToBase64String(payload);
            }
        }
    }
}
