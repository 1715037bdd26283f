/*
 * Android side of stop transfer over NFC push. It looks up the device's NFC adapter, keeps one
 * callback that packs the pending message into an NDEF record and one that reports a finished
 * push, and decodes NDEF payloads arriving in intents. The callbacks are created once and reused.
 * They are attached to the current Forms activity when the transfer screen appears and detached
 * when it hides or a transfer completes. Attaching and detaching both do nothing unless
 * TransferEnabled is set and an adapter exists.
 */
using Android.App;
using Android.Content;
using Android.Nfc;
using Ralbebex.Mobile.Android.Ui;
using Ralbebex.Mobile.Routing.Services;

using System;
using System.Text;

using Xamarin.Forms;
using Unity;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;

namespace Ralbebex.Mobile.Android.Ui.Services
{
    /// <inheritdoc />
    public class AndroidTransferStopsService : TransferStopsService
    {
        public AndroidTransferStopsService() : base()
        {
            // Fetches the adapter and builds the callbacks, then clears any callbacks on the
            // current activity so a new instance starts detached.
            CreateNFCCallbacks();
            UnregisterNFCCallbacks();
        }

        /* NFC Configuration */

        private NfcAdapter nfcAdapter;
        private CreateNdefMessageCallbackImpl createNdefMessageCallback;
        private OnNdefPushCompleteCallbackImpl onNdefPushCompleteCallbackImpl;

        /// <summary>
        /// Registration is per activity: both callbacks are bound to the activity Forms currently
        /// uses as its context, which must be an Activity for the cast to succeed.
        /// </summary>
        public override void OnDisplayNFCScreen()
        {
            // This is called from OnAppearing on the TransferStopsPage
            if (TransferEnabled && nfcAdapter != null)
            {
                var activity = (Activity)Xamarin.Forms.Forms.Context;
                nfcAdapter.SetNdefPushMessageCallback(createNdefMessageCallback, activity);
                nfcAdapter.SetOnNdefPushCompleteCallback(onNdefPushCompleteCallbackImpl, activity);
            }
        }

        public override void OnHideNFCScreen()
        {
            // This is called from OnDisappearing on the TransferStopsPage
            UnregisterNFCCallbacks();
        }

        /// <summary>
        /// Re-reads the default adapter before a transfer; the callback objects already created are
        /// kept.
        /// </summary>
        protected override void PrepareForNFCTransfer()
        {
            CreateNFCCallbacks();
        }

        public override void CompleteTransferStops()
        {
            base.CompleteTransferStops();

            // Remove the callbacks since the transfer has completed
            UnregisterNFCCallbacks();
        }

        public void ReadDataFromIntent(Intent intent)
        {
            var messages = intent.GetParcelableArrayExtra(NfcAdapter.ExtraNdefMessages);
            // The intent must carry at least one NDEF message with at least one record. Only the
            // first record of the first message is read, and its payload is decoded as UTF-8.
            var record = ((NdefMessage)messages[0]).GetRecords()[0];
            var receivedMessage = Encoding.UTF8.GetString(record.GetPayload());
            Logger.Information($"AndroidTransferStopsService: Parsed the following message from the NFC intent: {receivedMessage}");
            OnReceivedMessage(receivedMessage);
        }

        /// <inheritdoc />
        public override bool DeviceSupportsNFC()
        {
            return (nfcAdapter!= null);
        }

        /// <inheritdoc />
        public override bool NFCEnabled()
        {
            // Separates hardware that is present but switched off (DeviceSupportsNFC true,
            // NFCEnabled false) from no hardware at all.
            return (nfcAdapter != null && nfcAdapter.IsEnabled);
        }

        /// <inheritdoc />
        public override void PlatformSpecificEnableNFC()
        {
            Resolver.Resolve<IPlatformService>().OpenNFCSettings();
        }

        private void CreateNFCCallbacks()
        {
            this.nfcAdapter = NfcAdapter.GetDefaultAdapter(global::Android.App.Application.Context.ApplicationContext);

            if (this.nfcAdapter == null)
            {
                Resolver.Resolve<ILoggerService>()?.Warning("NFC not available");
            }

            // These null checks make repeated calls reuse the same callback objects, so
            // registering and clearing always refer to one pair.
            if (this.createNdefMessageCallback == null)
            {
                this.createNdefMessageCallback = new CreateNdefMessageCallbackImpl(this);
            }

            if (this.onNdefPushCompleteCallbackImpl == null)
            {
                this.onNdefPushCompleteCallbackImpl = new OnNdefPushCompleteCallbackImpl(this);
            }
        }

        private void UnregisterNFCCallbacks()
        {
            if (TransferEnabled && nfcAdapter != null)
            {
                try
                {
                    var activity = (Activity)Xamarin.Forms.Forms.Context;
                    
                    // Clearing is skipped on a finishing or destroyed activity, and an
                    // IllegalStateException from the adapter is logged as a warning rather than
                    // escaping.
                    if (!activity.IsFinishing && !activity.IsDestroyed)
                    {
                        nfcAdapter.SetOnNdefPushCompleteCallback(null, activity);
                        nfcAdapter.SetNdefPushMessageCallback(null, activity);
                    }
                }
                catch (Java.Lang.IllegalStateException ex)
                {
                    Logger.Warning($"OnHideNFCScreen got exception: {ex.Message}");
                }
            }
        }

        /* Callback Class Implementations */

        class CreateNdefMessageCallbackImpl : Java.Lang.Object, NfcAdapter.ICreateNdefMessageCallback
        {
            AndroidTransferStopsService OuterThis;

            public CreateNdefMessageCallbackImpl(AndroidTransferStopsService outerThis)
            {
                OuterThis = outerThis;
            }

            public NdefMessage CreateNdefMessage(NfcEvent e)
            {
                // The MIME type is application/vnd. followed by the app's package name. A null or
                // empty message is sent as the text <Empty>, so the payload is never empty.
                var message = new NdefMessage(
                    NdefRecord.CreateMime("application/vnd." + AppContainer.Container.Resolve<IPlatformService>().PackageName,
                    Encoding.UTF8.GetBytes(
                        string.IsNullOrEmpty(OuterThis.MessageToTransfer) ? "<Empty>" : OuterThis.MessageToTransfer)
                    )
                );

                return message;
            }
        }

        class OnNdefPushCompleteCallbackImpl : Java.Lang.Object, NfcAdapter.IOnNdefPushCompleteCallback
        {
            AndroidTransferStopsService OuterThis;

            public OnNdefPushCompleteCallbackImpl(AndroidTransferStopsService outerThis)
            {
                OuterThis = outerThis;
            }

            public void OnNdefPushComplete(NfcEvent e)
            {
                // Runs once the push has completed and forwards success to the shared transfer
                // logic.
                OuterThis.OnTransferSuccess();
            }
        }
    }
}
