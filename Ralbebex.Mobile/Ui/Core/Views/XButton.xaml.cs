using GARVEVEX.Foundation.Ui.Controls.Utilities;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Ralbebex.Mobile.Ui.Core.Views
{
    /// <summary>
    /// XButton defin our Subclass of the base Button class. 
    /// </summary>
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class XButton : Button
    {
        /// <summary>
        /// The Button style property
        /// </summary>
        public static readonly BindableProperty ButtonStyleProperty = BindablePropertyUtil.Create<XButtonStyle>("ButtonStyle", typeof(XButton), BindingMode.OneWay, null, (bindable, oldValue, newValue) => ((XButton)bindable).UpdateNormalButtonStyle(), null, null, null, XButtonStyle.Default);

        /// <summary>
        /// The ButtonStyle is mapped to the ButtonStyleProperty
        /// </summary>
        public XButtonStyle ButtonStyle
	    {
	        get { return (XButtonStyle) GetValue(ButtonStyleProperty); }
	        set { SetValue(ButtonStyleProperty, value); }
	    }

        /// <summary>
        /// Create our XButton
        /// </summary>
	    public XButton()
	    {
	        InitializeComponent();
	        // Runs after InitializeComponent so the Default style is in place before any
	        // ButtonStyle is set.
	        UpdateNormalButtonStyle();
	    }

        private void UpdateNormalButtonStyle()
	    {
	        // The key is built from the enum name, so each XButtonStyle member needs a matching
	        // "<Name>ButtonStyle" resource in the XAML, e.g. Primary → "PrimaryButtonStyle".
	        var styleBinder = new Style(typeof(Button)) {BaseResourceKey = $"{ButtonStyle}ButtonStyle"};

	        // Replacing the resource re-applies the style, because the root and the Normal visual
	        // state read NormalButtonStyle as a DynamicResource.
	        Resources["NormalButtonStyle"] = styleBinder;
	    }
	}
}
