using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.Utils;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Core.Models;
using Ralbebex.Mobile.Core.Services;
using Xunit;

namespace Ralbebex.Tests.CoreModel
{
    [Collection("Resolver")]
    public class FieldEncryptionTests
    {
        public class TContact
        {
            public string Name { get; set; }
            public string Phone { get; set; }
            public string Note { get; set; }
        }

        class Reporter : AppCenterReporter
        {
            protected override string IOSKey => null;
            protected override string AndroidKey => null;
            protected override string DeviceId => "test";
        }

        internal static readonly byte[] Key7 = RandomNumberGenerator.GetBytes(32);

        /// <summary>"^0" + key number (big-endian), IV and the AES-CBC text, as the key service's values.</summary>
        internal static string Encrypt(uint keyNo, byte[] key, string text)
        {
            using (var aes = Aes.Create())
            {
                aes.Key = key;
                var cipher = aes.EncryptCbc(Encoding.UTF8.GetBytes(text), aes.IV);
                var payload = new byte[20 + cipher.Length];
                payload[3] = (byte)keyNo;
                aes.IV.CopyTo(payload, 4);
                cipher.CopyTo(payload, 20);
                return "^0" + Convert.ToBase64String(payload);
            }
        }

        /// <summary>A key service holding keys 7 and 9 (both Key7); it records the requests.</summary>
        internal static HttpListener KeyService(List<string> requests, out string url)
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            url = $"http://127.0.0.1:{((IPEndPoint)probe.LocalEndpoint).Port}";
            probe.Stop();
            var listener = new HttpListener();
            listener.Prefixes.Add(url + "/");
            listener.Start();
            Task.Run(() =>
            {
                while (listener.IsListening)
                {
                    var context = listener.GetContext();
                    lock (requests)
                        requests.Add(context.Request.QueryString["key"] + " " + context.Request.Headers["Authorization"]);
                    var held = context.Request.QueryString["key"] is "7" or "9";
                    context.Response.StatusCode = held ? 200 : 404;
                    var body = Encoding.UTF8.GetBytes(held ? Convert.ToBase64String(Key7) : "");
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
            });
            return listener;
        }

        /// <summary>The app's field encryption service, with a client certificate, on the key service at url.</summary>
        static IFieldEncryptionService Service(string url)
        {
            var certFile = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".pfx");
            using (var rsa = RSA.Create(2048))
                File.WriteAllBytes(certFile, new CertificateRequest("CN=driver", rsa, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1)
                    .CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddDays(1)).Export(X509ContentType.Pfx, "certpw"));
            CoreModelContainer.Start($"<wGlnResponseCfg fieldEncryptServiceUrl=\"{url}\" fieldEncryptClientCert=\"{certFile}\" fieldEncryptPassword=\"certpw\" />");
            Resolver.RegisterSingleton<IAppCenterReporterService>(new Reporter());
            Resolver.RegisterSingleton<IFieldEncryptKeyStore, FieldEncryptKeyStorePortable>();
            Resolver.RegisterSingleton<IFieldEncryptionService, FieldEncryptionService>();
            return Resolver.Resolve<IFieldEncryptionService>();
        }

        [Fact]
        public void CollectedFieldsAreDecryptedWithTheirKeys()
        {
            var requests = new List<string>();
            using (var keyService = KeyService(requests, out var url))
            {
                var service = Service(url);
                var contact = new TContact { Name = Encrypt(7, Key7, "Jane Doe"), Phone = "555-0100", Note = Encrypt(8, Key7, "gate code") };

                var transaction = service.BeginDecryptionTransaction();
                transaction.CollectEncryptedObjectProperties(contact);
                transaction.DecryptCollectedProperties(() => false);

                Assert.Equal("Jane Doe", service.Decrypt(contact.Name));
                Assert.Equal("555-0100", service.Decrypt(contact.Phone));
                Assert.Equal("***", service.Decrypt(contact.Note));
                Assert.Equal(new[] { "7 Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes("D1:pw")), "8" },
                    requests.Select(r => r.StartsWith("8") ? "8" : r).OrderBy(r => r, StringComparer.Ordinal));
                service.ClearInMemoryData();
                Assert.Equal("***", service.Decrypt(contact.Name));
            }
        }

        [Fact]
        public void LogoutEndsADecryptionWaitingAfterAFailedAttempt()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var url = $"http://127.0.0.1:{((IPEndPoint)probe.LocalEndpoint).Port}";
            probe.Stop();
            var service = Service(url);
            var transaction = service.BeginDecryptionTransaction();
            transaction.CollectEncryptedObjectProperties(new TContact { Name = Encrypt(7, Key7, "Jane Doe") });

            // The key service is down, so the attempt fails and waits for the app to ask for the data.
            var decrypting = Task.Run(() => transaction.DecryptCollectedProperties(() => true));
            Thread.Sleep(1000);
            service.ClearInMemoryData();

            Assert.True(decrypting.Wait(5000));
        }
    }
}
