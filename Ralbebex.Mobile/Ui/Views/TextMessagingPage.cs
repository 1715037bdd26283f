/*
 * Builds a chat screen: a message list bound to the view model's Messages, with an input area
 * below it for recipient, subject, message text and a send button. The constructor builds both
 * parts and stacks them. It then sets the view model's AfterMessageLoad callback to scroll to the
 * newest message, and only after that asks the view model to load messages. When a cell for an
 * unviewed message appears, the message is flagged as viewed and an ITextMessageService marks it
 * read on a background task. The nested editor shows its placeholder as real gray text and clears
 * it on first focus. The send button does nothing while that placeholder is still showing.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Ralbebex.Mobile.Routing.Interfaces;
using Ralbebex.Mobile.Ui.ViewModels;
using Ralbebex.Mobile.UiControls.CSharpControls;
using GARVEVEX.Foundation.Ui.Controls;
using GARVEVEX.Foundation.Ui.Controls.Utilities;
using GARVEVEX.Foundation.Ui.Dialogs;
using Unity;
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.Views
{
    public class TextMessagingPage : MlxViewBase
    {
        /// <summary>
        /// Set once in the constructor. Read later by the scroll helper, the send and recipient
        /// handlers, and the height adjustment in OnChildMeasureInvalidated.
        /// </summary>
        private ListView MessageList { get; set; }
        /// <summary>
        /// Its Height is subtracted from the page height in OnChildMeasureInvalidated to size the
        /// list.
        /// </summary>
        private View ChatBar { get; set; }

        public TextMessagingViewModel ViewModel
        {
            // Casts the base class's XViewModel, so it throws InvalidCastException if the page was
            // given a different view model type.
            get { return (TextMessagingViewModel)XViewModel; }
        }

        public TextMessagingPage(TextMessagingViewModel viewModel) : base(viewModel)
        {
            // Any exception while building or loading is logged and swallowed, so the page keeps
            // whatever Content was set before the failure.
            try
            {
                MessageList = CreateChat();
                ChatBar = CreateMessageSubmit();

                Title = Localization.GetString("Text_Title");
                var stackLayout = new StackLayout { Orientation = StackOrientation.Vertical };
                stackLayout.Children.Add(MessageList);
                stackLayout.Children.Add(ChatBar);
                stackLayout.VerticalOptions = LayoutOptions.FillAndExpand;
                Content = stackLayout;

                // scroll to last message
                viewModel.AfterMessageLoad = (withAnimation) =>
                {
                    ScrollToLastMessage(withAnimation);
                };

                // Runs after AfterMessageLoad is assigned, so the scroll callback is already in
                // place when loading finishes.
                viewModel.LoadMessages(true);
            } catch (Exception e)
            {
                Logger.Error(e, e.Message);
            }
        }

        public ListView CreateChat()
        {
            var messageTrigger = new MessageItem();
            ListView list = null;
            // Picks the ListView construction per platform. With RecycleElement, cells are reused
            // and get a new BindingContext instead of new views, which is why Cell_Appearing reads
            // the item from BindingContext each time.
            ExtDevice.OnPlatform(null, () =>
            {
                list = new ListView(ListViewCachingStrategy.RecycleElement);
            }, () =>
            {
                list = new ListView();
            });
            // The template builds one cell per MessageItem, and every binding path below resolves
            // against that item.
            list.ItemTemplate = new DataTemplate(() =>
            {

                //Create views with bindings for displaying each property.                
                Label scale = new Label
                { 
                    FontAttributes = FontAttributes.Bold
                };
                scale.FontSize = Device.GetNamedSize(NamedSize.Small, scale);
                scale.SetBinding(Label.TextProperty, "SubjectFormatted");
                scale.SetBinding(View.HorizontalOptionsProperty, "HorizontalAllign");
                // The subject line is hidden when the item's HasSubject is false, so cells differ
                // in height.
                scale.SetBinding(VisualElement.IsVisibleProperty, "HasSubject");

                Label userName = new Label
                {
                    FontAttributes = FontAttributes.Bold,
                    FontSize = Device.GetNamedSize(NamedSize.Small, scale)
                };
                userName.SetBinding(Label.TextProperty, "UserNameFormatted");
                userName.SetBinding(View.HorizontalOptionsProperty, "HorizontalAllign");
                userName.SetBinding(VisualElement.IsVisibleProperty, "HasUserName");

                Label body = new Label
                {
                    FontAttributes = FontAttributes.Bold
                };
                body.FontSize = Device.GetNamedSize(NamedSize.Large, body);
                body.SetBinding(Label.TextProperty, "Body");
                body.SetBinding(View.HorizontalOptionsProperty, "HorizontalAllign");

                Label time = new Label();
                time.FontSize = Device.GetNamedSize(NamedSize.Micro, time);
                time.SetBinding(Label.TextProperty, "TStamp");
                time.SetBinding(View.HorizontalOptionsProperty, "HorizontalAllign");

                Label status = new Label
                {
                    FontSize = Device.GetNamedSize(NamedSize.Micro, scale)
                };
                status.SetBinding(Label.TextProperty, "Status");
                status.SetBinding(View.HorizontalOptionsProperty, "HorizontalAllign");

                // Top to bottom the bubble shows body, subject, time, status and then user name.
                StackLayout msgLayout = new StackLayout { Orientation = StackOrientation.Vertical };
                msgLayout.Padding = new Thickness(10);
                msgLayout.Children.Add(body);
                msgLayout.Children.Add(scale);
                msgLayout.Children.Add(time);
                msgLayout.Children.Add(status);
                msgLayout.Children.Add(userName);

                StackLayout outerLayout = new StackLayout { Orientation = StackOrientation.Vertical };
                outerLayout.Padding = new Thickness(5);
                outerLayout.Children.Add(msgLayout);

                // Background, side and margin come from the item, so each bubble's color and left
                // or right placement follow BackColor, HorizontalAllign and Margin.
                msgLayout.SetBinding(VisualElement.BackgroundColorProperty, "BackColor");
                msgLayout.SetBinding(View.HorizontalOptionsProperty, "HorizontalAllign");
                msgLayout.SetBinding(View.MarginProperty, "Margin");
                var cell = new ViewCell() { View = outerLayout };
                // Each cell created by the template gets the handler, so read-marking happens when
                // a cell is shown, not when the item is loaded.
                cell.Appearing += Cell_Appearing;
                return cell;
            });
            // Required because hidden subject or user-name labels make rows different heights.
            list.HasUnevenRows = true;
            list.VerticalOptions = LayoutOptions.FillAndExpand;
            list.SeparatorVisibility = SeparatorVisibility.None;
            list.SetBinding(ItemsView<Cell>.ItemsSourceProperty, "Messages");
            // Send and recipient selection set SelectedItem to null, which clears this bound
            // SelectedMessage.
            list.SetBinding(ListView.SelectedItemProperty, "SelectedMessage");
            return list;
        }

        private void Cell_Appearing(object sender, EventArgs e)
        {
            // Expects the cell's BindingContext to be a MessageItem with a non-null Message.
            // Otherwise the next line throws.
            var msg = (sender as Xamarin.Forms.ViewCell).BindingContext as Ui.ViewModels.MessageItem;
            var view = (sender as Xamarin.Forms.ViewCell).View;
            // Only the first appearance of an unviewed message reaches the service, because
            // IsViewed is set to true before the call.
            if (!msg.Message.IsViewed)
            {
                msg.Message.IsViewed = true;
                OnPropertyChanged("BackColor");
                // The service call runs on the thread pool and is not awaited, so scrolling is not
                // held up by it.
                Task.Run(() => {
                    Container.Resolve<ITextMessageService>().MarkMessageAsRead(msg.Message);
                });
            }
        }

        /// <summary>
        /// Returns a vertical stack: the To/Subject grid (visibility bound to InputGridVisible)
        /// above a row holding the editor and the send button.
        /// </summary>
        public View CreateMessageSubmit()
        {
            // The Placeholder initializer runs after the constructor has stored this page. It
            // writes the placeholder into ViewModel.MessageText and into the editor text.
            var msgField = new TextMsgEditor(this)
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.End,
                Keyboard = Keyboard.Chat,
                Placeholder = Localization.GetString("Common_EnterMessage"),
                Margin = new Thickness(10, 10, 10, 10),
            };
            // On every text change the width is pinned to its current value and the measure is
            // invalidated, so the editor grows in height as text wraps without changing width.
            msgField.TextChanged += (sender, args) =>
            {
                msgField.WidthRequest = msgField.Width;
                msgField.InvalidateLayout();
            };
            msgField.SetDynamicResource(VisualElement.BackgroundColorProperty, "EntryBackgroundColor");
            msgField.SetBinding(Editor.TextProperty, "MessageText");
            // Declared before assignment so the click lambda can refer to the button it belongs
            // to.
            Button sendBtn = null;
            sendBtn = BuildSubmitButton("TextMessaging_Send", "Text_Send", () =>
            {
                // While the placeholder shows, the text is the placeholder itself, so a tap before
                // the editor has been focused sends nothing.
                if (!msgField.ShowingPlaceholder) { 
                    ViewModel.SendMessage();
                    // make sure we go to end of messages
                    MessageList.SelectedItem = null;
                    sendBtn.Focus();
                }
            });
            sendBtn.Margin = new Thickness(10, 10, 10, 10);
            sendBtn.HorizontalOptions = LayoutOptions.End;
            sendBtn.VerticalOptions = LayoutOptions.End;
            // make the buttons bigger on Text screen
            ExtDevice.OnPlatform(() =>
            {
                sendBtn.WidthRequest = 75;                
            });

            var recipientBtn = new Button {FontAttributes=FontAttributes.Bold };
            recipientBtn.SetBinding(Button.TextProperty, "RecipientName");
            // Each tap builds a new unsorted popup from Config.DefaultTextMessageRecipients.
            // Choosing an entry sets RecipientName, which is also this button's bound text.
            recipientBtn.Clicked += (s, e) =>
            {
                var dialog = new PopupListDialog() { Title = Localization.GetString("Text_To") + ":", Sort = false };

                Config.DefaultTextMessageRecipients.ForEach(r =>
                {
                    dialog.AddRawOption(r, () =>
                    {
                        this.ViewModel.RecipientName = r;
                        // make sure we go to end of messages
                        MessageList.SelectedItem = null;
                    }, false);
                });
                dialog.Show();
            };

            var subjectEntry = new Entry();
            subjectEntry.SetBinding(Entry.TextProperty, "Subject");

            // Enabled through SubjectListEnabled. A choice sets ViewModel.Subject, which the
            // subject entry shows through its binding.
            var subjectBtn = new Button() { ImageSource = ImageSource.FromFile("List.png")};
            subjectBtn.SetBinding(IsEnabledProperty, "SubjectListEnabled");
            subjectBtn.Clicked += (s, e) =>
            {
                var dlg = new PopupListDialog() { Title = Localization.GetString("Text_Subject") + ":" };

                Config.DefaultTextMessageSubjects.ForEach(su =>
                {
                    dlg.AddRawOption(su, () =>
                    {
                        this.ViewModel.Subject = su;
                    }, false);
                });
                dlg.Show();
            };

            // Two auto rows by three columns. Labels go in column 0, the star column 1 takes the
            // remaining width, and the auto column 2 fits the list button.
            var subGrid = new Grid()
            {
                Margin = 10,
                ColumnSpacing = 10,
                RowSpacing = 0

            };
            subGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto});
            subGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            subGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            subGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1,GridUnitType.Star)});
            subGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            subGrid.Children.Add(new Label { Text =  Localization.GetString("Text_To") + ": " , VerticalOptions = LayoutOptions.Center}, 0, 0);
            subGrid.Children.Add(new Label { Text = Localization.GetString("Text_Subject") + ": ", VerticalOptions = LayoutOptions.Center }, 0, 1);
            subGrid.Children.Add(recipientBtn, 1, 0);
            subGrid.Children.Add(subjectEntry, 1, 1);
            subGrid.Children.Add(subjectBtn, 2, 1);

            // The recipient button spans columns 1 and 2 because row 0 has no list button.
            Grid.SetColumnSpan(recipientBtn, 2);
            subGrid.SetBinding(VisualElement.IsVisibleProperty, "InputGridVisible");

            var inputGrid = new UiElements.VerticalStackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.End,
                Children = { subGrid }
            };
            var msgGrid = new UiElements.HorizontalStackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Children = { msgField, sendBtn }
            };
            inputGrid.Children.Add(msgGrid);
            inputGrid.SetDynamicResource(VisualElement.BackgroundColorProperty, "SecondaryBackgroundColor");
            return inputGrid;
        }

        protected override void OnChildMeasureInvalidated(object sender, EventArgs e)
        {
            // On the platform where OnPlatform returns true, the list gets the page height minus
            // the chat bar. For example, 800 − 180 leaves 620 for messages, so the bar stays on
            // screen.
            if (ExtDevice.OnPlatform(true, false))
            {
                MessageList.HeightRequest = Height - ChatBar.Height;
            }
            base.OnChildMeasureInvalidated(sender, e);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // The toolbar is created again on every appearance. Each tap asks the view model for a
            // new dialog.
            CreateToolbar(
                () => ViewModel.CreateToolBarDialog().Show()
                );
        }

        private void ScrollToLastMessage(bool withAnimation = true)
        {
            // Does nothing when there are no messages. Otherwise it aligns the last item with the
            // list's bottom edge.
            if (ViewModel != null && ViewModel.Messages != null && ViewModel.Messages.Any() && MessageList != null)
            {
                var last = ViewModel.Messages.Last();
                MessageList.ScrollTo(last, ScrollToPosition.End, withAnimation);
            }

        }

        /// <summary>
        /// An Editor that shows its placeholder as ordinary gray text and tracks whether that text
        /// is still showing.
        /// </summary>
        public class TextMsgEditor : Editor
        {
            private string _placeholder;
            private bool showingPlaceholder = false;
            private TextMessagingPage _Parent = null;

            public string Placeholder
            {
                get { return _placeholder; }
                set
                {
                    // Setting a placeholder always marks it as showing, even if the user had
                    // already typed.
                    showingPlaceholder = true;
                    _placeholder = value;
                    // Needs the parent page to be set, so Placeholder can only be assigned after
                    // the constructor.
                    _Parent.ViewModel.MessageText = value;
                    this.Text = value;
                    this.TextColor = Color.Gray;
                }
            }

            public bool ShowingPlaceholder
            {
                get { return showingPlaceholder; }
            }

            public TextMsgEditor(TextMessagingPage parent)
            {
                this.Focused += TextMsgEditor_Focused;
                _Parent = parent;
            }

            /// <summary>
            /// Public wrapper because InvalidateMeasure is not public on VisualElement. The
            /// TextChanged handler calls it.
            /// </summary>
            public void InvalidateLayout()
            {
                this.InvalidateMeasure();
            }

            private void TextMsgEditor_Focused(object sender, FocusEventArgs e)
            {
                // Only the first focus after a placeholder is set does anything. It empties
                // MessageText and raises its change so the bound editor text clears, then switches
                // the text to black.
                if (showingPlaceholder)
                {
                    _Parent.ViewModel.MessageText = "";
                    _Parent.ViewModel.OnPropertyChanged("MessageText");
                    showingPlaceholder = false;
                    this.TextColor = Color.Black;
                }
            }
        }
    }
}
