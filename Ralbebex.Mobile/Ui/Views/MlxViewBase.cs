/*
 * Serves as the common base for the app's pages. It resolves shared services from the container,
 * builds localized labels, entries, buttons and dialogs, and manages scanner buttons and page
 * lifetime. The constructor binds the scanning and connect flags to view model properties when a
 * view model exists. BuildButtonBar creates the scan or Bluetooth-connect buttons and stores the
 * connection handlers in fields; OnAppearing reattaches those handlers and OnDisappearing detaches
 * them, so the subscriptions follow the page's visibility. When a page is left, Clear removes the
 * page and its view model from the container and schedules a garbage collection. A once-per-second
 * loop keeps the page's time property refreshing while the page is current.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Ralbebex.Mobile.Core.Interfaces.Models;
using Ralbebex.Mobile.Ui.Core;
using Ralbebex.Mobile.Ui.Core.Views;
using Ralbebex.Mobile.Ui.Helpers;
using Ralbebex.Mobile.Ui.Interfaces;
using Ralbebex.Mobile.Ui.UiElements;
using Ralbebex.Mobile.Ui.ViewModels;
using Ralbebex.Mobile.UiControls.Models;
using Ralbebex.Mobile.UiControls.Interfaces;
using Ralbebex.Mobile.UiControls.CSharpControls;
using GARVEVEX.Foundation.Core.Enums;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Ui.Controls.Utilities;
using GARVEVEX.Foundation.Ui.Dialogs;
using Xamarin.Forms;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Ui.Views.Xaml;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Ui.Core.Interfaces;

namespace Ralbebex.Mobile.Ui.Views
{
    /// <summary>
    /// MLX-specific Page base class containing common ViewModel properties and
    /// and common control construction and handling code.
    /// </summary>
    public class MlxViewBase : XScannableView, IClearablePage
    {
        #region Common

        /// <summary>
        /// These fields hold the handlers created by BuildButtonBar, so that exactly these delegate
        /// instances can later be unsubscribed. They stay null until a bar with a Bluetooth connect
        /// button is built.
        /// </summary>
        private EventHandler connectionGained;
        private EventHandler connectionLost;

        public IStyleService StyleService { get; }
        public IFormatService Formatter { get; }
        public IPlatformSpecificService PlatformSpecificService { get; }
        public IFieldEncryptionService Decrypter { get; }
        public IApplicationInfo AppInfo { get; }
        public PagePresentationMode PresentationMode { get; set; }

        /// <summary>
        /// Reads the base's view model as the app-level view model type passed to the constructor.
        /// </summary>
        public new MlxViewModel MlxViewModel => (MlxViewModel) XViewModel;

        protected virtual string PageName { get; }

        public MlxViewBase(MlxViewModel viewModel) : base(viewModel)
        {
            // Each service is resolved once, when the page is constructed, and kept for the page's
            // lifetime.
            StyleService = Resolver.Resolve<IStyleService>();
            Formatter = Resolver.Resolve<IFormatService>();
            PlatformSpecificService = Resolver.Resolve<IPlatformSpecificService>();
            Decrypter = Resolver.Resolve<IFieldEncryptionService>();
            AppInfo = Resolver.Resolve<IApplicationInfo>();
            // This must come before IsItemClicked is set below, because that property reads and
            // writes through the click monitor.
            _clickMonitor = new ClickMonitor();

            // Strips "Page" and then "View" from the runtime type name to form the AutomationId
            // prefix. For example, MapWebViewPage becomes MapWebView and then MapWeb. Because
            // GetType is used, each subclass gets its own name.
            PageName = GetType().Name.Replace("Page", string.Empty).Replace("View", "");

            IsItemClicked = false;
            DialogBase.ToneEnabled = Config.MessageBoxToneEnabled;
            Padding = new Thickness(0);
            // This is the default title; subclass constructors run afterwards and can overwrite
            // it.
            Title = Localization.GetString("Common_AppName");

            // The binding paths are null when there is no view model, so a binding is only created
            // when one exists. The connect binding also requires a Bluetooth scanning service.
            if(ScanIsVisibleBindingPath != null)
              this.SetBinding(ScanningEnabledProperty, ScanIsVisibleBindingPath);

            if (BluetoothScanningService != null && ConnectIsVisibleBindingPath != null)
              this.SetBinding(ConnectEnabledProperty, ConnectIsVisibleBindingPath);
        }

        #region ReusedUIVariable

        /// <summary>
        /// A null enable function yields a command that is always executable.
        /// </summary>
        protected static Command CreateCommand(Action tap, Func<bool> enable = null)
        {
            if (enable == null)
            {
                return new Command(tap);
            }
            return new Command(tap, enable);
        }

        /// <summary>
        /// A default LayoutOptions is Start and non-expanding. So passing only horizontal also
        /// resets vertical to Start.
        /// </summary>
        protected static T WithLayoutOptions<T>(T view, LayoutOptions horizontal = new LayoutOptions(), LayoutOptions vertical = new LayoutOptions()) where T : View
        {
            view.HorizontalOptions = horizontal;
            view.VerticalOptions = vertical;
            return view;
        }

        protected static T WithMargin<T>(T view, Thickness margin) where T : View
        {
            view.Margin = margin;
            return view;
        }

        /// <summary>
        /// Returns the same label so calls can be chained inside initializers.
        /// </summary>
        protected static Label WithTextAlign(Label label, TextAlignment horizontal = TextAlignment.Start, TextAlignment vertical = TextAlignment.Start)
        {
            label.HorizontalTextAlignment = horizontal;
            label.VerticalTextAlignment = vertical;
            return label;
        }

        #endregion

        #region UiWidgetCreation

        /// <summary>
        /// The text argument is treated as a localization key, not literal text. The font size is
        /// only set for a non-default size, so Default keeps whatever the style gives.
        /// </summary>
        protected Label CreateLabel(string id, string text = null, NamedSize size = NamedSize.Default, FontAttributes attributes = FontAttributes.None)
        {
            text = Localization.GetString(text);
            var label = new Label
            {
                Text = text,
                FontAttributes = attributes,
                HorizontalOptions = LayoutOptions.Start,
                AutomationId = id
            };
            if (size != NamedSize.Default)
            {
                label.FontSize = Device.GetNamedSize(size, label);
            }
            return label;
        }

        protected Label CreateFieldLabel(string id, string text)
        {
            return CreateLabel(id, text, NamedSize.Small, FontAttributes.Bold);
        }

        protected Label CreatePromptLabel(string id, string text)
        {
            // The prompt form of the text is fed through CreateLabel, which passes it to GetString
            // again.
            return CreateLabel(id, Localization.PromptString(text), NamedSize.Small, FontAttributes.Bold);
        }

        /// <summary>
        /// Here text is a binding path on the binding context, not display text.
        /// </summary>
        protected Label CreateDataLabel(string id, string text, NamedSize size = NamedSize.Default, FontAttributes attributes = FontAttributes.None)
        {
            var label = CreateLabel(id, null, size, attributes);
            label.SetBinding(Label.TextProperty, text);
            return label;
        }


        protected LabelViewLayout BuildLabelViewLayout(string id, string label, View view)
        {
            return new LabelViewLayout(CreateFieldLabel(id, label), view, 0);
        }

        /// <summary>
        /// The AutomationId is PageName + "_" + key, and the label gets a further "_Label" suffix.
        /// For example, key "Name" on MapWebViewPage gives "MapWeb_Name" and "MapWeb_Name_Label".
        /// The same key selects the entry's maximum length.
        /// </summary>
        protected View BuildEntry(string key, string prompt, string textPath)
        {
            var entry = new RestrictedEntry
            {
                MaxLengthKey = key,
                Keyboard = Keyboard.Text,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                AutomationId = PageName + "_" + key
            };
            entry.SetBinding(Entry.TextProperty, textPath);

            return BuildLabelViewLayout(entry.AutomationId + "_Label", prompt, entry);
        }


        protected XSubmitButton BuildSubmitButton(string id, string text, Command submit)
        {
            var button = new XSubmitButton
            {
                Text = Localization.GetString(text),
                Command = submit,
                VerticalOptions = LayoutOptions.Start,
                AutomationId = id
            };
            return button;
        }

        /// <summary>
        /// A convenience overload that wraps the action and optional enable check into a command.
        /// </summary>
        protected XSubmitButton BuildSubmitButton(string id, string text, Action tap, Func<bool> enable = null)
        {
            return BuildSubmitButton(id, text, CreateCommand(tap, enable));
        }

        protected XButton BuildCancelButton(string id, string text, Command cancel)
        {
            var button = new XButton
            {
                ButtonStyle = XButtonStyle.Neutral,
                Text = Localization.GetString(text),
                Command = cancel,
                VerticalOptions = LayoutOptions.Start,
                AutomationId = id
            };
            return button;
        }

        /// <summary>
        /// A convenience overload that wraps the action and optional enable check into a command.
        /// </summary>
        protected XButton BuildCancelButton(string id, string text, Action tap, Func<bool> enable = null)
        {
            return BuildCancelButton(id, text, CreateCommand(tap, enable));
        }

        #endregion

        #endregion

        #region Toolbar

        protected void CreateToolbar()
        {
            CreateToolbar(null);
        }

        protected void CreateToolbar(Action onClick, bool refreshActive = true, Func<string> inputMethod = null)
        {
            if (!Config.DisplayTimeAtStop)
            {
                inputMethod = null;
            }
            LayoutUtil.CreateToolbar(this, onClick);
        }

        #endregion


        #region DIALOG

        /// <summary>
        /// Exactly one of Message and RawMessage is set. With localizeMessage true, the message
        /// goes to Message; otherwise it goes to RawMessage and the other property stays null.
        /// </summary>
        public virtual void Alert(string message, string title = null, string okText = null, Action onOk = null,
                                  bool localizeMessage = true, bool canPlaySound = false)
        {
            DialogBase alert = new AlertDialog();
            alert.Title = title;
            alert.OkText = okText;
            alert.OnOk = onOk;
            alert.PlayBadBeep = canPlaySound;
            alert.Message = localizeMessage ? message : null;
            alert.RawMessage = localizeMessage ? null : message;
            alert.Show();
        }

        /// <summary>
        /// Mirrors Alert, and onConfirm receives the user's choice as a bool.
        /// </summary>
        public virtual void Confirm(string message, Action<bool> onConfirm, string title = null,
                                    string okText = null, string cancelText = null, bool localizeMessage = true, bool canPlaySound=false)
        {
            DialogBase confirm = new ConfirmationDialog
            {
                Title = title,
                OkText = okText,
                CancelText = cancelText,
                OnConfirm = onConfirm,
                PlayBadBeep = canPlaySound,
                Message = localizeMessage ? message : null,
                RawMessage = localizeMessage ? null : message
            };
            confirm.Show();
        }
        #endregion
        
          #region AppSpecificNonUi
        /// <summary>
        /// Resolves the platform service on every read, so the value follows the current
        /// orientation.
        /// </summary>
        public bool IsPortrait => Resolver.Resolve<IPlatformService>().DeviceOrientation == DeviceOrientation.Portrait;
          #endregion


        #region UIEvents

        /// <summary>
        /// Delegates to the click monitor. A new size allocation resets it.
        /// </summary>
        protected virtual bool IsItemClicked
        {
            get => _clickMonitor.IsItemClicked;
            set => _clickMonitor.IsItemClicked = value;
        }

        private readonly ClickMonitor _clickMonitor;

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Removing first keeps a single copy of the handlers that BuildButtonBar attached.
            if (BluetoothScanningService != null && IsScannablePage)
            {
              BluetoothScanningService.ConnectionEstablished -= connectionGained;
              BluetoothScanningService.ConnectionLost -= connectionLost;
              BluetoothScanningService.ConnectionEstablished += connectionGained;
              BluetoothScanningService.ConnectionLost += connectionLost;
            }
            // Runs on every appearance.
            StartTimer();
        }

        /// <summary>
        /// Runs only when the view model asks both to update and to show the page time. The loop is
        /// posted to the main thread and awaits each one-second delay, so the UI is not blocked. It
        /// raises CurrentTimeForPage on the view model until IsCurrentPage turns false; that check
        /// happens before each delay.
        /// </summary>
        private void StartTimer()
        {
            if (MlxViewModel != null && MlxViewModel.UpdateTimeForPage && MlxViewModel.ShowTimerForPage)
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    while (MlxViewModel.IsCurrentPage)
                    {
                        await Task.Delay(1000);
                        MlxViewModel.OnPropertyChanged(nameof(MlxViewModel.CurrentTimeForPage));
                    }
                });
            }
        }

        public virtual void Refresh()
        {
        }

        /// <summary>
        /// Set only once cleanup has actually removed dependencies, which makes repeated Clear
        /// calls return early.
        /// </summary>
        public bool IsCleared { get; private set; }

        /// <summary>
        /// Cleanup needs a view model, and neither the page type nor the view model type may be
        /// registered in the container. Otherwise a warning is logged and IsCleared stays false, so
        /// a later call tries again. After cleanup, a pool task waits three seconds and then forces
        /// a collection. Exceptions are logged, not rethrown.
        /// </summary>
        public void Clear()
        {
            var pageType = GetType();

            if (IsCleared)
            {
                return;
            }

            Logger?.Debug($"-- Cleaning \"{pageType.FullName}\"");

            if (MlxViewModel == null)
            {
                Logger?.Debug($"-- ViewModel is null for \"{pageType.FullName}\"");
            }

            try
            {
                if (!Resolver.IsRegistered(pageType) && MlxViewModel != null && !Resolver.IsRegistered(MlxViewModel.GetType()))
                {
                  Resolver.RemoveDependencies(MlxViewModel);
                  Resolver.RemoveDependencies(this);
                  IsCleared = true;
                  Task.Run(async () =>
                    {
                        await Task.Delay(3000);
                        Logger?.Information(pageType.Name + " GC.Collect");
                        GC.Collect();
                      
                    });
                }
                else
                {
                    Logger.Warning(pageType.Name + " or its view model is registered in the application container");
                }
            }
            catch (Exception e)
            {
                Logger?.Error($"-- Error cleaning the page \"{pageType.FullName}\"", e);
            }
        }

        protected override void OnDisappearing()
        {
            // The current-page service is told first, before any cleanup takes place.
            Resolver.Resolve<ICurrentPageService>().IsDisappearing(this);
            // Pages are only cleared when they are being left, not when they are merely hidden by
            // another page.
            if (IsLeaving)
            {
                Clear();
            }
            base.OnDisappearing();
            // Unsubscribes the handlers that were attached in BuildButtonBar, so the scanner
            // service no longer keeps this page alive; OnAppearing attaches them again.
            if (BluetoothScanningService != null && IsScannablePage)
            {
              BluetoothScanningService.ConnectionEstablished -= connectionGained;
              BluetoothScanningService.ConnectionLost -= connectionLost;
            }
          
        }

        protected override void OnPropertyChanged(string propertyName = "")
        {
            // Change notifications on the page are suppressed while its view model reports that it
            // is not the current page. Without a view model they pass through.
            if (MlxViewModel?.IsCurrentPage ?? true)
            {
                base.OnPropertyChanged(propertyName);
            }
        }

        /// <summary>
        /// Bypasses the current-page check above.
        /// </summary>
        protected void ForcePropertyChanged(string propertyName = "")
        {
            base.OnPropertyChanged(propertyName);
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            // A new size, for example after rotation, clears the clicked flag so items can be
            // tapped again.
            base.OnSizeAllocated(width, height);
            IsItemClicked = false;
        }

        #endregion

          /// <summary>
          /// The placeholder is only localized when a key is given. The text falls back to an empty
          /// string, and the binding is only added when a property name is supplied.
          /// </summary>
          protected Entry BuildEntryField(string propName, string placeholderRscId = null, string text = null)
        {
            var entry = new Entry
            {
                Keyboard = Keyboard.Text,
                Placeholder = placeholderRscId != null ? Localization.GetString(placeholderRscId) : null,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Text = text ?? ""
            };
            if (propName != null)
            {
                entry.SetBinding(Entry.TextProperty, propName);
            }
            return entry;
        }
      
        protected StackLayout CreateEmptyLayout()
        {
            return new StackLayout { IsVisible = false };
        }

        /// <summary>
        /// The branches are exclusive. A Bluetooth scanner gets the connect button. Otherwise, a
        /// page without a physical scanner gets the on-screen scan buttons. In every other case the
        /// bar is returned empty.
        /// </summary>
        protected virtual PageButtonBar BuildButtonBar()
        {
            PageButtonBar bar = new PageButtonBar();
    
            if (IsScannablePage && HasBluetoothScanner)
            {
              bar.AddButton("PageButtonBar_ConnectBluetoothScanner", "Common_Connect", "ScanBlueWL.png", OpenDeviceList, ConnectIsVisibleBindingPath);

              // The handlers are kept in fields so that OnDisappearing can detach exactly these
              // instances. The service may raise events off the UI thread, so updates go to the
              // main thread. A rebuilt bar first detaches the handlers of the previous one.
              BluetoothScanningService.ConnectionEstablished -= connectionGained;
              BluetoothScanningService.ConnectionLost -= connectionLost;
              connectionGained = (e, s) =>
              {
                Device.BeginInvokeOnMainThread(() =>
                {
                  // When a connection is made, the connect button is hidden; when it is lost, the
                  // button is shown again.
                  MlxViewModel.ConnectIsVisible = false;
                  MlxViewModel.OnPropertyChanged(ConnectIsVisibleBindingPath);
                });
              };
              connectionLost = (e, s) =>
              {
                Device.BeginInvokeOnMainThread(() =>
                {
                  MlxViewModel.ConnectIsVisible = true;
                  MlxViewModel.OnPropertyChanged(ConnectIsVisibleBindingPath);
                });
              };
              
              BluetoothScanningService.ConnectionEstablished += connectionGained;
              BluetoothScanningService.ConnectionLost += connectionLost;
            }
            else if (IsScannablePage && !HasPhysicalScanner)
            {
                  bar.AddButton("Common_Scan", "Scan.png", this.ScanBarcode, ScanIsVisibleBindingPath);
                  bar.AddButton("Common_ScanHide", "Scan.png", ScanOff, ScanOffIsVisibleBindingPath);

                  // Gives the two visibility paths a view model to resolve against.
                  bar.BindingContext = MlxViewModel;
            }
            return bar;
        }

          protected virtual void ScanOff()
          {
            // Hides the embedded scan layout, which is also the visibility source of the scan-off
            // button.
            MlxViewModel.IsEmbeddedScanLayoutVisible = false;
          }

        private void OpenDeviceList()
        {
          Navigation.PushAsync<BluetoothDeviceListView>();
            
        }
       

        protected void RemoveBackButtonForiOS()
        {
            ExtDevice.OnPlatform(() => { NavigationPage.SetHasBackButton(this, false); });
        }

          /// <summary>
          /// These paths are view model property names, or null without a view model; the
          /// constructor relies on the null to skip its bindings.
          /// </summary>
          private string ScanIsVisibleBindingPath  
          {
            get
            {
              if (MlxViewModel == null) return null;
              else return nameof(MlxViewModel.ScanIsVisible);
            }
          }
          private string ScanOffIsVisibleBindingPath
          {
            get
            {
              if (MlxViewModel == null) return null;
              else return nameof(MlxViewModel.IsEmbeddedScanLayoutVisible);
            }
          }

          private string ConnectIsVisibleBindingPath
          {
            get
            {
              if (MlxViewModel == null) return null;
              else return nameof(MlxViewModel.ConnectIsVisible);
            }
          }

          /// <summary>
          /// Sets the same flag as the connection handlers and raises its change on the view model.
          /// </summary>
          protected override void UpdateBluetothConnectControl(bool connectIsVisible)
          {
            MlxViewModel.ConnectIsVisible = connectIsVisible;
            MlxViewModel.OnPropertyChanged(ConnectIsVisibleBindingPath);
          }


    }
}
