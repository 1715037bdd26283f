using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Ralbebex.Mobile.UiControls.XamlControls
{
    /// <summary>
    /// A Box object to be used as a separator between two items in a panel or ListView.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class XSeparator : BoxView
    {
        /// <summary>
        /// Parameterless constructor so the separator can be declared in XAML; it takes the 1-unit
        /// height and CellOutlineColor resource from the markup.
        /// </summary>
        public XSeparator() 
        {
            InitializeComponent();
        }

        /// <summary>
        /// Initializes the separator.
        /// </summary>
        /// <param name="height">requested height of the separator</param>
        /// <param name="colorPath">Dynamic Resource Style Path for 'CellOutlineColor'</param>
        public XSeparator(double height = 1, string colorPath = "CellOutlineColor") : this()
        {
            // A dynamic resource reference, so the color follows later changes to the named
            // resource rather than being read once.
            SetDynamicResource(ColorProperty, colorPath);
            HeightRequest = height;
        }
    }

    /// <summary>
    /// Thicker 10-unit separator bound to the SectionOutlineColor resource instead of
    /// CellOutlineColor.
    /// </summary>
    public class XSectionSeparator : XSeparator
    {
        public XSectionSeparator() : base(10, "SectionOutlineColor")
        { }
    }
}
