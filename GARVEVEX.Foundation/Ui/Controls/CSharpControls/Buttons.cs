using System;
using System.Collections;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Input;
using GARVEVEX.Foundation.Ui.Controls.Utilities;
using GARVEVEX.Foundation.Ui.Dialogs;
using Xamarin.Forms;

namespace GARVEVEX.Foundation.Ui.Controls.CSharpControls
{
    /// <summary>A button that runs OnClick.</summary>
    public class ButtonEx : Button
    {
        public Action OnClick { get; set; }

        public ButtonEx()
        {
            Clicked += (s, e) => OnClick?.Invoke();
        }
    }

    /// <summary>The tappable inside of a ContentButton.</summary>
    public class InnerButton : ContentView
    {
    }

    /// <summary>
    /// A framed button around any content. A tap turns it to PressedColor until RestoreColor.
    /// </summary>
    public class ContentButton : Frame
    {
        protected InnerButton innerButton = new InnerButton();
        private Color? normalColor;

        public Color PressedColor { get; set; } = Color.LightGray;

        public ContentButton()
        {
            base.Content = innerButton;
        }

        public new View Content
        {
            get => innerButton.Content;
            set => innerButton.Content = value;
        }

        public void AddGestureRecognizer(TapGestureRecognizer recognizer)
        {
            recognizer.Tapped += (s, e) =>
            {
                normalColor = normalColor ?? BackgroundColor;
                BackgroundColor = PressedColor;
            };
            innerButton.GestureRecognizers.Add(recognizer);
        }

        public void RestoreColor()
        {
            if (normalColor.HasValue)
                BackgroundColor = normalColor.Value;
        }
    }

    /// <summary>An image over its label; a tap runs Click.</summary>
    public class ImageButton : StackLayout
    {
        private readonly Label label = new Label { HorizontalTextAlignment = TextAlignment.Center, FontSize = 12 };

