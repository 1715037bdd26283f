/*
 * Drives the text messaging screen: it loads messages, sends typed or canned text, and reacts to
 * incoming messages. Received messages arrive through the event broker subscription. That raises a
 * notification alert and, when this page is showing, reloads the list. Sending splits long text
 * into parts, sends each one through the text service and then reloads. Loading runs the retrieval
 * on a background task and overwrites Messages on the main thread. MessageItem wraps each stored
 * message with the formatted text, colours and layout values the view binds to.
 */
using System;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

using Xamarin.Forms;
using Unity;

using GARVEVEX.Foundation.Core.Collections;
using GARVEVEX.Foundation.Core.Extensions;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.Models;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.UnityExt.SimpleEventBroker;
using GARVEVEX.Foundation.Ui.Dialogs;

using Ralbebex.Mobile.Core.Events;
using Ralbebex.Mobile.Core.Util;
using Ralbebex.Mobile.Core.Messages;

using Ralbebex.Mobile.Persistence;
using Ralbebex.Mobile.Persistence.Entities;
using Ralbebex.Mobile.Persistence.Interfaces;

using Ralbebex.Mobile.Routing.Interfaces;
using Ralbebex.Mobile.Ui.Enums;
using Ralbebex.Mobile.Ui.Interfaces;
using Ralbebex.Mobile.Ui.Models;
using Ralbebex.Mobile.Ui.Services;

namespace Ralbebex.Mobile.Ui.ViewModels
{
    public class TextMessagingViewModel : MlxViewModel
    {
        [Unity.Dependency]
        public ITextMessageService TextService { get; set; }
        public Action<bool> AfterMessageLoad { get; set; }

        MessageItem selectedMessage;
        string recipientName;
        string subject;

        [SubscribesTo("TextMessageReceived", typeof(EventHandler<TextMessageReceivedEventArgs>))]
        public void OnTextMessageReceived(object sender, TextMessageReceivedEventArgs e)
        {
            // The unread count picks the singular text for exactly one message and the formatted
            // plural text otherwise.
            int unreadMessages = Container.Resolve<ITextMessageService>().UnreadMessagesCount;
            string content = "Text_NewMessageReceived";
            string description = unreadMessages == 1 ? Localization.GetString("Dashboard_MessageCountOne") :
                Localization.Format("Dashboard_MessageCount", unreadMessages);
            Container.Resolve<NotificationService>().RaiseWithAlertDialog(NotificationCategory.TextMessage, content, description);

            // Reloads without animation, and only when this page is current.
            if (IsCurrentPage)
            {
                LoadMessages(false);
            }
        }

        public CustomObservableCollection<MessageItem> Messages { get; set; }

        public TextMessagingViewModel()
        {
            Messages = new CustomObservableCollection<MessageItem>();
        }

        public string MessageText { get; set; }
        public string RecipientId { get { return selectedMessage?.UserId; } }
        public string RecipientName
        {
            // With no name set, this falls back to the first configured default recipient. First
            // needs that list to be non-empty.
            get { return string.IsNullOrEmpty(recipientName) ? Config.DefaultTextMessageRecipients.First() : recipientName; }
            set
            {
                recipientName = value;
                OnPropertyChanged("RecipientName");
            }
        }
        public string Subject
        {
            get { return subject; }
            set
            {
                subject = value;
                OnPropertyChanged("Subject");
            }
        }

        public MessageItem SelectedMessage
        {
            get { return selectedMessage; }
            set
            {
                selectedMessage = value;
                // Clearing the selection nulls the name, so the getter falls back to the default
                // recipient.
                RecipientName = selectedMessage?.UserName;
                // The current subject is kept when the selection is null or has no subject.
                Subject = selectedMessage?.Subject ?? Subject;
            }
        }

        public bool SubjectListEnabled { get { return Config.DefaultTextMessageSubjects.Any(); } }

        public bool InputGridVisible { get { return Config.Is2020Mode; } }

        public void SendMessage()
        {
            if (string.IsNullOrEmpty(MessageText))
            {
                return;
            }
            
            string message = MessageText;
            // Outside 2020 mode each part is at most 256 characters. 2020 mode sends the message
            // as one part.
            int max = Config.Is2020Mode ? int.MaxValue : 256;
            int charCount = 0;

            // if message is too long, break it up into pieces that don't split words
            var messageParts = message.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)
                .GroupBy(w => (charCount += (charCount % max + w.Length + 1 >= max ?
                    max - (charCount % max) : 0) + w.Length + 1) / max)
                .Select(g => string.Join(" ", g.ToArray())).ToArray();

