/*
 * Backs a communications status screen that polls the communicator and the platform service and
 * shows the results as text and icons. The constructor resolves both services, and StartTimers
 * schedules Refresh to run every two seconds. Each Refresh reads network connectivity, last
 * latency, last send time, last command and queue count, then writes them into properties that
 * raise change notifications. The label properties return fixed resource keys, and the icon
 * getters build an image from a file name on each read, except the check and cross marks, which
 * are cached.
 */
using Ralbebex.Mobile.Communication.Enums;
using Ralbebex.Mobile.Communication.Interfaces;
using Ralbebex.Mobile.Core.Enums;
using Ralbebex.Mobile.Core.Interfaces;
using GARVEVEX.Foundation.Core.Models;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.Utils;
using GARVEVEX.Foundation.Ui.Controls.Utilities;
using Xamarin.Forms;
using Ralbebex.Mobile.Core.Interfaces.Models;

namespace Ralbebex.Mobile.Ui.ViewModels
{
    /// <summary>
    /// Comm status ViewModel
    /// </summary>
    public class CommStatusViewModel : MlxViewModel 
    {
        /// <summary>
        /// Shown in place of latency, last send time or last command whenever the communicator has
        /// no usable value for it.
        /// </summary>
        private const string UndefinedValue = "---";
        public ICommunicator Comm { get; set; }
        public IPlatformSpecificService PlatformSpecificService { get; set; }

        /// <summary>
        /// Both services are resolved here, before any timer starts, because every Refresh call
        /// uses them.
        /// </summary>
        public CommStatusViewModel()
        {
            Comm = Resolver.Resolve<ICommunicator>();
            PlatformSpecificService = Resolver.Resolve<IPlatformSpecificService>();
        }

        public ImageSource EnvironmentImage
        {
            get 
            {
                return ImageUtil.GetImageSource("SendingDevice.png");
            }
        }

        public string EnvironmentLabel
        {
            get { return "Communication_Environment"; }
        }

        public string EnvironmentValue
        {
            get
            {
                // If Config or its ApplicationInfo is null, or the environment matches none of the
                // cases below, the getter falls through to the not-activated string.
                IApplicationInfo appInfo = Config?.ApplicationInfo;
                if (appInfo != null)
                {
                    switch (appInfo.Environment)
                    {
                        case Mobile.Core.Enums.Environment.PreProduction:
                            return Localization.GetString("Commumication_PreProduction");
                        case Mobile.Core.Enums.Environment.Production:
                            return Localization.GetString("Commumication_Production");
                        case Mobile.Core.Enums.Environment.DisasterRecovery:
                            return Localization.GetString("Commumication_DisasterRecovery");
                        case Mobile.Core.Enums.Environment.Customer:
                            // Customer is the only environment shown through its enum string
                            // rather than a fixed resource key.
                            return Localization.GetEnumString(appInfo.Environment);
                        case Mobile.Core.Enums.Environment.Lab:
                            return Localization.GetString("Commumication_Lab");
                    }
                }

                return Localization.GetString("Communication_NotActivated");
            }
        }
        #region Network
        /// <summary>
        /// Created on first use and then reused, so repeated refreshes assign the same instance and
        /// NetworkCellImage's inequality check skips notifying when connectivity has not changed.
        /// </summary>
        private ImageSource _checked;
        private ImageSource Checked
        {
            get
            {
                return (_checked ?? (_checked = ImageUtil.GetImageSource("checkmark.png")));
            }
        }

        private ImageSource _unChecked;
        private ImageSource UnChecked
        {
            get
            {
                return _unChecked ?? (_unChecked = ImageUtil.GetImageSource("crossmark.png"));
            }
        }

        private ImageSource _networkImage;
        public ImageSource NetworkCellImage
        {
            get
            {
                return _networkImage;
            }
            set
            {
                // Raises a change only when the reference differs, so a refresh that reassigns the
                // same cached image is silent.
                if (_networkImage != value)
                {
                    _networkImage = value;
                    OnPropertyChanged("NetworkCellImage");
                }
            }
        }

        public string NetworkAvailabilityLabel
        {
            get { return "Communication_Network"; }
        }

