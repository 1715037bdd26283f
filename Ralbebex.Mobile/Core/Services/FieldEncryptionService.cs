/*
 * Decrypts string values that start with the "^0" marker, in batches called transactions. A caller
 * starts a transaction with BeginDecryptionTransaction and passes objects to it so their marked
 * string properties are grouped by key number. It then calls DecryptCollectedProperties, which
 * fetches a decrypter per key from the key store using the client certificate and driver
 * credentials, decrypts the values on worker tasks, and may retry through a callback. Decrypt then
 * reads results from the current transaction. Starting a new transaction makes it current, and it
 * reuses keys and values from the one it replaces. Logout, activation and trip-end events drop the
 * current transaction.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;
using System.Linq;
using Ralbebex.Mobile.Core.Enums;
using Ralbebex.Mobile.Core.Extensions;
using Ralbebex.Mobile.Core.Interfaces;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.UnityExt.SimpleEventBroker;
using Unity;
using System.Diagnostics;
using Ralbebex.Mobile.Core.Events;

namespace Ralbebex.Mobile.Core.Services
{
    /// <summary>
    /// Holds at most one current transaction at a time, guarded by lock(this); transactions read
    /// that field through their parent to learn whether they are still current.
    /// </summary>
    public class FieldEncryptionService: IFieldEncryptionService
    {
        /// <summary>
        /// These properties are filled by the Unity container through [Dependency] and are read by
        /// every transaction at construction.
        /// </summary>
        [Dependency] public IProgressIndicator progressIndicator { get; set; }
        [Dependency] public ILocalizationService Localization { get; set; }
        [Dependency] public IConfiguration Config { get; set; }
        [Dependency] public ILoggerService Logger { get; set; }
        [Dependency] public IFieldEncryptKeyStore KeyStore { get; set; }

        // The transaction currently being run - old can be killed for new one
        IDecryptionTransaction currentDecryptionTransaction;
        /// <summary>
        /// Gives each real transaction an id for the logs; it is only incremented in the
        /// transaction constructor, which runs under this service's lock from
        /// BeginDecryptionTransaction.
        /// </summary>
        int transactionCount;

        /// <summary>
        /// Identifiers carried by KnownEncryptionException to tell the caller which known failure
        /// stopped decryption.
        /// </summary>
        private const string InvalidCert = "Encrypt_BadCert";
        private const string InvalidCredentials = "Encrypt_BadCreds";
        private const string MissingClientCertificate = "Encrypt_NoClientCert";
        private const string BadCertPassword = "Encrypt_BadCertPass";

        // Callback to refresh busy indicator
        Action showBusyIndicator;

        /// <summary>
        /// With encryption on, a marked value is looked up in the current transaction and shows
        /// "***" when there is no transaction or it has no result for it. Anything else is returned
        /// unchanged, with null turned into "", so Decrypt(null) gives "" and Decrypt("abc") gives
        /// "abc".
        /// </summary>
        public string Decrypt(string encryptedData)
        {
            if (Config.FieldEncryptEnabled && encryptedData?.StartsWith("^0") == true)
            {
                //Track decryption feature here
                GARVEVEX.Foundation.Core.UnityExt.Resolver.Resolve<IAppCenterReporterService>().TrackFeature(AppFeatures.FT_DATA_ENCRYPTION);
                // The field holds the real transaction, not the weak wrapper whose
                // RetrieveDecryptedValue returns null, so lookups here see the decrypted map.
                return currentDecryptionTransaction?.RetrieveDecryptedValue(encryptedData) ?? "***";
            }

            return encryptedData ?? "";
        }

        /// <summary>
        /// Reads the whole certificate file named in config and builds an X509Certificate2 from it.
        /// Read or parse errors are logged and give null, which DecryptCollectedProperties turns
        /// into MissingClientCertificate, except a parse error whose message contains "decode",
        /// which is thrown as BadCertPassword.
        /// </summary>
        X509Certificate2 LoadCert()
        {
            FileStream stream = null;
            byte[] certificate = null;
            try
            {
                stream = new FileStream(Config.FieldEncryptClientCert, FileMode.Open, FileAccess.Read);

                int streamLength = (int)stream.Length;
                certificate = new byte[streamLength];
                int len = 0;

                stream.Read(certificate, len, streamLength);
            }
            catch (Exception e)
            {
                Logger.Error(e, "FES - Could not read certificate file");
                return null;
            }
            finally
            {
                // Closing happens on both the success and the failure path, before the bytes are
                // parsed.
                if (stream != null)
                    stream.Close();
            }

            try
            {
                // An empty password in config is passed as null; the flags ask for an exportable
                // private key that is persisted in the user key store.
                return new X509Certificate2(certificate, Config.FieldEncryptCertPassword == "" ? null : Config.FieldEncryptCertPassword, X509KeyStorageFlags.Exportable | X509KeyStorageFlags.PersistKeySet | X509KeyStorageFlags.UserKeySet);
            }
            catch (Exception e)
            {
                Logger.Error(e, "FES - Could not parse certificate file");
                if (e.Message?.Contains("decode") == true)
                    throw new KnownEncryptionException(BadCertPassword);
                return null;
            }
        }

        /// <summary>
        /// This handler and the two below it all drop the current transaction so that its decrypted
        /// values are released on logout, device activation and trip end.
        /// </summary>
        [SubscribesTo("LogoutSuccessfull", typeof(EventHandler<LogoutSuccessfulEventArgs>))]
        public void OnLogout(object sender, LogoutSuccessfulEventArgs e)
        {
            ClearInMemoryData();
        }

        [SubscribesTo("DeviceActivated", typeof(EventHandler<ActivationEventArgs>))]
        public void OnActivation(object sender, ActivationEventArgs e)
        {
            ClearInMemoryData();
        }

        [SubscribesTo("TripEnded")]
        public void OnTripEnd(object sender, EventArgs e)
        {
            ClearInMemoryData();
        }

        /// <summary>
        /// Does nothing when encryption is off. The swap to null happens under the service lock, so
        /// Decrypt returns "***" from then on and the dropped transaction sees isActive false.
        /// Cancel runs after the lock is released and wakes any retry wait; a mock transaction is
        /// only dropped, since the cast gives null.
        /// </summary>
        public void ClearInMemoryData()
        {
            if (Config.FieldEncryptEnabled )
            { 
                DecryptionTransaction dropped;
                lock (this)
                {
                    dropped = currentDecryptionTransaction as DecryptionTransaction;
                    currentDecryptionTransaction = null;
                }
                dropped?.Cancel();
                Logger?.Information("FES - GC.Collect");
                // A forced collection lets the dropped transaction's maps and key decrypters be
                // reclaimed now rather than later.
                GC.Collect();
            }   
        }

        /// <summary>
        /// What BeginDecryptionTransaction hands to callers: it holds only a weak reference, so the
        /// service field keeps the transaction alive, and once it is replaced or cleared and
        /// collected, calls on the wrapper are skipped.
        /// </summary>
        class WeakDecryptionTransaction : IDecryptionTransaction
        {
            WeakReference<IDecryptionTransaction> weakTrans;
            public WeakDecryptionTransaction(IDecryptionTransaction strong)
            {
                weakTrans = new WeakReference<IDecryptionTransaction>(strong);
            }

            public void Finish()
            {
                IDecryptionTransaction trans;
                // TryGetTarget fails after collection, and the call is then silently skipped; the
                // same pattern is used in the two methods below.
                if (weakTrans.TryGetTarget(out trans) && trans != null)
                    trans.Finish();
            }

            public void CollectEncryptedObjectProperties<T>(T obj)
            {
                IDecryptionTransaction trans;
                if (weakTrans.TryGetTarget(out trans) && trans != null)
                    trans.CollectEncryptedObjectProperties(obj);
            }

            public void DecryptCollectedProperties(Func<bool> requestRetry)
            {
                IDecryptionTransaction trans;
                if (weakTrans.TryGetTarget(out trans) && trans != null)
                    trans.DecryptCollectedProperties(requestRetry);
            }

            /// <summary>
            /// Results are read through the service's Decrypt rather than through this wrapper.
            /// </summary>
            public string RetrieveDecryptedValue(string value)
            {
                return null;
            }
        }

        /// <summary>
        /// Used when the service URL starts with "mock": each marked value is decoded during
        /// collection as Base64 after the two-character marker and read as ASCII, so no key store
        /// or certificate is needed. For example "^0SGk=" maps to "Hi".
        /// </summary>
        class MockDecryptionTransation : IDecryptionTransaction
        {
            Dictionary<string, string> decryptedMap = new Dictionary<string, string>();
            public void CollectEncryptedObjectProperties<T>(T obj)
            {
                // Properties are taken from the compile-time type T, not from the runtime type of
                // obj.
                foreach (var o in typeof(T).GetProperties())
                {
                    if (o.PropertyType == typeof(String) || o.PropertyType == typeof(string))
                    {
                        var s = (string)o.GetValue(obj);
                        if (s?.StartsWith("^0") == true)
                        {
                            if (!decryptedMap.ContainsKey(s))
                            {
                                try
                                {
                                    // Values that are not valid Base64 are skipped here, so
                                    // Decrypt later shows "***" for them.
                                    decryptedMap[s] = System.Text.Encoding.ASCII.GetString(Convert.FromBase64String(s.Substring(2)));
                                }
                                catch
                                {
                                }
                            }
                        }
                    }
                }
            }
            public void DecryptCollectedProperties(Func<bool> requestRetry) { }
            public void Finish() { }
            public string RetrieveDecryptedValue(string value)
            {
                try
                {
                    // A value that was never decoded throws KeyNotFoundException, which becomes
                    // null.
                    return decryptedMap[value];
                }
                catch
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Tracks one batch: keyStates maps each key number to its state plus a payload,
        /// valuesToDecrypt holds the pending marked strings per key, and decryptedMap holds the
        /// results. The transaction that was current when this one was built is kept in
        /// lastTransaction so its fetched keys and decrypted values can be reused.
        /// </summary>
        class DecryptionTransaction : IDecryptionTransaction
        {
            enum KeyState
            {
                /// <summary>
                /// NeedToObtain is the start state; Local means a decrypter was fetched; NotFound
                /// means the key store returned none without an error; Failed keeps the error text
                /// and is fetched again on the next attempt.
                /// </summary>
                NeedToObtain, Local, NotFound, Failed
            }
            public bool Finished { get; private set; }
            public Action OnFinished { get; set; }

            int decryptAttempt = 0;//A way of distinguishing the decryption attempts when logging

            // Stores the keystates - and the fieldcrypter if one was downloaded
            Dictionary<uint, Tuple<KeyState, object>> keyStates = new Dictionary<uint, Tuple<KeyState, object>>();
            Dictionary<string, string> decryptedMap = new Dictionary<string, string>();
            Dictionary<uint, HashSet<string>> valuesToDecrypt = new Dictionary<uint, HashSet<string>>();
            int transactionId;

            IConfiguration mConfig;
            ILoggerService mLogger;
            IFieldEncryptKeyStore mKeyStore;

            FieldEncryptionService parent;
            Stopwatch transactionTime;
            DecryptionTransaction lastTransaction;

            /// <summary>
            /// The id is taken from the parent's counter. The chain to the previous transaction
            /// lasts until Finish clears it.
            /// </summary>
            public DecryptionTransaction(FieldEncryptionService parent, Stopwatch sw, DecryptionTransaction oldTransaction = null)
            {
                this.parent = parent;
                mConfig = parent.Config;
                mKeyStore = parent.KeyStore;
                mLogger = parent.Logger;
                transactionTime = sw;
                transactionId = parent.transactionCount++;
                lastTransaction = oldTransaction;
            }

            /// <summary>
            /// True only while this is the parent's current transaction. After
            /// BeginDecryptionTransaction or ClearInMemoryData replaces it, work still running
            /// stops starting new decryptions.
            /// </summary>
            public bool isActive 
            {
                get
                {
                    lock (parent)
                    {
                        return (parent.currentDecryptionTransaction == this);
                    }
                }
            }


            /// <summary>
            /// Returns null for a value that is not decrypted yet or failed, by catching the
            /// missing-key exception.
            /// </summary>
            public string RetrieveDecryptedValue(string encValue)
            {
                try
                {
                    return decryptedMap[encValue];
                }
                catch (Exception)
                {
                    return null;
                }
            }

            /// <summary>
            /// Can be called for several objects before DecryptCollectedProperties. Each marked
            /// string not already decrypted is filed under the key number the key store reads from
            /// it, and an unseen key starts as NeedToObtain. The HashSet drops duplicates, so the
            /// same string seen on two objects under key 7 is decrypted once.
            /// </summary>
            public void CollectEncryptedObjectProperties<T>(T obj)
            {
                if (mConfig.FieldEncryptEnabled)
                {
                    this.valuesToDecrypt = valuesToDecrypt ?? new Dictionary<uint, HashSet<string>>();
                    foreach (var o in typeof(T).GetProperties())
                    {
                        if (o.PropertyType == typeof(String) || o.PropertyType == typeof(string))
                        {
                            var s = (string)o.GetValue(obj);
                            if (s?.StartsWith("^0") == true && !decryptedMap.ContainsKey(s))
                            {
                                uint keyNo = mKeyStore.GetSeqno(s);
                                if (!keyStates.ContainsKey(keyNo))
                                {
                                    keyStates[keyNo] = NewKey();
                                }

                                if (valuesToDecrypt.ContainsKey(keyNo))
                                {
                                    valuesToDecrypt[keyNo].Add(s);
                                } else
                                {
                                    valuesToDecrypt[keyNo] = new HashSet<string> { s };   
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// The four factories below fix what Item2 holds: null for NeedToObtain and NotFound,
            /// the IFieldCrypter for Local, and the error message for Failed.
            /// </summary>
            private Tuple<KeyState, object> NewKey()
            {
                return Tuple.Create(KeyState.NeedToObtain, (object)null);
            }

            private Tuple<KeyState, object> DownloadedKey(IFieldCrypter fc)
            {
                return Tuple.Create(KeyState.Local, (object)fc);
            }

            private Tuple<KeyState, object> FailedKey(string message)
            {
                return Tuple.Create(KeyState.Failed, (object)message);
            }

            private Tuple<KeyState, object> NotFoundKey()
            {
                return Tuple.Create(KeyState.NotFound, (object)null);
            }

            /// <summary>
            /// Log text for the outcome of one lookup; NeedToObtain gives an empty string.
            /// </summary>
            string KeyLookUpResult(Tuple<KeyState, object> keyState, uint keyNo)
            {
                switch (keyState.Item1)
                {
                    case KeyState.Failed:
                        return $"Key {keyNo} look up failed  - {keyState.Item2}";
                    case KeyState.Local:
                        return "Key " + keyNo + " found ";
                    case KeyState.NotFound:
                        return "Key " + keyNo + " not found ";
                    default:
                        return "";
                }
            }

            /// <summary>
            /// Runs on a worker task, one per key. Local and NotFound keys are returned as they
            /// are; other keys reuse a Local state from the previous transaction when present,
            /// otherwise they are fetched from the key store. A non-empty lastError gives Failed
            /// with that text, a null decrypter gives NotFound, and an exception gives Failed with
            /// its message. That text is later matched against HTTP 403 and 401 prefixes.
            /// </summary>
            KeyState ObtainKey(uint keyNo, X509Certificate2 clientCert, NetworkCredential credentials)
            {
                if (!keyStates.ContainsKey(keyNo))
                {
                    keyStates[keyNo] = NewKey();
                }

                KeyState state = keyStates[keyNo].Item1;
                if (state == KeyState.NeedToObtain || state == KeyState.Failed)
                {
                    mLogger.Information("FES - Obtaining key " + keyNo + "...");

                    string lastError = null;
                    Stopwatch sw = new Stopwatch();
                    sw.Start();
                    try
                    {
                        if (lastTransaction != null && lastTransaction.keyStates.ContainsKey(keyNo)
                            &&lastTransaction.keyStates[keyNo].Item1 == KeyState.Local)
                        {
                            // Writes go under the keyStates lock because tasks for other keys
                            // update the same dictionary at the same time.
                            lock (keyStates) { keyStates[keyNo] =lastTransaction.keyStates[keyNo]; }
                        } else
                        { 
                            IFieldCrypter fc = mKeyStore.ForKey(clientCert, null, credentials, keyNo, null, null, "MobileLinkX", ref lastError);
                            lock (keyStates) { keyStates[keyNo] = string.IsNullOrEmpty(lastError) ? (fc == null ? NotFoundKey() : DownloadedKey(fc)) : FailedKey(lastError); }
                        }
                    }
                    catch (Exception e)
                    {
                        lock (keyStates) { keyStates[keyNo] = FailedKey(e.Message); }
                    }
                    finally
                    {
                        sw.Stop();
                        mLogger.Information($"FES - {KeyLookUpResult(keyStates[keyNo], keyNo)} ({sw.Elapsed.TotalSeconds:00.00}s)");
                    }
                }

                return keyStates[keyNo].Item1;
            }

            int counter = 0;

            /// <summary>
            /// Runs as its own task per value. The counter is shared across threads, so Interlocked
            /// gives each log line a distinct number. A value already held by the previous
            /// transaction is copied rather than decrypted again. A null result is not stored, and
            /// exceptions are logged rather than rethrown, so Task.WaitAll in the caller does not
            /// fail on one bad value.
            /// </summary>
            void DecryptValue(string value, IFieldCrypter decrypter)
            {
                Stopwatch sw = new Stopwatch();
                sw.Start();
                var count = Interlocked.Increment(ref counter);
                try
                {
                    mLogger.Information("FES - Decrypting value " + count + "...");

                    // Check that hasn't been decrypted by another thread
                    lock(this)
                    {
                        // Another task or an earlier attempt may already have stored this value,
                        // so the map is checked under the lock first.
                        if (decryptedMap.ContainsKey(value))
                            return;
                    }

                    string decryptedValue =
                        (lastTransaction?.decryptedMap?.ContainsKey(value) ?? false) ? 
                        this.lastTransaction.decryptedMap[value] :
                        decrypter?.Decrypt(value);

                    if (decryptedValue != null)
                    {
                        lock (this)
                        {
                            this.decryptedMap[value] = decryptedValue;
                        }
}
                }
                catch (Exception e)
                {
                    mLogger.Error(e, "FES - Decrypt failed " + count);
                }
                finally
                {
                    sw?.Stop();
                    mLogger.Information($"FES - Decrypted value " + count + $"({sw.Elapsed.TotalSeconds:00.00}s)");
                }
            }


            bool KeyToDownload(uint _unused, Tuple<KeyState, object> state)
            {
                return (state.Item1 == KeyState.NeedToObtain || state.Item1 == KeyState.Failed);
            }

            /// <summary>
            /// Returns false once the transaction is no longer current, so a replaced transaction
            /// starts no new decrypt tasks.
            /// </summary>
            bool NeedsDecrypting(string encValue)
            {
                if (!isActive)
                    return false;
                lock (this)
                {
                    return !decryptedMap.ContainsKey(encValue);
                }
            }

            /// <summary>
            /// Only a Local key with a decrypter and pending values gets tasks. ToArray starts one
            /// Task.Run for each value still to decrypt. Otherwise an empty array is returned,
            /// which Task.WaitAll passes at once.
            /// </summary>
            Task[] DecryptionTasksForKey(uint keyNo) {
                KeyState state = this.keyStates[keyNo].Item1;
                IFieldCrypter fc = this.keyStates[keyNo].Item2 as IFieldCrypter;

                if (state == KeyState.Local && fc != null && this.valuesToDecrypt.ContainsKey(keyNo))
                {
                    return valuesToDecrypt[keyNo]
                                .Where((string encValue) =>
                                {
                                    return NeedsDecrypting(encValue);
                                })
                                .Select(x => Task.Run(() => DecryptValue(x, fc))).ToArray();

                }

                return new Task[0];
            }            

            /// <summary>
            /// These four flags are read and written under lock(this). They record whether the app
            /// has reported waiting, whether this transaction turned the progress indicator on,
            /// whether an attempt is running, and whether Cancel was called.
            /// </summary>
            private bool shouldShowDecryptionMessage = false;
            private bool showingDecryptMessage = false;
            private bool decrypting = false;
            private bool cancelled = false;

            /// <summary>
            /// Runs attempts until one succeeds, the transaction is cancelled or replaced, or the
            /// retry callback declines. A missing certificate throws before the first attempt, and
            /// a KnownEncryptionException from an attempt propagates after the indicator is hidden;
            /// in both cases Finish is not reached.
            /// </summary>
            public void DecryptCollectedProperties(Func<bool> requestRetry)
            {
                lock(this)
                {
                    this.Finished = false;
                }

                // Pre-load configuration
                string driver = mConfig.DeviceInfo.DriverId;

                // In demo mode the driver id loses a leading prefix as long as this literal, that
                // is its first eight characters.
                if (mConfig.IsDemoMode)
                    driver= driver.Substring("19696919".Length);

                var credentials = new NetworkCredential(driver, mConfig.DeviceInfo.DriverPassword);
                // Set up the security service
                mKeyStore.SetUpEncryptionService(mConfig);

                // LoadCert can also throw BadCertPassword from here.
                var clientCert = parent.LoadCert();

                if (clientCert == null)
                {
                    mLogger.Error("FES - Missing client certificate");
                    throw new KnownEncryptionException(MissingClientCertificate);
                }

                bool decryptSuccess = false;
                while (!decryptSuccess)
                {
                    lock (this)
                    {
                        // The indicator is shown at the start of the attempt only if the app
                        // already reported waiting; otherwise ShowDecryptionMessage shows it later
                        // while decrypting is true.
                        if (this.shouldShowDecryptionMessage)
                        {
                            this.parent.ShowDecryptionMessage();
                            this.showingDecryptMessage = true;
                        }

                        decrypting = true;
                    }

                    try
                    {
                        decryptSuccess = DecryptInParrallel(clientCert, credentials);

                    }
                    finally
                    {
                        lock(this)
                        {
                            decrypting = false;
                            if (this.showingDecryptMessage)
                            {
                                this.parent.HideDecryptionMessage();
                                this.showingDecryptMessage = false;
                            }
                        }
                    }


                    try
                    {
                        if (!decryptSuccess) {

                            bool wasCancelled;
                             lock (this)
                            {
                                // A failed attempt blocks here until ShowDecryptionMessage on this
                                // transaction sets the flag and pulses, or the service drops the
                                // transaction, so the retry prompt is only raised once the app has
                                // reported it is waiting for the data.
                                while (!this.shouldShowDecryptionMessage && !this.cancelled)
                                    Monitor.Wait(this);
                                wasCancelled = this.cancelled;
                            }

                            // A cancelled transaction ends the loop without asking. Otherwise a
                            // true answer from requestRetry sets decryptSuccess false, so another
                            // attempt runs and fetches the Failed keys again.
                            decryptSuccess = wasCancelled || !requestRetry();
                        }

                    } catch (Exception)
                    {
                        // An exception here, including one thrown by requestRetry, ends the loop
                        // as if it had succeeded.
                        decryptSuccess = true;
                    }
                }

                // Delete any remaining in memory data
                Finish();
            }

            // Attempts to decrypt properties for the collected elements, and
            // asks the user for a retry if it fais
            public bool DecryptInParrallel(X509Certificate2 clientCert, NetworkCredential credentials)
            {
                // Record attempt number for logging
                int currentAttemptNo = this.decryptAttempt++;

                // Decrypt all the values in parallel as Key Exchange takes a while
                Stopwatch sw = new Stopwatch();
                sw.Start();
                this.mLogger.Information("FES - Decryption Attempt {0} ({1})", currentAttemptNo, this.transactionId);

                // Builds one task per key. NeedToObtain or Failed keys with pending values get a
                // task that fetches the key and then waits for that key's decrypt tasks if the
                // transaction is still current. Local keys start their decrypt tasks directly, and
                // NotFound keys are only logged. The ToList snapshot keeps the loop from
                // enumerating keyStates while those tasks write to it.
                List<Task> tasks = new List<Task>();
                foreach (var keyState in this.keyStates.ToList())
                {
                    KeyState state = keyState.Value.Item1;
                    uint keyNo = keyState.Key;

                    switch (state)
                    {
                        case KeyState.NeedToObtain:
                        case KeyState.Failed:
                            if (valuesToDecrypt.ContainsKey(keyNo) && (valuesToDecrypt[keyNo]?.Count > 0))
                            {
                                tasks.Add(Task.Run(() =>
                                {
                                    this.ObtainKey(keyNo, clientCert, credentials);
                                    if (isActive)
                                    {
                                        // Queue further decryption tasks
                                        Task.WaitAll(this.DecryptionTasksForKey(keyNo));
                                    }
                                    else
                                    {
                                        this.mLogger.Information("FES - Decryption cancelled after obtaining key");
                                    }
                                }));
                            }
                            break;
                        case KeyState.NotFound:
                            this.mLogger.Information("FES - Key was not found");
                            break;
                        case KeyState.Local:
                            tasks.AddRange(this.DecryptionTasksForKey(keyNo));
                            break;
                    }
                }

                try
                {

                    // Wait for all of it!
                    Task.WaitAll(tasks.ToArray());
                    sw.Stop();

                    // Remove any keystates that didn't end in a failure
                    foreach (var keyState in this.keyStates)
                    {
                        // This drops pending value sets, not key states. For example, with key 3
                        // Local and key 5 Failed, only key 5's values stay pending for the next
                        // attempt; NotFound keys are dropped too.
                        if (valuesToDecrypt.ContainsKey(keyState.Key) && keyState.Value.Item1 != KeyState.Failed)
                            this.valuesToDecrypt.Remove(keyState.Key);
                    }


                    // We now log status here and log again on unprocessed key states rather than log twice in
                    // the same method
                    int failed = this.keyStates.Values.Where(t => t.Item1 == KeyState.Failed).Count();
                    int notfound = this.keyStates.Values.Where(t => t.Item1 == KeyState.NotFound).Count();
                    int keycount = this.keyStates.Values.Count();
                    // With no keys at all, 0 == 0 selects this first message, while the check
                    // below still reports the attempt as completed.
                    if (failed == keycount)
                    {
                        this.mLogger.Information("FES - Decryption Attempt {0} ({1}) failed {2:00.00}s", currentAttemptNo, this.transactionId, sw.Elapsed.TotalSeconds);
                    }
                    else if (failed > 0)
                    {
                        this.mLogger.Information("FES - Decryption Attempt {0} ({1}) failed to obtain some keys. {2:00.00}s", currentAttemptNo, this.transactionId, sw.Elapsed.TotalSeconds);
                    }
                    else if (notfound > 0)
                    {
                        this.mLogger.Information("FES - Decryption Attempt {0} ({1}) finished without {2} key(s). {3:00.00}s", currentAttemptNo, this.transactionId, notfound, sw.Elapsed.TotalSeconds);
                    }
                    else
                    {
                        this.mLogger.Information("FES - Decryption Attempt {0} ({1}) finished successfully. {2:00.00}s", currentAttemptNo, this.transactionId, sw.Elapsed.TotalSeconds);
                    }
                }
                catch (Exception e)
                {
                    this.mLogger.Error(e, "FES - Decryption failed. {0} ({1}) {2:00.00}s", currentAttemptNo, this.transactionId, sw.Elapsed.TotalSeconds);
                }

                // Evaluates if the transaction is still active - since we only want to throw exceptions 
                // in this case
                if (isActive)
                {
                    // Check for any failed keys
                    bool completed = !(
                                    this.keyStates.Values.Any(tup => tup.Item1 == KeyState.Failed));


                    // If successful return true
                    // If all failed return a known exception

                    if (!completed)
                    {
                        // Item2 is a string only for Failed keys, so this holds only when every
                        // key failed with a 403 message; a mix of errors returns false and lets
                        // the caller ask for a retry.
                        if (keyStates.Values.Select(t => t.Item2 as string).All(s => s?.StartsWith("HTTP 403: Forbidden") == true))
                        {
                            throw new KnownEncryptionException(FieldEncryptionService.InvalidCert);
                        }
                        else if (keyStates.Values.Select(t => t.Item2 as string).All(s => s?.StartsWith("HTTP 401: Unauthorized") == true))
                        {
                            throw new KnownEncryptionException(FieldEncryptionService.InvalidCredentials);
                        }
                    }

                    // True when no key is Failed; NotFound keys count as completed.
                    return completed;
                }
                else
                {
                    //Transaction has been cancelled by another one?
                    return true;
                }

            }

            /// <summary>
            /// The stopwatch was started in BeginDecryptionTransaction, so the logged time covers
            /// all attempts and any wait for the retry prompt. Dropping the link to the previous
            /// transaction lets its keys and values be collected.
            /// </summary>
            public void Finish()
            {
                Finished = true;
                transactionTime?.Stop();
                var elapsedTime = transactionTime?.Elapsed;

                if (this.lastTransaction != null)
                {
                    this.lastTransaction = null;
                    GC.Collect();
                }

                if (elapsedTime.HasValue)
                {
                    mLogger.Information($"FES - Decryption time to complete {elapsedTime?.TotalSeconds ?? -1 :00.00}s");
                }
            }

            /// <summary>
            /// Pulse wakes a failed attempt waiting in DecryptCollectedProperties; it then sees
            /// cancelled and ends without calling requestRetry.
            /// </summary>
            internal void Cancel()
            {
                lock (this)
                {
                    this.cancelled = true;
                    Monitor.Pulse(this);
                }
            }

            /// <summary>
            /// Called when the app reports it is waiting. During an attempt the indicator is shown
            /// now and hidden when that attempt ends; between attempts the pulse releases a failed
            /// attempt so it can ask for a retry. The flag stays set, so later attempts show the
            /// indicator at their start.
            /// </summary>
            internal void ShowDecryptionMessage()
            {
                lock (this)
                {
                    this.shouldShowDecryptionMessage = true;
                    if (decrypting)
                    {
                        this.parent.ShowDecryptionMessage();
                        this.showingDecryptMessage = true;
                    } else
                    {
                        Monitor.Pulse(this);
                    }
                }
            }
        }

        // Used to cancel old transactions
        IDecryptionTransaction CreateTransaction(Stopwatch sw)
        {
            // Any real current transaction becomes the new one's previous transaction; a mock one
            // is not passed on, because the cast gives null.
            if (this.Config?.FieldEncryptServiceUrl?.StartsWith("mock") == true)
            {
                return new MockDecryptionTransation();
            }

            return new DecryptionTransaction(this, sw, this.currentDecryptionTransaction as DecryptionTransaction);
        }

        /// <summary>
        /// The stopwatch starts here and measures the whole transaction. Creation and replacement
        /// happen under the service lock, so the old transaction's isActive turns false at that
        /// point. Callers get only a weak wrapper.
        /// </summary>
        public IDecryptionTransaction BeginDecryptionTransaction()
        {
            Stopwatch sw = new Stopwatch();
            sw.Start();
            lock (this)
            {
                currentDecryptionTransaction = CreateTransaction(sw);

                return new WeakDecryptionTransaction(currentDecryptionTransaction);
            }

        }

        internal void ShowDecryptionMessage()
        {
            // The busy text comes from the localization key "Encrypt_DecryptRouteData".
            this.progressIndicator.SetBusy(true, this.Localization.GetString("Encrypt_DecryptRouteData"), true, null);
        }

        internal void HideDecryptionMessage()
        {
            this.progressIndicator.SetBusy(false, null, false, null);
        }

        /// <summary>
        /// Takes the service lock and then the transaction's lock; there is nothing to do when no
        /// real transaction is current.
        /// </summary>
        public void WaitingForDecryption()
        {
            lock (this)
            {
                var trans = this.currentDecryptionTransaction as DecryptionTransaction;
                if (trans == null)
                    return;

                trans.ShowDecryptionMessage();
            }
        }
    }
}
