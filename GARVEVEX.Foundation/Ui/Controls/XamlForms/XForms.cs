using System;
using System.Collections;
using System.Collections.Generic;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Ui.Controls.CSharpControls;
using GARVEVEX.Foundation.Ui.Controls.Utilities;
using GARVEVEX.Foundation.Ui.Controls.XamlForms.Interfaces;
using Xamarin.Forms;

namespace GARVEVEX.Foundation.Ui.Controls.XamlForms
{
    /// <summary>A vertical block of a form; its views go in LayoutContent (or as its content).</summary>
    [ContentProperty(nameof(LayoutContent))]
    public class XFormBlock : StackLayout
    {
        public IList<View> LayoutContent => Children;
    }

    /// <summary>The whole form: an error block, data blocks and a footer.</summary>
    public class XForm : XFormBlock
    {
    }

    public class XFormDataBlock : XFormBlock, XFormLabelOwner, XFormFieldOwner
    {
        // Bindable: the pages set them from dynamic resources (the theme's text colour).
        public static readonly BindableProperty LabelColorProperty = BindablePropertyUtil.Create<Color>(
            nameof(LabelColor), typeof(XFormDataBlock), defaultValue: Color.Default);
        public static readonly BindableProperty FieldColorProperty = BindablePropertyUtil.Create<Color>(
            nameof(FieldColor), typeof(XFormDataBlock), defaultValue: Color.Default);

        public Color LabelColor
        {
            get => (Color)GetValue(LabelColorProperty);
            set => SetValue(LabelColorProperty, value);
        }

        public Color FieldColor
        {
            get => (Color)GetValue(FieldColorProperty);
            set => SetValue(FieldColorProperty, value);
        }
    }

    public class XFormFooterBlock : XFormBlock
    {
    }

    /// <summary>The page's error message (ErrorMessage of the view model), shown while HasErrors.</summary>
    public class XFormErrorBlock : XFormBlock
    {
        public XFormErrorBlock()
        {
            var label = new Label { TextColor = Color.Red };
            label.SetBinding(Label.TextProperty, "ErrorMessage");
            Children.Add(label);
            this.SetBinding(IsVisibleProperty, "HasErrors");
        }
    }

    /// <summary>A label over a field; the base of the form fields.</summary>
    public abstract class XFormField : StackLayout, XFormLabelOwner, XFormFieldOwner
    {
        public static readonly BindableProperty LabelTextProperty = BindablePropertyUtil.Create<string>(
            nameof(LabelText), typeof(XFormField), propertyChanged: (b, o, n) => ((XFormField)b).Label.Text = Localize((string)n));
        public static readonly BindableProperty LabelColorProperty = BindablePropertyUtil.Create<Color>(
            nameof(LabelColor), typeof(XFormField), propertyChanged: (b, o, n) => ((XFormField)b).Label.TextColor = (Color)n, defaultValue: Color.Default);
        public static readonly BindableProperty FieldColorProperty = BindablePropertyUtil.Create<Color>(
            nameof(FieldColor), typeof(XFormField), propertyChanged: (b, o, n) => ((XFormField)b).OnFieldColor((Color)n), defaultValue: Color.Default);

        protected Label Label { get; } = new Label { FontAttributes = FontAttributes.Bold };

        protected XFormField()
        {
            Spacing = 2;
            Children.Add(Label);
        }

        public string LabelText
        {
            get => (string)GetValue(LabelTextProperty);
            set => SetValue(LabelTextProperty, value);
        }

        public Color LabelColor
        {
            get => (Color)GetValue(LabelColorProperty);
            set => SetValue(LabelColorProperty, value);
        }

        public Color FieldColor
        {
            get => (Color)GetValue(FieldColorProperty);
            set => SetValue(FieldColorProperty, value);
        }

        protected abstract void OnFieldColor(Color color);

        /// <summary>The view models hand the fields resource keys (a text that is no key stays as it is).</summary>
        protected static string Localize(string key) => key == null ? null : Resolver.Resolve<ILocalizationService>()?.GetString(key, false) ?? key;
    }

    /// <summary>A labelled entry; FieldText is its text, both ways.</summary>
    public class XFormEntryField : XFormField
    {
        public static readonly BindableProperty FieldTextProperty = BindablePropertyUtil.Create<string>(
            nameof(FieldText), typeof(XFormEntryField), BindingMode.TwoWay, propertyChanged: (b, o, n) => ((XFormEntryField)b).entry.Text = (string)n);
        public static readonly BindableProperty PlaceholderProperty = BindablePropertyUtil.Create<string>(
            nameof(Placeholder), typeof(XFormEntryField), propertyChanged: (b, o, n) => ((XFormEntryField)b).entry.Placeholder = Localize((string)n));
        public static readonly BindableProperty KeyboardProperty = BindablePropertyUtil.Create<Keyboard>(
            nameof(Keyboard), typeof(XFormEntryField), propertyChanged: (b, o, n) => ((XFormEntryField)b).entry.Keyboard = (Keyboard)n);
        public static readonly BindableProperty SelectAllOnFocusProperty = BindablePropertyUtil.Create<bool>(
            nameof(SelectAllOnFocus), typeof(XFormEntryField), propertyChanged: (b, o, n) => ((XFormEntryField)b).entry.SelectAllOnFocus = (bool)n);