        public ImageButton(string text, string image, Action click)
        {
            Spacing = 0;
            Children.Add(new Image { Source = ImageUtil.GetImageSource(image), HeightRequest = 32 });
            Children.Add(label);
            Label = text;
            GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => click?.Invoke()) });
        }

        public string Label
        {
            get => label.Text;
            set => label.Text = value;
        }
    }

    /// <summary>
    /// A row of image buttons. Each button may take its IsVisible, IsEnabled and Opacity from
    /// binding paths of the bar's binding context.
    /// </summary>
    public class ButtonBar : StackLayout
    {
        public View LastButton { get; set; }

        public ButtonBar()
        {
            Orientation = StackOrientation.Horizontal;
            HorizontalOptions = LayoutOptions.FillAndExpand;
        }

        public View AddButton(string text, string image, Action click, string visiblePath = null, string enabledPath = null, string opacityPath = null, bool first = false)
        {
            var localization = GARVEVEX.Foundation.Core.UnityExt.Resolver.Resolve<GARVEVEX.Foundation.Core.Interfaces.ILocalizationService>();
            var button = new ImageButton(localization?.GetString(text) ?? text, image, click) { HorizontalOptions = LayoutOptions.CenterAndExpand };
            if (visiblePath != null)
                button.SetBinding(IsVisibleProperty, visiblePath);
            if (enabledPath != null)
                button.SetBinding(IsEnabledProperty, enabledPath);
            if (opacityPath != null)
                button.SetBinding(OpacityProperty, opacityPath);
            if (first)
                Children.Insert(0, button);
            else
                Children.Add(button);
            return button;
        }
    }

    /// <summary>
    /// A button showing SelectedItem; a tap offers ItemsSource in a popup list and the choice
    /// becomes SelectedItem.
    /// </summary>
    public class BindablePopupMenu : Button
    {
        public static readonly BindableProperty ItemsSourceProperty = BindablePropertyUtil.Create<IEnumerable>(nameof(ItemsSource), typeof(BindablePopupMenu));
        public static readonly BindableProperty SelectedItemProperty = BindablePropertyUtil.Create<string>(
            nameof(SelectedItem), typeof(BindablePopupMenu), BindingMode.TwoWay, propertyChanged: (b, o, n) => ((BindablePopupMenu)b).Text = (string)n);

        public bool Sort { get; set; } = true;
        public string Title { get; set; }

        public BindablePopupMenu()
        {
            Clicked += (s, e) => ShowMenu();
        }

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public string SelectedItem
        {
            get => (string)GetValue(SelectedItemProperty);
            set => SetValue(SelectedItemProperty, value);
        }

        public void ShowMenu()
        {
            var dialog = new PopupListDialog { Title = Title, Sort = Sort };
            foreach (var item in ItemsSource?.Cast<object>() ?? Enumerable.Empty<object>())
            {
                var text = item?.ToString();
                dialog.AddRawOption(text, () => SelectedItem = text, text == SelectedItem);
            }
            dialog.Show();
        }
    }

    /// <summary>
    /// A stack of views made by ItemTemplate for each item of ItemsSource (a single object stands
    /// for itself), made again when the collection changes; a tap on one sets SelectedItem and runs
    /// SelectedCommand with the item.
    /// </summary>
    public class ItemsStack : StackLayout
    {
        public static readonly BindableProperty ItemsSourceProperty = BindablePropertyUtil.Create<object>(
            nameof(ItemsSource), typeof(ItemsStack), propertyChanged: (b, o, n) => ((ItemsStack)b).OnItemsSourceChanged(o, n));
        public static readonly BindableProperty ItemTemplateProperty = BindablePropertyUtil.Create<DataTemplate>(
            nameof(ItemTemplate), typeof(ItemsStack), propertyChanged: (b, o, n) => ((ItemsStack)b).Build());
        public static readonly BindableProperty SelectedItemProperty = BindablePropertyUtil.Create<object>(nameof(SelectedItem), typeof(ItemsStack), BindingMode.TwoWay);
        public static readonly BindableProperty SelectedCommandProperty = BindablePropertyUtil.Create<ICommand>(nameof(SelectedCommand), typeof(ItemsStack));

        public object ItemsSource
        {
            get => GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public DataTemplate ItemTemplate
        {
            get => (DataTemplate)GetValue(ItemTemplateProperty);
            set => SetValue(ItemTemplateProperty, value);
        }

        public object SelectedItem
        {
            get => GetValue(SelectedItemProperty);
            set => SetValue(SelectedItemProperty, value);
        }

        public ICommand SelectedCommand
        {
            get => (ICommand)GetValue(SelectedCommandProperty);
            set => SetValue(SelectedCommandProperty, value);
        }

        private void OnItemsSourceChanged(object oldValue, object newValue)
        {
            if (oldValue is INotifyCollectionChanged oldItems)
                oldItems.CollectionChanged -= OnCollectionChanged;
            if (newValue is INotifyCollectionChanged newItems)
                newItems.CollectionChanged += OnCollectionChanged;
            Build();
        }

        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) => Build();

        private void Build()
        {
            Children.Clear();
            if (ItemsSource == null || ItemTemplate == null)
                return;
            foreach (var item in ItemsSource as IEnumerable ?? new[] { ItemsSource })
            {
                var template = ItemTemplate is DataTemplateSelector selector ? selector.SelectTemplate(item, this) : ItemTemplate;
                var content = template.CreateContent();
                var view = content is ViewCell cell ? cell.View : (View)content;
                view.BindingContext = item;
                view.GestureRecognizers.Add(new TapGestureRecognizer
                {
                    Command = new Command(() =>
                    {
                        SelectedItem = item;
                        if (SelectedCommand?.CanExecute(item) ?? false)
                            SelectedCommand.Execute(item);
                    })
                });
                Children.Add(view);
            }
        }
    }
}
