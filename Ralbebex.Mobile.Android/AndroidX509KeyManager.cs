/*
 * Provides TLS client-certificate support on Android through three pieces. A key manager and its
 * factory hand out one fixed KeyChain alias. A callback turns the asynchronous alias choice into a
 * blocking read. An HTTP client handler presents a certificate loaded from a PKCS12 file, checks
 * servers against the platform's default certificate store, and loads its key material once on
 * first use before caching it. HasChanged tells callers when a new handler is needed.
 */
using System;
using System.IO;
using System.Runtime;
using System.Net.Http;
using System.Threading.Tasks;
using Android.Security;
using Javax.Net.Ssl;
using Java.Security;
using Java.Net;
using Java.Security.Cert;
using Java.IO;
using Android.App;
using Java.Lang;
using Android.OS;
using Java.Util;
using Xamarin.Android.Net;

namespace Ralbebex.Mobile.Android
{
    /// <summary>
    /// Bound to one alias chosen up front; the certificate chain and private key are fetched from
    /// the Android KeyChain for whatever alias is asked for.
    /// </summary>
    internal class KeyChainKeyManager : X509ExtendedKeyManager
    {
        string chosenAlias;

        public KeyChainKeyManager(string chosenAlias)
        {
            this.chosenAlias = chosenAlias;
        }

        /// <summary>
        /// Key types, issuers and socket are ignored, so every handshake is offered the same alias.
        /// </summary>
        public override string ChooseClientAlias(string[] keyType, IPrincipal[] issuers, Socket socket)
        {
            return chosenAlias;
        }

        public override string ChooseServerAlias(string keyType, IPrincipal[] issuers, Socket socket)
        {
            throw new NotImplementedException();
        }

        public override X509Certificate[] GetCertificateChain(string alias)
        {
            return KeyChain.GetCertificateChain(Application.Context, alias);
        }

        public override string[] GetClientAliases(string keyType, IPrincipal[] issuers)
        {
            throw new NotImplementedException();
        }

        public override IPrivateKey GetPrivateKey(string alias)
        {
            return KeyChain.GetPrivateKey(Application.Context, alias);
        }

        public override string[] GetServerAliases(string keyType, IPrincipal[] issuers)
        {
            throw new NotImplementedException();
        }
    }

    public class KeyChainKeyManagerFactory : KeyManagerFactory
    {
        string chosenAlias;

        /// <summary>
        /// The base factory gets the custom SPI for its key managers and the provider of a
        /// default-algorithm factory created just for this. It reports X509 as its algorithm name.
        /// </summary>
        public KeyChainKeyManagerFactory(string chosenAlias) : base(new KeyChainKeyManagerFactory.KeyChainKeyManagerFactorySPI(chosenAlias),
                                                                GetInstance(KeyManagerFactory.DefaultAlgorithm).
                                                                    Provider,
                                                                    "X509")
        {
            this.chosenAlias = chosenAlias;
        }

        public class KeyChainKeyManagerFactorySPI : KeyManagerFactorySpi
        {
            string alias;

            public KeyChainKeyManagerFactorySPI(string alias)
            {
                this.alias = alias;
            }

            protected override IKeyManager[] EngineGetKeyManagers()
            {
                return new IKeyManager[] { new KeyChainKeyManager(alias) };
            }

            /// <summary>
            /// Init calls are accepted and ignored, so a key store or password passed to the
            /// factory has no effect on the key managers it returns.
            /// </summary>
            protected override void EngineInit(KeyStore ks, char[] password)
            {

            }

            protected override void EngineInit(IManagerFactoryParameters spec)
            {

            }
        }
    }

    class Callback : Java.Lang.Object, global::Android.Security.IKeyChainAliasCallback
    {
        string _alias;

        /// <summary>
        /// Blocks the reading thread until Alias has supplied a choice, then caches it. A null
        /// choice is not cached, but later reads return at once because the task is already
        /// complete.
        /// </summary>
        public string KeyAlias
        {
            get
            {
                if (_alias == null)
                {
                    _alias = keyChoice.Task.GetAwaiter().GetResult();
                }
                return _alias;
            }
        }

        /// <summary>
        /// Completes the pending choice; a second call makes SetResult throw, because the task can
        /// be completed only once.
        /// </summary>
        public void Alias(string choice)
        {
            keyChoice.SetResult(choice);
        }

        TaskCompletionSource<string> keyChoice = new TaskCompletionSource<string>();
    }

    public class RalbebexKeyManager : AndroidClientHandler
    {
        string p12Filename;
        string p12Password;
        string keyChainAlias;
        Activity activity;
        KeyManagerFactory _loadedKeyStore;
        static object _lock = new object();

        public RalbebexKeyManager(string filename, string password)
        {
            p12Filename = filename;
            p12Password = password;
        }

        public RalbebexKeyManager(string alias, Activity activity)
        {
            keyChainAlias = alias;
            this.activity = activity;
        }

        /// <summary>
        /// The keyStore argument is ignored. The cast picks the Init overload that, given null,
        /// uses the platform's default certificates.
        /// </summary>
        protected override TrustManagerFactory ConfigureTrustManagerFactory(KeyStore keyStore)
        {
            var factory = TrustManagerFactory.GetInstance(TrustManagerFactory.DefaultAlgorithm);
            factory.Init((KeyStore) null);
            return factory;
        }

        protected override KeyManagerFactory ConfigureKeyManagerFactory(KeyStore keyStore)
        {
          
            // Handlers built with the alias constructor have no file name, so this returns null
            // for them.
            if (p12Filename != null)
            {
                // The lock serialises the first load, so concurrent requests read the PKCS12 file
                // once. After that the cached factory is returned, so a changed file or password
                // needs a new handler.
                lock (_lock)
                {
                    if (_loadedKeyStore == null)
                    {
                        var keyStore2 = KeyStore.GetInstance("PKCS12");
                        var stream = new FileStream(p12Filename, FileMode.Open);
                        // Closing in finally releases the file even when a wrong password or bad
                        // file makes Load throw.
                        try
                        {
                            keyStore2.Load(stream, p12Password.ToCharArray());
                        }
                        finally
                        {
                            stream.Close();
                        }
                        _loadedKeyStore = KeyManagerFactory.GetInstance("X509");
                        _loadedKeyStore.Init(keyStore2, null);
                    }
                    return _loadedKeyStore;
                }
            }

            return null;
        }

        public bool HasChanged(string newFile, string newPassword)
        {
            // Plain string comparison: null and empty differ, so switching between them counts as
            // a change.
            return newFile != p12Filename || newPassword != p12Password;
        }
    }
}
