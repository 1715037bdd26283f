/*
 * Polls the SSO service for expired authentication after StartTimer is called. Once auth is
 * expired and no stop is in service, it stops polling. It then either shows an alert whose OK runs
 * the supplied callback or, if that alert was already shown in this process, runs the callback
 * directly. StopTimer cancels polling.
 */
using System;
using System.Threading;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.Utils;
using GARVEVEX.Foundation.Ui.Dialogs;
using Ralbebex.Mobile.Communication.Interfaces;
using Ralbebex.Mobile.Routing.Model.Interfaces;

namespace Ralbebex.Mobile.Ui.Dialogs
{
    public class SsoAuthExpiredUtil
    {
        /// <summary>
        /// Static, so it is shared by every instance. StartTimer clears it when auth is not
        /// expired, treating that as a new login.
        /// </summary>
        static bool dialogDisplayed = false;    // Only display once for the whole app
        private CancellationTokenSource tokenSource = null;
        private const int TIMER_REFRESH_MSECS = 30000;
        private const int FAST_TIMER_REFRESH_MSECS = 1 * 1000;

        private Action OnAuthExpired { get; set; }

        public void StartTimer( Action onAuthExpired )
        {
            OnAuthExpired = onAuthExpired;

            tokenSource = new CancellationTokenSource();

            // dialog was displayed but not expired it's from a new login
            if( dialogDisplayed && !IsAuthExpired )
            {
                dialogDisplayed = false;
            }

            // Fast timer to get user out asap
            var refreshMsecs = dialogDisplayed ? FAST_TIMER_REFRESH_MSECS : TIMER_REFRESH_MSECS;
            PeriodicTask.Run( CheckAuthExpired, TimeSpan.FromMilliseconds( refreshMsecs ), tokenSource.Token );
        }

        public void StopTimer()
        {
            tokenSource?.Cancel( false );
            tokenSource = null;
        }

        private void CheckAuthExpired()
        {
            // Expiry is deferred while the serviced trip has a stop in service. A missing route or
            // trip counts as none in service.
            if ( IsAuthExpired && !HasStopInService )
            {
                StopTimer();

                if ( !dialogDisplayed )
                { 
                    dialogDisplayed = true;

                    new AlertDialog()
                    {
                        Message = "SsoAuthExpired_Message",
                        OnOk = OnAuthExpired,
                    }.Show();
                }
                else
                {
                    OnAuthExpired?.Invoke();
                }
            }
        }

        bool IsAuthExpired => Resolver.Resolve<ISsoService>().IsAuthExpired;
        bool HasStopInService => Resolver.Resolve<IRoute>()?.ServicedTrip?.HasStopInService ?? false;
    }
}
