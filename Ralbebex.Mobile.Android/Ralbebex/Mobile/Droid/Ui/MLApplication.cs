/*
 * Hooks application start-up to log crashes from the Android runtime, the app domain and
 * unobserved tasks, and installs a process-wide server certificate check for ServicePointManager
 * connections. Task failures caused by a disposed MobileAuthenticatedStream are downgraded to a
 * warning and a reported event. Every other unobserved task failure is logged as fatal and thrown
 * again, wrapped.
 */
using Android.App;
using Android.Runtime;
using Android.OS;
using Ralbebex.Mobile.Android.Ui;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Core.Interfaces.Models;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using System;
using System.Net;
using System.Net.Http;
using System.Net.Security;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using Unity;

namespace Ralbebex.Mobile.Droid.Ui
{
    [Application]
    public class MLApplication : Application
    {
        public override void OnCreate()
        {
            base.OnCreate();
            global::Android.Runtime.AndroidEnvironment.UnhandledExceptionRaiser += AndroidEnvironment_UnhandledExceptionRaiser;
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
            TaskScheduler.UnobservedTaskException += TaskScheduler_UnobservedTaskException;
            // Assigning replaces any callback set earlier, for the whole process.
            ServicePointManager.ServerCertificateValidationCallback = CertificateValidationCallBack;
        }

        private void TaskScheduler_UnobservedTaskException(object sender, UnobservedTaskExceptionEventArgs e)
        {
            var errorMessage = "MobileLink Crash (Task)";
            // The exception is marked observed before any logging, so the original task failure
            // counts as handled whichever branch runs below.
            e.SetObserved();

            var logger = Resolver.Resolve<ILoggerService>();

            // Only the first inner exception is checked, and its ObjectName is compared ignoring
            // case, so an aggregate wrapping that disposed stream takes the warning path.
            if (e.Exception.InnerException is ObjectDisposedException && ((ObjectDisposedException)e.Exception.InnerException).ObjectName.Equals("MobileAuthenticatedStream", StringComparison.OrdinalIgnoreCase))
            {
                var deviceInfo = Resolver.Resolve<IDeviceInfo>();

                logger.Warning(e.Exception, errorMessage);

                var appCenterReporter = Resolver.Resolve<IAppCenterReporterService>();
                // Without a reporter the warning is the only record, and the method still returns
                // without throwing.
                if (appCenterReporter == null)
                    return;

                appCenterReporter.AddEvent("MobileAuthenticatedStream exception", new System.Collections.Generic.Dictionary<string, string>() {
                        { "DeviceId", deviceInfo.DeviceId },
                        { "AppVersion", Resolver.Resolve<Core.Interfaces.IPlatformSpecificService>().MLVersionFull() },
                    });

                return;
            }


            // Any other task failure is logged as fatal, and a new exception wrapping it is thrown
            // from the handler.
            logger.Fatal(e.Exception, errorMessage);
            throw new Exception(errorMessage, e.Exception);
        }

        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // AppContainer.Container builds the container on first access if nothing has built it
            // yet.
            AppContainer.Container.Resolve<ILoggerService>()
                     .Fatal((Exception)e.ExceptionObject, "MobileLink Crash (Domain exception)");
        }

        public MLApplication(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {

        }

        private void AndroidEnvironment_UnhandledExceptionRaiser(object sender, RaiseThrowableEventArgs e)
        {

            AppContainer.Container.Resolve<ILoggerService>()
                      .Fatal(e.Exception, "MobileLink Crash");

            // Handled is false unless another subscriber set it; only then is the app closed
            // through the platform service, after the fatal log above.
            if (e.Handled)
            {
                AppContainer.Container.Resolve<IPlatformSpecificService>().CloseMLX();
            }
        }

        /// <summary>
        /// Only a certificate with no policy errors is accepted; every other path, including the
        /// chain loop, ends in false. For example, a name mismatch alone skips the chain block, is
        /// logged, and returns false.
        /// </summary>
        private static bool CertificateValidationCallBack(object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            // If the certificate is a valid, signed certificate, return true.
            if (sslPolicyErrors == System.Net.Security.SslPolicyErrors.None)
            {
                return true;
            }

            // If there are errors in the certificate chain, look at each error to determine the cause.
            AppContainer.Container.Resolve<ILoggerService>().Error($"Certificate error: {certificate} \r\nPublic key: {certificate.GetPublicKeyString()}");
            if ((sslPolicyErrors & System.Net.Security.SslPolicyErrors.RemoteCertificateChainErrors) != 0)
            {
                if (chain != null && chain.ChainStatus != null)
                {
                    foreach (X509ChainStatus status in chain.ChainStatus)
                    {
                        // A self-signed certificate is recognised by equal subject and issuer
                        // strings. Statuses are checked in order, and the first one that is not
                        // NoError decides.
                        if ((certificate.Subject == certificate.Issuer) && (status.Status == X509ChainStatusFlags.UntrustedRoot))
                        {
                            // Self-signed certificates with an untrusted root are not valid.
                            return false;
                        }
                        else
                        {
                            if (status.Status != X509ChainStatusFlags.NoError)
                            {
                                // If there are any other errors in the certificate chain, the certificate is invalid,
                                // so the method returns false.
                                return false;
                            }
                        }
                    }
                }
                return false;
            }

            return false;
        }
    }
}
