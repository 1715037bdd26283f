/*
 * Shows the Bluetooth scanner devices the scanning service reports, lets the user tap one to
 * connect or disconnect, and opens the pairing screen from a button. The page binds to itself, so
 * its properties feed the XAML. The device list is rebuilt when the page is created and again
 * whenever the application reports activation. Between appearing and disappearing, the page
 * listens to the service's connection events and the application status event, and on each
 * connection event it clears the busy indicator and refreshes the status text.
 */
using System;
using GARVEVEX.Foundation.Core.Collections;
using System.Linq;
using System.Text;
using System.Windows.Input;
using GARVEVEX.Foundation.Core.Interfaces;
using Ralbebex.Mobile.Core.Interfaces;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using GARVEVEX.Foundation.Core.UnityExt;

using Ralbebex.Mobile.Core.Extensions;

using Ralbebex.Mobile.Core.Enums;
using Ralbebex.Mobile.Core.Events;
using Ralbebex.Mobile.Ui.Views;
using Ralbebex.Mobile.Ui.ViewModels;
using Unity;
using GARVEVEX.Foundation.Ui.Dialogs;
using System.ComponentModel;


namespace Ralbebex.Mobile.Ui.Views.Xaml
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BluetoothDeviceListView : XamlViewBase
    {
        /// <summary>
        /// Kept as one delegate instance so the same handler that is added in OnAppearing can be
        /// removed in OnDisappearing.
        /// </summary>
        EventHandler OnBluetoothConnected { get; set; }

        public string ConnectionStatus 
        {
            // Read fresh from the service on each get, so bindings only update when
            // ConnectionStatus change notifications are raised.
            get { return BluetoothScanningService.CurrentStateDescription();  }
        }

        public string PairedDevicesHeading { get { return Localization.GetString("BTDLV_PairedDevices"); } }
        public string PairButtonText { get { return Localization.GetString("BTDLV_ClickToPair"); } }
        public ICommand PairButtonCommand
        {
            get
            {
                return new Command(PairDevice);
            }
        }

        private BluetoothDeviceInfo selectedDevice;
        public BluetoothDeviceInfo SelectedDevice
        {
            get
            {
                return selectedDevice;
            }
            set
            {
                selectedDevice = value;
                OnPropertyChanged("");
            }
        }

        public CustomObservableCollection<BluetoothDeviceInfo> Devices { get; } = new CustomObservableCollection<BluetoothDeviceInfo>();

        public BluetoothDeviceListView() : base(new MlxViewModel())
        {
            InitializeComponent();

            // Handles both ConnectionEstablished and ConnectionLost, and queues the work on the
            // main thread so the busy state and binding changes happen on the UI thread whichever
            // thread raised the event.
            OnBluetoothConnected = (sender, e) =>
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        Resolver.Resolve<IAppCenterReporterService>().TrackFeature(AppFeatures.FT_SCANNING);
                        MlxViewModel.SetBusy(false);
                        OnPropertyChanged("ConnectionStatus");
                    }
                    );
                };

            Title = Localization.GetString("BTDLV_SelectScanner");

            // Passing null for the event arguments makes UpdateDevices fill the list right away.
            UpdateDevices(this, null);

            BindingContext = this;
        }

        void UpdateDevices(object sender, ApplicationEventArgs e)
        {
            // A null argument means a direct call, and any other status than ACTIVATED is ignored.
            if(e == null || e.Status == ApplicationStatus.ACTIVATED)
            {
                var possibleDevices = BluetoothScanningService.PossibleDevices();
                Devices.Replace(possibleDevices.Select(d => new BluetoothDeviceInfo() { Name = d }));

                // Reselects the entry whose name matches the service's selection, or clears the
                // selection when no entry matches.
                SelectedDevice = Devices.FirstOrDefault(d => d.Name == BluetoothScanningService.SelectedDeviceName);
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            BluetoothScanningService.ConnectionEstablished += OnBluetoothConnected;
            BluetoothScanningService.ConnectionLost += OnBluetoothConnected;

			// Each subscription here has a matching removal in OnDisappearing, which stops a
			// hidden page from reacting to events.
			Container.Resolve<IApplicationService>().ApplicationStatusEvent += UpdateDevices;
        }
        
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
			Container.Resolve<IApplicationService>().ApplicationStatusEvent -= UpdateDevices;
            BluetoothScanningService.ConnectionEstablished -= OnBluetoothConnected;
            BluetoothScanningService.ConnectionLost -= OnBluetoothConnected;
        }

        protected void Disconnect()
        {
            BluetoothScanningService.Disconnect(false);
            SelectedDevice = null;
            OnPropertyChanged("ConnectionStatus");
        }

        void Handle_ItemTapped(object sender, Xamarin.Forms.ItemTappedEventArgs e)
        {
            if (e.Item is BluetoothDeviceInfo deviceInfo)
            {
                // Tapping the device that is already selected and still connected only offers to
                // disconnect. Tapping any other device, or the selected one while it is
                // disconnected, starts a connection.
                if (BluetoothScanningService.SelectedDeviceName == deviceInfo.Name && !BluetoothScanningService.IsDisconnected())
                {
                    new YesNoDialog()
                    {
                        Message = Localization.GetString("BTDLV_DisconnectScanner"),
                        OnOk = Disconnect
                    }.Show();

                    return;
                }

                BluetoothScanningService.SelectedDeviceName = deviceInfo.Name;
                // Disconnect is passed as a callback along with the connecting message, and the
                // busy state is cleared later by the connection event handler.
                MlxViewModel.SetBusy(true, Localization.GetString("BTDLV_Connecting"), true, Disconnect);
                BluetoothScanningService.EnableScanner(true);
                OnPropertyChanged("ConnectionStatus");
            }
        }

        protected void PairDevice()
        {
            BluetoothScanningService.NavigateToPairingScreen();
        }

        public class BluetoothDeviceInfo
        {
            public string Name {get;set;}
        }
    }
}