            foreach (var messagePart in messageParts)
            {
                TextService.SendTextMessage(messagePart, RecipientId, RecipientName, Subject);
            }
            
            MessageText = string.Empty;
            OnPropertyChanged("MessageText");

            // Reloads so the sent parts appear in the list.
            LoadMessages();
        }

        public void LoadMessages(bool withAnimation = true)
        {
            // Retrieval runs off the UI thread. The Select projection is deferred by LINQ, so
            // BuildUp injects each MessageItem's services only when Overwrite enumerates the
            // result on the main thread.
            Task.Run(() => 
                    TextService.RetrieveMessages().Select(
                        m => Container.BuildUp(new MessageItem { Message = m })))
                .ContinueWith(messages => {
                    Device.BeginInvokeOnMainThread(() => {
                            Messages.Overwrite(messages.Result, false);
                            // The view callback receives the animation flag passed to
                            // LoadMessages.
                            AfterMessageLoad?.Invoke(withAnimation);
                        });
                });
        }

        public PopupListDialog CreateToolBarDialog()
        {
            var dialog = new PopupListDialog
            {
                Title = "TextMessage_PredefinedMessages"
            };
            // A null canned message list leaves the dialog with no options, and empty messages are
            // skipped.
            Config.CannedMessages?
                .Where(m => !string.IsNullOrEmpty(m.message))
                .ForEach(m => {
                    // Picking an option replaces the whole text being typed.
                    dialog.AddOption(m.message, () => ChangeText(m.message));
                });

            return dialog;
        }

        void ChangeText(string text)
        {
            MessageText = text;
            OnPropertyChanged("MessageText");
        }
    }

    /// <summary>
    /// Localization and Formatter are injected by BuildUp in LoadMessages and must be set before
    /// the formatted properties are read.
    /// </summary>
    public class MessageItem
    {
        [Unity.Dependency]
        public ILocalizationService Localization { get; set; }
        [Unity.Dependency]
        public IFormatService Formatter { get; set; }

        public string SubjectFormatted { get { return Localization.GetString(Message.IsDriverMessage ? "Text_Me" : "Text_Subject") + ": " + Message.Subject; } }
        public string Subject { get { return Message.Subject; } }
        public bool HasSubject { get { return !string.IsNullOrEmpty(Message.Subject); } }
        public string UserName { get { return Message.UserName; } }
        public string UserNameFormatted { get { return Localization.GetString(Message.IsDriverMessage ? "Text_To" : "Text_From") + ": " + Message.UserName; } }
        public string UserId { get { return Message.UserId; } }
        public bool HasUserName { get { return !string.IsNullOrEmpty(Message.UserName); } }
        public string Body { get { return Message.Body; } }
        public string TStamp
        {
            get
            {
                // The stored timestamp string is parsed and converted to local time before
                // display.
                DateTime parsedDT = DateTime.Parse(Message.TStamp);
                parsedDT = parsedDT.ToLocalTime();
                return parsedDT.ToString();
            }
        }

        public Color BackColor
        {
            get
            {
                // Driver messages take precedence. Otherwise the colour shows whether the message
                // has been viewed.
                return Formatter.GetColor(
                    Message.IsDriverMessage ? "TextMessage_DriverMessage_TextColor" :
                        Message.IsViewed ? "TextMessage_MessageRead_TextColor" :
                            "TextMessage_Default_TextColor");
            }
        }
        /// <summary>
        /// Driver messages are indented from the left and aligned to the end; received messages are
        /// indented from the right and aligned to the start.
        /// </summary>
        public Thickness Margin { get { return Message.IsDriverMessage ? new Thickness { Left = 20 } : new Thickness { Right = 20 }; } }
        public LayoutOptions HorizontalAllign { get { return Message.IsDriverMessage ? LayoutOptions.End : LayoutOptions.Start; } }
        public string Status { get { return Localization.GetString(!Message.IsDriverMessage ? "Text_Received" : "Text_Sent"); } }
        public TextMessageEntity Message { get; set; }
    }
}