        private string _networkAvailabilityValue;
        public string NetworkAvailabilityValue
        {
            get { return _networkAvailabilityValue; }
            // Unlike NetworkCellImage, this and the other text setters notify on every assignment,
            // even when the value is unchanged.
            set
            {
                _networkAvailabilityValue = value;
                OnPropertyChanged("NetworkAvailabilityValue");
            }
        }
        #endregion
        #region Message
        public ImageSource MsgCellImage
        {
            get
            {
                return ImageUtil.GetImageSource("Comm_Message.png");
            }
        }

        public string MessageQueueLabel
        { 
            get { return "Communication_MessageQueue"; }
        }

        private string _messageQueue;

        public string MessageQueueValue
        {
            get { return _messageQueue; }
            set
            {
                _messageQueue = value;
                OnPropertyChanged("MessageQueueValue");
            }
        }

        public bool IsQueueCountVisible
        {
            get
            {
                // Recomputed on every read: the count is visible only while the communicator
                // reports a non-null queue count.
                return Comm.MessageQueueCount != null; 
            }
        }

        public string LastMessageSentLabel
        { 
            get { return "Communication_LastMessage"; }
        }

        private string _lastMessageSentValue = "";
        public string LastMessageSentValue
        {
            get { return _lastMessageSentValue; }
            set
            {
                _lastMessageSentValue = value;
                OnPropertyChanged("LastMessageSentValue");
            }
        }

        public ImageSource TimeImage
        {
            get
            {
                
                return ImageUtil.GetImageSource("ic_action_time.png");
            }
        }

        public string LastMessageSentTimeLabel
        { 
            get { return "Communication_LastSendTime"; }
        }

        private string _lastMessageSentTimeValue = "";
        public string LastMessageSentTimeValue
        {
            get { return _lastMessageSentTimeValue; }
            set
            {
                _lastMessageSentTimeValue = value;
                OnPropertyChanged("LastMessageSentTimeValue");
            }
        }

        public string LastMessageLatencyTimeLabel
        { 
            get { return "Communication_LastSendLatency"; }
        }

        private string _lastMessageLatencyTimeValue;
        public string LastMessageLatencyTimeValue
        {
            get { return _lastMessageLatencyTimeValue; }
            set
            {
                _lastMessageLatencyTimeValue = value;
                OnPropertyChanged("LastMessageLatencyTimeValue");
            }
        }

        #endregion

        /// <summary>
        /// Period in milliseconds; 2000 becomes a TimeSpan of two seconds.
        /// </summary>
        private const int REFRESH_UPDATE_PERIOD = 2000;

        public override void StartTimers()
        {
            base.StartTimers();
            // Passes the token from TimerTokenSource, so the periodic Refresh is tied to that
            // source's cancellation.
            PeriodicTask.Run(Refresh, new System.TimeSpan(0, 0, 0, 0, REFRESH_UPDATE_PERIOD), TimerTokenSource.Token);
        }

        public void Refresh()
        {
            bool b = PlatformSpecificService.NetworkIsConnected();
            NetworkAvailabilityValue = b ? Localization.GetString("Common_Available") : Localization.GetString("Common_NotAvailable");
            NetworkCellImage = b ? Checked : UnChecked;

            var latency = Comm.Latency;
            // Latency is nullable: a value of 120 is formatted through Communication_LatencyMSecs,
            // and null shows the "---" placeholder.
            LastMessageLatencyTimeValue = latency != null ? Localization.Format("Communication_LatencyMSecs", latency.Value) : UndefinedValue;

            var lastSend = Comm.LastSendTime;
            // Send times that fail IsValidDateTime show the placeholder instead of a formatted
            // time.
            if (lastSend.IsValidDateTime())
            {
                LastMessageSentTimeValue = Localization.FormatTime(lastSend, false);
            }
            else
            {
                LastMessageSentTimeValue = UndefinedValue;
            }

            var command = Comm.LastCommand;
            // Commands.All is treated as "no last command" and shown as the placeholder; any other
            // command is shown through its enum string.
            LastMessageSentValue = (command == Commands.All) ? UndefinedValue : Localization.GetEnumString(command);
            // When the count is null, MessageQueueValue is not updated and keeps its previous
            // text.
            if (IsQueueCountVisible)
            {
                MessageQueueValue = Localization.Format("Communication_Messages", Comm.MessageQueueCount);
            }
            // Raised on every refresh because IsQueueCountVisible has no backing field, so the
            // view must be told to read it again.
            OnPropertyChanged("IsQueueCountVisible");
        }
    }
}
