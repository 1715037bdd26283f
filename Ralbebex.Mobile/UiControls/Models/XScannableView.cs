/*
 * Abstract page base that turns barcode scanners on and off and passes scanned barcodes to
 * registered entry fields. When the page appears, or when either bindable scanning flag changes,
 * UpdateScanner pushes the configuration to the scanning service. It enables that scanner only
 * when the page is marked scannable, the configured mode allows scanning and ScanningEnabled is
 * true, and it enables a Bluetooth scanner whenever the page allows scanning. Barcodes arrive from
 * an explicit ScanBarcode call or from the broker's "BarcodeScanEvent". Only the page whose view
 * model reports itself current handles broker events. Subclasses supply the Bluetooth connect
 * control.
 */
using System;
using Ralbebex.Mobile.Core.Extensions;
using Ralbebex.Mobile.Ui.Core.Views;
using Ralbebex.Mobile.UiControls.Constants;
using Ralbebex.Mobile.UiControls.Interfaces;
using Ralbebex.Mobile.UiControls.Utilities;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Scanning.Enums;
using GARVEVEX.Foundation.Scanning.Interfaces;
using GARVEVEX.Foundation.Scanning.Models;
using GARVEVEX.Foundation.Ui.Controls.XamlForms;
using GARVEVEX.Foundation.Ui.Core.Interfaces;
using Unity;
using Xamarin.Forms;

namespace Ralbebex.Mobile.UiControls.Models
{
    public abstract class XScannableView : XContentPage, ICurrentPageTrackerOwner
    {
        public new static Xamarin.Forms.Application App => Xamarin.Forms.Application.Current;
        /// <summary>
        /// These dependencies are resolved once, when the page is constructed.
        /// </summary>
        public IUnityContainer Container { get; } = Resolver.Resolve<IUnityContainer>();

        protected IScanningService ScanningService { get; } = Resolver.Resolve<IScanningService>();
        protected IBluetoothScanningService BluetoothScanningService { get; } = Resolver.Resolve<IBluetoothScanningService>();

        public ScannableFieldList ScannableFields { get; } = new ScannableFieldList();

        public XScannableView(Ralbebex.Mobile.Ui.Core.XViewModel viewModel) : base(viewModel)
        {
            Logger.Information("Create " + GetType().Name);
        }


        protected override void OnAppearing()
        {
            base.OnAppearing();
            ScannableFields.unfocusOnScan = false;
            UpdateScanner();
        }


        #region ICurrentPageTracker implementation

        public ICurrentPageTracker CurrentPageTracker => ViewModel;

        private XScannableViewModel ViewModel
        {
            // Throws InvalidCastException if the page was built with a view model that is not an
            // XScannableViewModel.
            get { return (XScannableViewModel)XViewModel; }
        }

        #endregion


        #region Scanning settings

        private static void OnScanningFlagsChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as XScannableView)?.UpdateScanner();
        }

        /// <summary>
        /// Is this page made for scanning?
        /// </summary>
        public bool IsScannablePage { get; set; }


        /// <summary>
        /// Can we currently scan?
        /// </summary>
        public bool ScanningEnabled
        {
            get { return (bool)GetValue(ScanningEnabledProperty); }
            set { SetValue(ScanningEnabledProperty, value); }
        }
        public static readonly BindableProperty ScanningEnabledProperty =
            BindableProperty.Create(nameof(ScanningEnabled), typeof(bool), typeof(XScannableView), true, BindingMode.OneWay, null, OnScanningFlagsChanged);


        /// <summary>
        /// Can we currently connect?
        /// </summary>
        public bool ConnectEnabled
        {
            get { return (bool)GetValue(ConnectEnabledProperty); }
            set { SetValue(ConnectEnabledProperty, value); }
        }
        public static readonly BindableProperty ConnectEnabledProperty =
            BindableProperty.Create(nameof(ConnectEnabled), typeof(bool), typeof(XScannableView), true, BindingMode.OneWay, null, OnScanningFlagsChanged);


        /// <summary>
        /// Does this device have a physical Barcode scanner?
        /// </summary>
        public bool HasPhysicalScanner => ScanningService?.HasPhysicalScanner() ?? false;

        public bool HasBluetoothScanner => BluetoothScanningService?.HasPhysicalScanner() ?? false;


        /// <summary>
        /// IsScannablePage is a plain property, so a change to it takes effect only at the next
        /// UpdateScanner call.
        /// </summary>
        public bool PageAllowsScanning => IsScannablePage && Config.ModeAllowsScanning;


        protected bool UseContinuousScan { get; set; }

        #endregion


        protected void UpdateScanner()
        {
            if (ScanningService != null)
            {
                ScanningService.LogBarcodes = Config.LogBarcodes;
                ScanningService.ContinuousScanning = Config.EnableContinuousScanning;
                // Continuous scanning here comes from Config; ScanBarcode replaces it with
                // UseContinuousScan before each read.
                ScanningService.EnableScanner(PageAllowsScanning && ScanningEnabled);
            }

            if (BluetoothScanningService != null && PageAllowsScanning)
            {
                // The connect control is shown while the Bluetooth scanner reports itself
                // disconnected. The Bluetooth scanner is enabled whatever the value of
                // ScanningEnabled.
                UpdateBluetothConnectControl(BluetoothScanningService.IsDisconnected());
                BluetoothScanningService.EnableScanner(true);
            }
        }

        protected void RegisterScannableField(XFormEntryField field, Action<XFormEntryField> onFocus)
        {
            // The focus callback is invoked with no null check here, so this overload needs a
            // non-null onFocus; the Entry overload below accepts null.
            ScannableFields.Add(field, (s, e) =>
            {
                onFocus(field);
            });
        }

        protected void RegisterScannableField(Entry entry, Action<Entry> onFocus = null)
        {
            ScannableFields.Add(entry, (s, e) =>
            {
                onFocus?.Invoke(entry);
            });
        }

        protected virtual async void ScanBarcode()
        {
            ScanningService.ContinuousScanning = UseContinuousScan;
            var result = await ScanningService.ReadAsync();

            // A cancelled read is dropped. Every other status reaches HandleBarcode after
            // RemoveFNC1 is applied.
            if (result.Status != BarcodeStatus.Cancel)
            {
                HandleBarcode(result.RemoveFNC1());
            }
        }

        protected virtual void HandleBarcode(BarcodeResult result)
        {
            // By default the barcode goes to ScannableFields; subclasses can override this to
            // handle it themselves.
            ScannableFields.HandleBarcode(result);
        }


        [GARVEVEX.Foundation.Core.UnityExt.SimpleEventBroker.SubscribesTo("BarcodeScanEvent", typeof(EventHandler<ScanningEventArgs>))]
        public void OnBarcodeScan(object sender, ScanningEventArgs e)
        {
            // Every subscribed page receives the broker event, so a page that is not current, or
            // has no tracker, ignores it.
            if (CurrentPageTracker?.IsCurrentPage ?? false)
            {
                if (e?.BarcodeResult != null)
                {
                    // Handling is moved to the main thread before any field is touched.
                    Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
                    {
                        HandleBarcode(e.BarcodeResult.RemoveFNC1());
                    });
                }
            }
        }

        /// <summary>
        /// Receives the Bluetooth service's IsDisconnected result. Overrides must match this name
        /// as spelled.
        /// </summary>
        protected abstract void UpdateBluetothConnectControl(bool connectIsVisible);
    }
}