        private readonly SelectAllOnFocusEntry entry = new SelectAllOnFocusEntry();

        public event EventHandler EntryCompleted;

        public XFormEntryField()
        {
            entry.TextChanged += (s, e) => FieldText = e.NewTextValue;
            entry.Completed += (s, e) => EntryCompleted?.Invoke(this, e);
            Children.Add(entry);
        }

        public string FieldText
        {
            get => (string)GetValue(FieldTextProperty);
            set => SetValue(FieldTextProperty, value);
        }

        public string Placeholder
        {
            get => (string)GetValue(PlaceholderProperty);
            set => SetValue(PlaceholderProperty, value);
        }
        public Keyboard Keyboard
        {
            get => (Keyboard)GetValue(KeyboardProperty);
            set => SetValue(KeyboardProperty, value);
        }
        public bool IsPassword { get => entry.IsPassword; set => entry.IsPassword = value; }
        public int MaxLength { get => entry.MaxLength; set => entry.MaxLength = value; }
        public bool SelectAllOnFocus { get => (bool)GetValue(SelectAllOnFocusProperty); set => SetValue(SelectAllOnFocusProperty, value); }

        public new bool Focus() => entry.Focus();

        public new void Unfocus() => entry.Unfocus();

        public void RegisterOnFocus(EventHandler<FocusEventArgs> onFocus)
        {
            if (onFocus != null)
                entry.Focused += onFocus;
        }

        /// <summary>Puts the text into the field when it has the focus.</summary>
        public bool UpdateIfFocused(string text)
        {
            if (!entry.IsFocused)
                return false;
            FieldText = text;
            return true;
        }

        protected override void OnFieldColor(Color color) => entry.TextColor = color;
    }

    /// <summary>A label over a text that cannot be edited.</summary>
    public class XFormStaticField : XFormField
    {
        public static readonly BindableProperty FieldTextProperty = BindablePropertyUtil.Create<string>(
            nameof(FieldText), typeof(XFormStaticField), propertyChanged: (b, o, n) => ((XFormStaticField)b).Field.Text = Localize((string)n));

        protected Label Field { get; } = new Label();

        public XFormStaticField()
        {
            Children.Add(Field);
        }

        public string FieldText
        {
            get => (string)GetValue(FieldTextProperty);
            set => SetValue(FieldTextProperty, value);
        }

        [TypeConverter(typeof(FontSizeConverter))]
        public double FieldFontSize { get => Field.FontSize; set => Field.FontSize = value; }

        protected override void OnFieldColor(Color color) => Field.TextColor = color;
    }

    /// <summary>A static field with an image before its text.</summary>
    public class XFormImageAndText : XFormStaticField
    {
        public static readonly BindableProperty ImageSourceProperty = BindablePropertyUtil.Create<ImageSource>(
            nameof(ImageSource), typeof(XFormImageAndText), propertyChanged: (b, o, n) => ((XFormImageAndText)b).image.Source = (ImageSource)n);

        private readonly Image image = new Image { HeightRequest = 24, WidthRequest = 24 };

        public XFormImageAndText()
        {
            Children.Remove(Field);
            Children.Add(new StackLayout { Orientation = StackOrientation.Horizontal, Children = { image, Field } });
        }

        public ImageSource ImageSource
        {
            get => (ImageSource)GetValue(ImageSourceProperty);
            set => SetValue(ImageSourceProperty, value);
        }
    }

    /// <summary>A label over a popup menu of ItemsSource; Title shows while nothing is chosen.</summary>
    public class XFormPopupMenu : XFormField
    {
        public static readonly BindableProperty ItemsSourceProperty = BindablePropertyUtil.Create<IEnumerable>(
            nameof(ItemsSource), typeof(XFormPopupMenu), propertyChanged: (b, o, n) => ((XFormPopupMenu)b).menu.ItemsSource = (IEnumerable)n);
        public static readonly BindableProperty SelectedItemProperty = BindablePropertyUtil.Create<string>(
            nameof(SelectedItem), typeof(XFormPopupMenu), BindingMode.TwoWay, propertyChanged: (b, o, n) => ((XFormPopupMenu)b).Show((string)n));
        public static readonly BindableProperty TitleProperty = BindablePropertyUtil.Create<string>(
            nameof(Title), typeof(XFormPopupMenu), propertyChanged: (b, o, n) => ((XFormPopupMenu)b).Show(((XFormPopupMenu)b).SelectedItem));

        private readonly BindablePopupMenu menu = new BindablePopupMenu { Sort = false };

        public XFormPopupMenu()
        {
            menu.PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == nameof(BindablePopupMenu.SelectedItem))
                    SelectedItem = menu.SelectedItem;
            };
            Children.Add(menu);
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

        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        private void Show(string selected)
        {
            menu.Title = Localize(Title);
            menu.SelectedItem = selected;
            if (string.IsNullOrEmpty(selected))
                menu.Text = menu.Title;
        }

        protected override void OnFieldColor(Color color) => menu.TextColor = color;
    }
}
